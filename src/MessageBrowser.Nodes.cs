/*
 * Tree nodes of the endpoint browser: a MessageNode is one endpoint with a primary and a secondary
 * queue node, plus queue nodes nested under the primary. Each MessageTypeNode shows its queue with
 * a cached message count. UpdateMessageCount refreshes the cached counts and texts, while
 * HasPendingMessages reads the queues afresh and compares, so a caller can tell whether anything
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public sealed partial class MessageBrowser
{
    private sealed partial class MessageTypeNode
    {
        public ManifestValue GetManifestValue()
        {
            return _manifestValue;
        }

        public void SetManifestValue(ManifestValue value)
        {
            _manifestValue = value;
        }

        public void RefreshState()
        {
            // Shows the count cached by the last UpdateMessageCount, e.g. "input@localhost (3)",
            // without reading the queue.
            Text = GetManifestValue() + " (" + _messageCount + ")";
        }

        public void UpdateMessageCount()
        {
            _messageCount = CountMessages();
            RefreshState();
        }

        public bool HasPendingMessages()
        {
            return CountMessages() != _messageCount;
        }

        private int CountMessages()
        {
            // Any read failure, such as a host that cannot be reached, counts as 0, so a refresh
            // never throws from here.
            try
            {
                return GetManifestValue().GetMessages(true).Count;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }

    private sealed partial class MessageNode
    {
        public PackageManifest GetManifest()
        {
            return _manifest;
        }

        public void SetManifest(PackageManifest value)
        {
            _manifest = value;
        }

        public MessageTypeNode GetPrimaryNode()
        {
            return _primaryNode;
        }

        public void SetPrimaryNode(MessageTypeNode value)
        {
            _primaryNode = value;
        }

        public MessageTypeNode GetSecondaryNode()
        {
            return _secondaryNode;
        }

        public void SetSecondaryNode(MessageTypeNode value)
        {
            _secondaryNode = value;
        }

        private IEnumerable<MessageTypeNode> GetQueueNodes()
        {
            // Primary and secondary come first, then only the primary's direct children of this
            // type; both nodes must be set, or the count methods throw.
            return new[] { GetPrimaryNode(), GetSecondaryNode() }.Concat(GetPrimaryNode().Nodes.OfType<MessageTypeNode>());
        }

        public void RefreshState()
        {
            Text = GetManifest().PackageName();
        }

        // Called at load and at each tick of the hub: the queue nodes start collapsed, and stay
        // as the user leaves them afterwards.
        public void CollapseAll()
        {
            if (_isLoaded)
            {
                return;
            }
            GetPrimaryNode().Collapse();
            GetSecondaryNode().Collapse();
            _isLoaded = true;
        }

        public void UpdateMessageCount()
        {
            foreach (var node in GetQueueNodes())
            {
                node.UpdateMessageCount();
            }
        }

        public bool HasPendingMessages()
        {
            // Any stops at the first changed queue, so the rest are not read on that call.
            return GetQueueNodes().Any(n => n.HasPendingMessages());
        }
    }
}
