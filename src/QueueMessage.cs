/*
 * Wraps a System.Messaging Message together with the queue it came from, deriving the display
 * strings the panel grid shows from its label and XML body. Both body readers rewind BodyStream
 * afterwards, so any number of reads each start at the beginning. Equality and hash code use only
 * the message Id, which lets set operations on lists of wrappers match messages re-read from the
 * queue. Deletion goes through the owning queue.
 */
using System;
using System.Linq;
using System.Messaging;
using System.Text;
using System.Xml;
using System.Xml.Linq;

public sealed class QueueMessage
{
    private readonly Message _message;
    private ManifestValue _queue;

    public QueueMessage(Message message, ManifestValue queue)
    {
        SetQueue(queue);
        _message = message;
    }

    public string GetLabel()
    {
        return _message.Label;
    }

    public string GetId()
    {
        return _message.Id;
    }
    public ManifestValue GetQueue()
    {
        return _queue;
    }

    private void SetQueue(ManifestValue queue)
    {
        _queue = queue;
    }
    public ManifestValue ParseQueue()
    {
        // Labels lacking the element name skip parsing and yield null.
        if (!GetLabel().Contains("NServiceBus.ExceptionInfo.ExceptionType"))
            return null;
        try
        {
            // Wrapping the label in one root element lets several sibling elements parse as a
            // single document; a parse error or missing element falls through to the catch and
            // returns null.
            var xDocument = XDocument.Parse(String.Format("<Message>{0}</Message>", GetLabel()));
            return ManifestValue.Parse(xDocument.Root.Element("NServiceBus.ExceptionInfo.ExceptionType").Value, null, ManifestAttribute.NonError);
        }
        catch
        {

            return null;
        }
    }

    public string ReadBodyText()
    {
        var sr = new System.IO.StreamReader(_message.BodyStream, Encoding.UTF8);
        try
        {
            return XDocument.Load(XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null, IgnoreWhitespace = true })).ToString();
        }
        finally
        {
            // The rewind runs even when parsing throws.
            _message.BodyStream.Position = 0L;
        }
    }

    public XDocument LoadBodyXml()
    {
        var sr = new System.IO.StreamReader(_message.BodyStream, Encoding.UTF8);
        try
        {
            return XDocument.Load(XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null, IgnoreWhitespace = true }));
        }
        finally
        {
            _message.BodyStream.Position = 0L;
        }
    }

    public string GetPath()
    {
        try
        {
            // Reads the root's TimeSent attribute, parses it as an absolute Uri and returns its
            // path with escapes decoded; any failure gives an empty string.
            return new Uri(LoadBodyXml().Root.Attribute("TimeSent").Value).GetComponents(UriComponents.Path, UriFormat.Unescaped);
         }
        catch (Exception)
        {
            return string.Empty;
        }
    }

    public string GetSummary()
    {
        try
        {
            // Root children such as <A/><B/> give "A" and "B" joined by the looked-up separator;
            // an unreadable body gives an empty string.
            return string.Join(ResourceStrings.Lookup(-202449048), LoadBodyXml().Root.Elements().Select(e => e.Name.LocalName).ToArray());
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }

    public override bool Equals(object obj)
    {
        var m = obj as QueueMessage;
        if (m == null)
            return false;
        return GetId() == m.GetId();
    }
    
    public override int GetHashCode()
    {
        return GetId().GetHashCode();
    }
    public void RemoveFromQueue()
    {
        // Deletion is delegated to the queue this wrapper was created with.
        GetQueue().DeleteEnrichedMessage(this);
    }
}
