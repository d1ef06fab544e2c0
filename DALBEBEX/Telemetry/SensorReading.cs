/*
 * Plain holder for one sensor sample: level, temperature and pressure, with no logic.
 */
namespace Telemetry
{
    internal sealed class SensorReading
    {
        #region ========== Public Attributes ==========
        public int Level { get; set; }
        public double Temperature { get; set; }
        public double Pressure { get; set; }
        #endregion /////////////////////////////////////////
    }
}
