// Stand-in for the shared messaging library: the contract of the message broker.
namespace Braroro.Elvovia.TC.Omnia.Libs.Messaging
{
    public interface IMessageBroker
    {
        /// <summary>
        /// Whether the message was sent to the queue.
        /// </summary>
        bool Send(string queue, object message);
    }
}
