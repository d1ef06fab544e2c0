/*
 * Event signature for changed quantity relations, taking a sender and PhysicalQuantityEventArgs.
 */
namespace DALBEBEX.Helper.Converter
{
    public delegate void PhysicalQuantitiesRelationsChangedEventHandler(object sender, PhysicalQuantityEventArgs e);
}
