// Stand-in for NServiceBus, which may not be used here: the bus that Program sends through.
namespace NServiceBus
{
    public interface IBus
    {
        void Send(string destination, params IMessage[] messages);
    }
}
