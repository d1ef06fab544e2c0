/*
 * Event signature for sent messages, taking a sender and MessageSentEventArgs.
 */
namespace DALBEBEX.Entities
{
    public delegate void MessageSentEventHandler(object sender, MessageSentEventArgs e);
}
