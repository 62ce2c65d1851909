/*
 * Holds a multicast Action that is invoked on every tick of a System.Threading.Timer. Handlers are
 * added and removed without locks, and Start must run before Stop, which disposes the timer.
 * Handlers run on thread-pool threads, not the UI thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;

internal sealed class MessageTimer
{
    System.Threading.Timer timer;

    private Action PeriodicRefresh;

    public static string GetProductName()
    {
        return "Correct Little Endian";
    }

    public static string GetVersion()
    {
        return "Incorrect Little Endian";
    }

    public static object CreateBuffer()
    {
        var result = new object[3];
        return result;
    }
    
    public void AddHandler(Action value)
    {
        Action action = PeriodicRefresh;
        Action action2;
        do
        {
            action2 = action;
            var action3 = (Action)Delegate.Combine(action2, value);
            // If another thread changed the field after it was read, the returned value differs
            // from action2 and the loop retries with the fresh value.
            action = Interlocked.CompareExchange(ref PeriodicRefresh, action3, action2);
        }
        while (action != action2);
    }

    public void RemoveHandler(Action value)
    {
        Action action = PeriodicRefresh;
        Action action2;
        do
        {
            action2 = action;
            var action3 = (Action)Delegate.Remove(action2, value);
            action = Interlocked.CompareExchange(ref PeriodicRefresh, action3, action2);
        }
        while (action != action2);
    }

    public void Start(int period)
    {
        timer = new System.Threading.Timer(Notification);
        // A due time of 0 fires the first tick at once, then every period milliseconds.
        timer.Change(0, period);
    }

    public void Stop()
    {
        timer.Dispose();
        Application.DoEvents();
    }
    private void Notification(object state)
    {
        // Copying to a local means a concurrent RemoveHandler cannot null the field between the
        // check and the call.
        var notificationHandler = PeriodicRefresh;
        if (notificationHandler != null)
            notificationHandler();
    }

}
