/*
 * Event signature for reporting a caught exception, taking a sender and ExceptionCatchedEventArgs.
 */
namespace DALBEBEX.Entities
{
    public delegate void ExceptionCatchedEventHandler(object sender, ExceptionCatchedEventArgs e);
}
