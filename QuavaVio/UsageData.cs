using CalcCoil.States;

namespace QuavaVio
{
    /// <summary>
    /// Naudojimo duomenys: oro temperatūros (°C), santykiniai drėgniai (%), debitai (m³/h),
    /// slėgis (Pa) ir parinktas šilumos siurblys (0 automatinis, 1 pagrindinis, 2 papildomas).
    /// </summary>
    public class UsageData
    {
        public double tAirInSupply;
        public double rhAirInSupply;
        public double tAirInExhaust;
        public double rhAirInExhaust;
        public double tAirOutSupply;
        public double airVolumeFlowRateSupply;
        public double airVolumeFlowRateExhaust;
        public RefrigerantType fluidType;
        public double atmPressure;
        public int heatPumpSelected;
    }
}
