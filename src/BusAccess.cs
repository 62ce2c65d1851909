/*
 * Holds process-wide state: the bus, a shared MessageTimer, and the synchronization context stored
 * for the UI thread. TryRunOnUiThread compares the current context with that stored one by
 * reference. When they differ, it hands the action to Send, which runs it synchronously.
 */
using System;
using System.Threading;
using NServiceBus;

internal static class BusAccess
{
    public static IBus Bus;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static SynchronizationContext _synchronizationContext;
    public static readonly MessageTimer Hub = new MessageTimer();

    public static SynchronizationContext GetSynchronizationContext()
    {
        return _synchronizationContext;
    }
    public static void SetSynchronizationContext(SynchronizationContext value)
    {
        _synchronizationContext = value;
    }

    public static bool TryRunOnUiThread(Action action)
    {
        // Returns false when already on the UI thread, so the caller runs its work inline.
        // SetSynchronizationContext must be called first, or Send is invoked on null.
        if (!IsNotOnUiThread())
        {
            return false;
        }
        SendToUiThread(action);
        return true;
    }
    public static bool IsNotOnUiThread()
    {
        return !ReferenceEquals(SynchronizationContext.Current, GetSynchronizationContext());
    }
    public static void SendToUiThread(Action action)
    {
        GetSynchronizationContext().Send(x => action(), null);
    }
}
