namespace PriroTor
{
    /// <summary>
    /// The casing around the wheel; sizes in mm, where zero lets the calculation choose.
    /// </summary>
    public struct HousingData
    {
        public bool HasHousing;
        public int CasingHeight;
        public int CasingWidth;
        public int CasingDepth;
        public DriveType DriveType;
        public PurgeType PurgeType;
        public HousingType HousingType;
        public DrivePosition DrivePosition;
    }
}
