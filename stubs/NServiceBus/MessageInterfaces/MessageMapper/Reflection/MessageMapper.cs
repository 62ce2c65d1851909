// Stand-in for NServiceBus, which may not be used here: creates instances of message types.
using System;
using System.Collections.Generic;

namespace NServiceBus.MessageInterfaces.MessageMapper.Reflection
{
    public class MessageMapper
    {
        public void Initialize(IEnumerable<Type> types)
        {
            // The types handed in are concrete classes: they need no generated implementation.
        }

        /// <summary>
        /// Throws for an interface type, unlike NServiceBus, whose mapper generates a class for it.
        /// </summary>
        public object CreateInstance(Type type)
        {
            return Activator.CreateInstance(type);
        }
    }
}
