namespace AKompakt.Classes
{
    using System;
    using AKompakt.Enums;
    using AKompakt.Structures;

    /// <summary>
    /// The fans of one season. Pressures in Pa, flows in m3/h, usable (electric) powers in W,
    /// measured motor inputs in kW, SFP in W per m3/s, sound power levels in dB.
    /// </summary>
    public class VentilatorData
    {
        public double SupplyFanStaticPress { get; private set; }
        public double ExhaustFanStaticPress { get; private set; }
        public double SupplyFanUsablePower { get; private set; }
        public double ExhaustFanUsablePower { get; private set; }
        public double SupplyElectricPowerToMotorPM { get; private set; }
        public double ExhaustElectricPowerToMotorPM { get; private set; }
        public double FilterPdSupply { get; private set; }
        public double FilterPdExhaust { get; private set; }
        public double SupplyInternalPd { get; set; }
        public double ExhaustInternalPd { get; set; }
        public double AhuSfpV { get; private set; }
        public string SilencerTypeSupplyInlet { get; private set; } = "";
        public string SilencerTypeSupplyOutlet { get; private set; } = "";
        public string SilencerTypeExhaustInlet { get; private set; } = "";
        public string SilencerTypeExhaustOutlet { get; private set; } = "";
        public double SilencerSupplyInletPressure { get; private set; }
        public double SilencerSupplyOutletPressure { get; private set; }
        public double SilencerExhaustInletPressure { get; private set; }
        public double SilencerExhaustOutletPressure { get; private set; }

        /// <summary>
        /// Sound power radiated by the casing in the octave bands 63 Hz to 8 kHz, then the
        /// A-weighted total at index 8.
        /// </summary>
        public double[] CasingLw { get; private set; } = new double[9];

