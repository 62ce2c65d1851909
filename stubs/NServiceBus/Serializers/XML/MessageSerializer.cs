// Stand-in for NServiceBus, which may not be used here: writes and reads message bodies as
// <Messages TimeSent="http://tempuri.net/Namespace"><TypeName><Property>value</Property>...</TypeName></Messages>.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using NServiceBus.MessageInterfaces.MessageMapper.Reflection;

namespace NServiceBus.Serializers.XML
{
    public class MessageSerializer
    {
        private readonly List<Type> _types = new List<Type>();

        public MessageMapper MessageMapper { get; set; }

        public void InitType(Type type)
        {
            _types.Add(type);
        }

        public void Serialize(IMessage[] messages, Stream stream)
        {
            var root = new XElement("Messages",
                new XAttribute("TimeSent", "http://tempuri.net/" + messages[0].GetType().Namespace));
            foreach (var message in messages)
            {
                root.Add(ToElement(message.GetType().Name, message));
            }
            root.Save(stream);
        }

        public IMessage[] Deserialize(Stream stream)
        {
            var root = XDocument.Load(stream).Root;
            return root.Elements().Select(e => (IMessage)FromElement(e, FindType(e.Name.LocalName))).ToArray();
        }

        private Type FindType(string name)
        {
            var type = _types.FirstOrDefault(t => t.Name == name);
            if (type == null)
            {
                throw new InvalidOperationException("Unknown message type: " + name);
            }
            return type;
        }

        private static IEnumerable<PropertyInfo> GetProperties(Type type)
        {
            return type.GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0);
        }

        private static bool IsText(Type type)
        {
            return TypeDescriptor.GetConverter(type).CanConvertFrom(typeof(string));
        }

        private static XElement ToElement(string name, object value)
        {
            if (IsText(value.GetType()))
            {
                return new XElement(name, TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value));
            }
            var element = new XElement(name);
            foreach (var property in GetProperties(value.GetType()))
            {
                var propertyValue = property.GetValue(value, null);
                if (propertyValue != null)
                {
                    element.Add(ToElement(property.Name, propertyValue));
                }
            }
            return element;
        }

        private static object FromElement(XElement element, Type type)
        {
            if (IsText(type))
            {
                return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(element.Value);
            }
            // This stub never reads MessageMapper and builds each instance with
            // Activator.CreateInstance, so only concrete types with a public parameterless
            // constructor deserialize, whereas NServiceBus creates message instances through the
            // mapper.
            var result = Activator.CreateInstance(type);
            foreach (var property in GetProperties(type))
            {
                var child = element.Element(property.Name);
                if (child != null)
                {
                    property.SetValue(result, FromElement(child, property.PropertyType), null);
                }
            }
            return result;
        }
    }
}
