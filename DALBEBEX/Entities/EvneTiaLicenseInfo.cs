using System;

namespace DALBEBEX.Entities
{
    /// <summary>
    /// The loaded licence as the result and the licence events show it: its code and validity
    /// period.
    /// </summary>
    public class EvneTiaLicenseInfo
    {
        public string License { get; set; }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }
    }
}