        /// <summary>
        /// Each fan delivers its external pressure plus the internal drops: the casing
        /// (casingPolynom, degree 6 in the flow), its filter (k[0] q² + k[1] q), the electric
        /// heater, water heater and water cooler on the supply (kEh, kHw, kWc times q²), the rotor
        /// (kRot q), the heat exchanger's drop, the supply's non-ventilation suppressions and, with
        /// withSilencers, the silencers named in suppressionElements (supply inlet, supply
        /// outlet, exhaust inlet, exhaust outlet; an empty name is none). fanPolynom, degree 10,
        /// is the fan's static pressure at full speed; the fan runs at the speed where, by the fan
        /// laws, it meets the duty, with an efficiency of at most 50 % at half its shut-off
        /// pressure. The measured motor inputs are passed through; 0 is none.
        /// </summary>
        public void GetData(FlowPressData flowPressData, TempHumidData tempHumidData, int fanManufacturer, int fanId, string fanCode, string inputPower,
            double supplyMotorPower, string fanData, double exhaustMotorPower, double[] fanPolynom, double[] casingPolynom,
            FilterClass filterClassSupply, FilterClass filterClassExhaust, double[] kFilterSupply, double[] kFilterExhaust, double kEh, double kHw,
            double kWc, double kRot, string[] suppressionElements, string ahuOldCode, int panelThickness, bool withSilencers,
            HeatExchangerData heatExchangerData, double suppressions)
        {
            ObrobexAhu._inputPower = inputPower;
            double supplyFlow = flowPressData.SupplyFlow, exhaustFlow = flowPressData.ExhaustFlow;
            string[] silencers = withSilencers ? suppressionElements : new[] { "", "", "", "" };
            this.SilencerTypeSupplyInlet = silencers[0];
            this.SilencerTypeSupplyOutlet = silencers[1];
            this.SilencerTypeExhaustInlet = silencers[2];
            this.SilencerTypeExhaustOutlet = silencers[3];
            this.SilencerSupplyInletPressure = silencers[0] == "" ? 0 : 5e-5 * supplyFlow * supplyFlow;
            this.SilencerSupplyOutletPressure = silencers[1] == "" ? 0 : 5e-5 * supplyFlow * supplyFlow;
            this.SilencerExhaustInletPressure = silencers[2] == "" ? 0 : 5e-5 * exhaustFlow * exhaustFlow;
            this.SilencerExhaustOutletPressure = silencers[3] == "" ? 0 : 5e-5 * exhaustFlow * exhaustFlow;

            this.FilterPdSupply = kFilterSupply[0] * supplyFlow * supplyFlow + kFilterSupply[1] * supplyFlow;
            this.FilterPdExhaust = kFilterExhaust[0] * exhaustFlow * exhaustFlow + kFilterExhaust[1] * exhaustFlow;
            this.SupplyInternalPd = Polynom(casingPolynom, supplyFlow) + (kEh + kHw + kWc) * supplyFlow * supplyFlow + kRot * supplyFlow;
            this.ExhaustInternalPd = exhaustFlow > 0 ? Polynom(casingPolynom, exhaustFlow) + kRot * exhaustFlow : 0;
            this.SupplyFanStaticPress = flowPressData.SupplyPress + this.SupplyInternalPd + this.FilterPdSupply + heatExchangerData.SupplyPressDrop + suppressions +
                                        this.SilencerSupplyInletPressure + this.SilencerSupplyOutletPressure;
            this.ExhaustFanStaticPress = exhaustFlow > 0
                ? flowPressData.ExhaustPress + this.ExhaustInternalPd + this.FilterPdExhaust + heatExchangerData.ExhaustPressDrop +
                  this.SilencerExhaustInletPressure + this.SilencerExhaustOutletPressure
                : 0;

            this.SupplyFanUsablePower = FanPower(fanPolynom, supplyFlow, this.SupplyFanStaticPress);
            this.ExhaustFanUsablePower = FanPower(fanPolynom, exhaustFlow, this.ExhaustFanStaticPress);
            this.SupplyElectricPowerToMotorPM = supplyMotorPower;
            this.ExhaustElectricPowerToMotorPM = exhaustMotorPower;
            this.AhuSfpV = (this.SupplyFanUsablePower + this.ExhaustFanUsablePower) / (Math.Max(supplyFlow, exhaustFlow) / 3600.0);

            // Sound power of each fan from its flow (m3/s) and pressure, less the transmission
            // loss of the casing panels, spread over the octave bands.
            double[] spectrum = { -5, -6, -8, -11, -15, -20, -26, -32 };
            double[] aWeighting = { -26.2, -16.1, -8.6, -3.2, 0, 1.2, 1.0, -1.1 };
            double energy = 0;
            foreach (double[] fan in new[] { new[] { supplyFlow, this.SupplyFanStaticPress }, new[] { exhaustFlow, this.ExhaustFanStaticPress } })
                if (fan[0] > 0)
                    energy += Math.Pow(10, (40 + 10 * Math.Log10(fan[0] / 3600) + 20 * Math.Log10(fan[1]) - 10 - 0.5 * panelThickness) / 10);
            double total = 0;
            for (int band = 0; band < 8; band++)
            {
                this.CasingLw[band] = 10 * Math.Log10(energy) + spectrum[band];
                total += Math.Pow(10, (this.CasingLw[band] + aWeighting[band]) / 10);
            }
            this.CasingLw[8] = 10 * Math.Log10(total);
        }

        /// <summary>
        /// Electric power of a fan at the flow and static pressure, from the speed ratio n at
        /// which n² F(q / n) meets the pressure; 0 for no flow.
        /// </summary>
        private static double FanPower(double[] fanPolynom, double flow, double pressure)
        {
            if (flow <= 0)
                return 0;
            double speed = NumMethods.SecantMethod(n => n * n * Polynom(fanPolynom, flow / n) - pressure, 0.5, 1.0, 1e-6);
            double share = pressure / (speed * speed * fanPolynom[fanPolynom.Length - 1]);
            double efficiency = Math.Max(0.05, 2 * share * (1 - share));
            return flow / 3600.0 * pressure / efficiency;
        }

        /// <summary>
        /// The polynomial with the coefficient of the highest degree first.
        /// </summary>
        private static double Polynom(double[] coefficients, double x)
        {
            double value = 0;
            foreach (double coefficient in coefficients)
                value = value * x + coefficient;
            return value;
        }
    }
}
