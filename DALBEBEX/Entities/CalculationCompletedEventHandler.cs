/*
 * Event signature for a finished calculation, taking a sender and CalculationComplitedEventArgs.
 */
namespace DALBEBEX.Entities
{
    public delegate void CalculationCompletedEventHandler(object sender, CalculationComplitedEventArgs e);
}
