/*
 * Holds one air stream's flows, temperature, humidity and derived properties as a value type, so
 * assigning it copies every member.
 */
namespace PriroTor
{
    public struct AirStateData
    {
        public double VolumeFlowrateStandard { get; set; }
        public double VolumeFlowrateActual { get; set; }
        public double Temperature { get; set; }
        public double RelHumidity { get; set; }
        public double HumRatio { get; set; }  
        public double MassFlowrateKgH;
        public double Enthalpy;
        public double Density;
        public double AtmPressure;
    }
}
