// Stand-in for NServiceBus, which may not be used here: the marker of a message type.
namespace NServiceBus
{
    public interface IMessage
    {
    }
}
