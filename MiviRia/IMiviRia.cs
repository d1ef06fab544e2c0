/*
 * Declares the COM contract, with a fixed GUID and dispatch id 1, through which clients pass
 * supply and exhaust air conditions plus package geometry and get back strings.
 */
using System.Runtime.InteropServices;

namespace MiviRia
{
    [ComVisible(true)]
    [Guid("4F1CE524-8139-42E3-BE2D-C608EC35F0CE")]
    public interface IMiviRia
    {
        [DispId(1)]
        [ComVisible(true)]
        string[] IvedimoDuomenys(double airVolume_supplyIn, double temperature_supplyIn,
                               double relHumidity_supplyIn, double airVolume_exhaustIn,
                               double temperature_exhaustIn, double relHumidity_exhaustIn,
                               double packageWidth, double plateDistance, int type);
    }
}
