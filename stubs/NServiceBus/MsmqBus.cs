// Stand-in for NServiceBus, which may not be used here: puts the serialized messages, as one
// MSMQ message, on the destination queue ("queue@machine" or "queue", machine localhost).
using System.IO;
using System.Messaging;
using NServiceBus.Serializers.XML;

namespace NServiceBus
{
    public class MsmqBus : IBus
    {
        public void Send(string destination, params IMessage[] messages)
        {
            var parts = destination.Split('@');
            var machine = parts.Length > 1 ? parts[1] : "localhost";
            var body = new MemoryStream();
            new MessageSerializer().Serialize(messages, body);
            body.Position = 0;
            var queue = new MessageQueue(machine + @"\private$\" + parts[0]);
            queue.Send(new Message { BodyStream = body }, MessageQueueTransactionType.Single);
        }
    }
}
