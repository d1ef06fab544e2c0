/*
 * Event signature for barometric pressure changes, taking a sender and
 * BarometricPressureChangedEventArgs.
 */
namespace DALBEBEX.Entities
{
    public delegate void BarometricPressureChangedEventHandler(object sender, BarometricPressureChangedEventArgs e);
}
