namespace HeatExchange
{
    /// <summary>
    /// Selects which of the two air streams a per-stream calculation refers to.
    /// </summary>
    internal enum AirSide
    {
        Supply,
        Exhaust
    }
}
