/*
 * Declares the COM interface through which outside clients call two calculations that take
 * semicolon-delimited text and return text through a ref string.
 */
using System;
using System.Runtime.InteropServices;

namespace TorvaVio
{
    [ComVisible(true)]
    [Guid("D02F2713-D6D3-4AE7-8D96-143214DD2A4D")]
    public interface ITorvaVioClass
    {
        [ComVisible(true)]
        [DispId(1)]
        void Skaiciavimas(string IvedimoDuomenys, ref string GavimoDuomenys);    

        [ComVisible(true)]
        [DispId(2)]
        void Kaina(string IvedimoDuomenys, ref string GavimoDuomenys);
    }    
}
