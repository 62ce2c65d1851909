using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Messaging;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// The broker's queues, endpoints on disk, and the controls' own parts, for the tests.
internal static class Queues
{
    public static string NewName()
    {
        // A fresh name per test instance, so no test sees another's messages.
        return "test" + Guid.NewGuid().ToString("N").Substring(0, 10);
    }

    public static string Failed(string sourceQueue)
    {
        // Label of a message that failed in sourceQueue, e.g. Failed("q") names q@localhost.
        return "<NServiceBus.ExceptionInfo.ExceptionType>" + sourceQueue + "@localhost</NServiceBus.ExceptionInfo.ExceptionType>";
    }

    public static string Body(string messageName)
    {
        return "<Messages TimeSent=\"http://tempuri.net/Shop.Messages\"><" + messageName + "><Quantity>1</Quantity></" + messageName + "></Messages>";
    }

    private static MessageQueue Open(string queue)
    {
        return new MessageQueue(@"localhost\private$\" + queue);
    }

    public static void Put(string queue, string label, string body)
    {
        var message = new System.Messaging.Message { Label = label, BodyStream = new MemoryStream(Encoding.UTF8.GetBytes(body)) };
        Open(queue).Send(message, MessageQueueTransactionType.Single);
    }

    public static void Take(string queue)
    {
        // Removes the oldest message; with none for 5 seconds, MSMQ throws instead of returning.
        Open(queue).Receive(TimeSpan.FromSeconds(5));
    }

    // Each message as "label|body".
    public static List<string> Read(string queue)
    {
        var result = new List<string>();
        using (var enumerator = Open(queue).GetMessageEnumerator())
        {
            // The enumerator peeks, so the queue keeps its messages; MoveNext gives false after
            // 500 ms with nothing further.
            while (enumerator.MoveNext(TimeSpan.FromMilliseconds(500)))
            {
                var body = enumerator.Current.BodyStream;
                body.Position = 0;
                result.Add(enumerator.Current.Label + "|" + new StreamReader(body).ReadToEnd());
            }
        }
        return result;
    }

    // An endpoint named name: a copy of this assembly, which holds message types, and its configuration.
    public static string Endpoint(string name, string input, string error, string audit)
    {
        // A new folder per call, so same-named endpoints never share a file.
        var folder = Path.Combine(Path.GetTempPath(), NewName());
        Directory.CreateDirectory(folder);
        var path = Path.Combine(folder, name + ".dll");
        File.Copy(typeof(Queues).Assembly.Location, path);
        // name.dll.config is the file .NET reads as that assembly's configuration; a null audit
        // writes no UnicastBusConfig.
        File.WriteAllText(path + ".config", "<configuration><MsmqTransportConfig InputQueue=\"" + input + "\" ErrorQueue=\"" + error + "\" />"
            + (audit == null ? "" : "<UnicastBusConfig ForwardReceivedMessagesTo=\"" + audit + "\" />") + "</configuration>");
        return path;
    }

    public static Form Show(Control control)
    {
        var form = new Form();
        control.Dock = DockStyle.Fill;
        form.Controls.Add(control);
        form.Show();
        return form;
    }

    // A tick of the hub: the handler runs on another thread, as the hub's timer runs it, and this
    // thread serves as the UI thread meanwhile.
    public static void Tick(object control, string handler)
    {
        var context = new WindowsFormsSynchronizationContext();
        SynchronizationContext.SetSynchronizationContext(context);
        BusAccess.SetSynchronizationContext(context);
        var tick = new Thread(() => Call(control, handler));
        tick.Start();
        // Pumping messages while waiting lets calls the handler makes through the context run; a
        // plain Join would block them.
        while (!tick.Join(10))
        {
            Application.DoEvents();
        }
    }

    // The hub is shared: a test's control leaves it when the test ends.
    public static void Detach(object control, string handler)
    {
        // A new delegate for the same target and method equals the one added, so this removes it.
        BusAccess.Hub.RemoveHandler((Action)Delegate.CreateDelegate(typeof(Action), control, handler));
    }

    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    public static void Call(object owner, string name, params object[] arguments)
    {
        owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, arguments);
    }

    // Hands the next window titled title to answer, once it is open.
    public static void Answer(string title, Action<Form> answer)
    {
        EventHandler handler = null;
        handler = (sender, e) =>
        {
            var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title && f.Visible);
            if (form == null)
            {
                return;
            }
            // Removed before answer runs, since answer may open a modal dialog whose loop raises
            // Idle again.
            Application.Idle -= handler;
            answer(form);
        };
        Application.Idle += handler;
    }
}
