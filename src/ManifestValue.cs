/*
 * Addresses one private MSMQ queue given as queue@machine, and lists, deletes or moves that
 * queue's messages. Parse splits the address, and each operation opens a new MessageQueue on
 * machine\private$\queue. A value can hold one child value, which PackageManifest uses to attach
 * the audit queue to the input queue. IsInaccessible stores the failure text that
 * GetInaccessibleMessage returns, so it must run first.
 */
using System;
using System.Collections.Generic;
using System.Messaging;

public sealed class ManifestValue
{
    private readonly string _queueName;
    private readonly string _machineName;
    private readonly PackageManifest _manifest;
    private readonly ManifestAttribute _attribute;
    private ManifestValue _childValue;
    private string _inaccessibleMessage;

    private ManifestValue(string queueName, string machineName, PackageManifest manifest, ManifestAttribute attribute)
    {
        _queueName = queueName;
        _machineName = machineName;
        _manifest = manifest;
        _attribute = attribute;
    }

    public static ManifestValue Parse(string address, PackageManifest manifest, ManifestAttribute attribute)
    {
        // Only the first two parts are used: "orders@srv01" gives queue "orders" on "srv01", and
        // "orders" alone falls back to "localhost"; a null address throws here.
        var parts = address.Split('@');
        return new ManifestValue(parts[0], parts.Length > 1 ? parts[1] : "localhost", manifest, attribute);
    }

    public ManifestAttribute GetAttribute()
    {
        return _attribute;
    }

    public ManifestAttribute GetQueueType()
    {
        return GetAttribute();
    }

    public PackageManifest GetManifest()
    {
        return _manifest;
    }

    public bool HasChildValue()
    {
        return _childValue != null;
    }

    public ManifestValue GetChildValue()
    {
        return _childValue;
    }

    public void SetChildValue(ManifestValue value)
    {
        _childValue = value;
    }

    public override string ToString()
    {
        // Rebuilds the queue@machine form, with localhost written out when the address had no
        // machine.
        return _queueName + "@" + _machineName;
    }

    // Mono's RabbitMQ provider waits 500 ms for a next message that may never come; a queue on this
    // machine delivers what it holds well within 100 ms.
    private static readonly TimeSpan _nextMessageTimeout = TimeSpan.FromMilliseconds(100);

    private MessageQueue OpenQueue()
    {
        return new MessageQueue(_machineName + @"\private$\" + _queueName);
    }

    public List<QueueMessage> GetMessages(bool showTimeouts)
    {
        var messages = new List<QueueMessage>();
        // The enumerator only peeks, so listing leaves every message in the queue.
        using (var enumerator = OpenQueue().GetMessageEnumerator())
        {
            // The loop ends when no further message arrives within the timeout, which also ends it
            // at once on an empty queue.
            while (enumerator.MoveNext(_nextMessageTimeout))
            {
                var message = enumerator.Current;
                // Rewinds the body so later reads start at its first byte.
                message.BodyStream.Position = 0;
                var queueMessage = new QueueMessage(message, this);
                // When showTimeouts is false, messages whose body root has a TimeoutMessage
                // element are left out.
                if (showTimeouts || !IsTimeout(queueMessage))
                {
                    messages.Add(queueMessage);
                }
            }
        }
        return messages;
    }

    private static bool IsTimeout(QueueMessage message)
    {
        try
        {
            return message.LoadBodyXml().Root.Element("TimeoutMessage") != null;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public bool IsInaccessible()
    {
        try
        {
            using (var enumerator = OpenQueue().GetMessageEnumerator())
            {
                // One peek is enough to raise connection or permission errors; an empty queue just
                // times out and still counts as readable.
                enumerator.MoveNext(_nextMessageTimeout);
            }
            return false;
        }
        catch (Exception e)
        {
            // This text stays null until a check fails.
            _inaccessibleMessage = "The queue " + this + " can't be read: " + e.Message;
            return true;
        }
    }

    public string GetInaccessibleMessage()
    {
        return _inaccessibleMessage;
    }

    public void DeleteEnrichedMessage(QueueMessage message)
    {
        // ReceiveById takes the message off this queue and discards it; an id that is no longer
        // there throws.
        OpenQueue().ReceiveById(message.GetId());
    }

    public void RequeueEnrichedMessages(List<QueueMessage> messages)
    {
        foreach (var message in messages)
        {
            var destination = message.ParseQueue();
            // A message without a parsable destination is skipped and stays in this queue.
            if (destination == null)
            {
                continue;
            }
            // The receive and the send share one transaction, so the message leaves this queue
            // only together with its send to the destination.
            using (var transaction = new MessageQueueTransaction())
            {
                transaction.Begin();
                var received = OpenQueue().ReceiveById(message.GetId(), transaction);
                destination.OpenQueue().Send(received, transaction);
                transaction.Commit();
            }
        }
    }

    public void MoveMessageToDestinationQueue(bool showTimeouts)
    {
        // Timeout messages that were filtered out of the list are not moved.
        RequeueEnrichedMessages(GetMessages(showTimeouts));
    }
}
