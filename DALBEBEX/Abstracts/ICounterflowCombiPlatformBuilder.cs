/*
 * Dual COM interface with a single factory method, Build, which hands an
 * ICounterflowCombiCalculator to early- or late-bound clients.
 */
using System.Runtime.InteropServices;

namespace DALBEBEX.Abstracts
{
    [ComVisible(true)]
    [Guid("B33E3E5B-3FDC-4BB3-9731-4F0CF22F0311")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICounterflowCombiPlatformBuilder
    {
        ICounterflowCombiCalculator Build();
    }
}
