using System;
using System.Linq;
using System.Messaging;
using System.Text;
using System.Xml;
using System.Xml.Linq;

public sealed class QueueMessage
{
    private readonly Message _message;
    private ManifestValue _queues;

    public QueueMessage(Message message, ManifestValue queue)
    {
        SetQueue(queue);
        _message = message;
    }

    public string GetLabel()
    {
        var label = _message.Label;
        return label;
    }

    public string GetId()
    {
        var id = _message.Id;
        return id;
    }
    public ManifestValue GetQueue()
    {
        return _queues;
    }

    private void SetQueue(ManifestValue queue)
    {
        _queues = queue;
    }
    public ManifestValue ParseQueue()
    {
        if (!GetLabel().Contains("NServiceBus.ExceptionInfo.ExceptionType"))
            return null;
        try
        {
            var xDocument = System.Xml.Linq.XDocument.Parse(String.Format("<Message>{0}</Message>", GetLabel()));
            return ManifestValue.Parse(xDocument.Root.Element("NServiceBus.ExceptionInfo.ExceptionType").Value, null, ManifestAttribute.NonError);
        }
        catch
        {

            return null;
        }
    }

    public string ReadBodyText()
    {
        var sr = new System.IO.StreamReader(_message.BodyStream, System.Text.Encoding.UTF8);
        try
        {
            return System.Xml.Linq.XDocument.Load(XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null, IgnoreWhitespace = true })).ToString();
        }
        finally
        {
            _message.BodyStream.Position = 0L;
        }
    }

    public XDocument LoadBodyXml()
    {
        var sr = new System.IO.StreamReader(_message.BodyStream, System.Text.Encoding.UTF8);
        try
        {
            return System.Xml.Linq.XDocument.Load(XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null, IgnoreWhitespace = true }));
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
            var result = LoadBodyXml();
            return new Uri(result.Root.Attribute("TimeSent").Value).GetComponents(UriComponents.Path, UriFormat.Unescaped);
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
            var result = LoadBodyXml();
            return string.Join(ResourceStrings.Lookup(-202449048), result.Root.Elements().Select(e => e.Name.LocalName).ToArray());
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
        var hc = GetId().GetHashCode();
        return hc;
    }
    public void RemoveFromQueue()
    {
        GetQueue().DeleteEnrichedMessage(this);
    }
}
