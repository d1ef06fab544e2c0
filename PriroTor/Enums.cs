namespace PriroTor
{
    public enum Season
    {
        Winter,
        Summer
    }

    public enum DriveType
    {
        ST,
        VM,
        MM,
        SZ,
        SP,
        SPT
    }

    public enum PurgeType
    {
        None,
        RightFront,
        LeftFront,
        RightOpposite,
        LeftOpposite
    }

    public enum HousingType
    {
        Horisontal,
        Vertical
    }

    /// <summary>
    /// Only the two top positions show in the nomenclature.
    /// </summary>
    public enum DrivePosition
    {
        TopRight,
        TopLeft,
        BottomRight,
        BottomLeft
    }

    /// <summary>
    /// Normal for a wheel model that is made; NoSuchWave when no model fits the wheel asked for.
    /// </summary>
    public enum FactoringStatus
    {
        Normal,
        NoSuchWave
    }

    public enum WheelDepth
    {
        Wheel120,
        Wheel200
    }

    /// <summary>
    /// Wave heights of 1.5 and 1.9 mm.
    /// </summary>
    public enum WaveType
    {
        W15,
        W19
    }

    /// <summary>
    /// A regenerative foil passes moisture only by condensation; a hygroscopic one also by
    /// sorption.
    /// </summary>
    public enum FoilType
    {
        Regenerative,
        Hygroscopic
    }
}
