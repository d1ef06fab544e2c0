namespace PriroTor
{
    /// <summary>
    /// One drive and the wheel diameters (mm) it serves, inclusive; power in W, mass in kg.
    /// </summary>
    public struct DriveInfo
    {
        public DriveType DriveType;
        public double MinDiameter;
        public double MaxDiameter;
        public double Power;
        public double Mass;
    }
}
