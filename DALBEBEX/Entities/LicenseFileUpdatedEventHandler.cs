/*
 * Event signature for licence file updates, taking a sender and LicenseFileUpdatedEventArgs.
 */
namespace DALBEBEX.Entities
{
    public delegate void LicenseFileUpdatedEventHandler(object sender, LicenseFileUpdatedEventArgs e);
}
