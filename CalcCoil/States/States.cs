/*
 * Declares two enums and turns off the missing XML comment warning for them.
 */
#pragma warning disable CS1591

namespace CalcCoil.States
{
    public enum ReserveType
    {
        /// <summary>
        /// The explicit numbers fix each member's integer value, even if members are reordered.
        /// </summary>
        SurfaceReserve = 0,
        CapacityReserve = 1
    }

    /// <summary>
    /// Положение датчика температуры возврата.
    /// </summary>
    public enum ReturnFlowTempSensor
    {
        NoSensor,
        SurfaceSensor,
        ImmersionSensor
    }
}
#pragma warning restore CS1591
