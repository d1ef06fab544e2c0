/*
 * Turns one InputParameters into the moist-air quantities that the result classes read. Stream 1
 * is the room air and stream 3 the outdoor air. The constructor fixes which stream is hot, the
 * saturation and partial pressures, the condensation temperatures and RatioHe. Every other value
 * is a property, recomputed from those and the inputs on each read. The outdoor stream is scaled
 * to the room stream's heat capacity rate, so both sides share the single Mcp. Nothing else is
 * cached, so changing the InputParameters after construction changes the property values but not
 * the pressures.
 */
using System;
using Zenterel.Recuperators.Input;

namespace Zenterel.Recuperators.Context
{
    public class RecuperatorContext
    {
        private readonly InputParameters _inputParams;

        /// <summary>
        /// True when outdoor is warmer than the room, which makes the outdoor stream the hot side.
        /// Equal temperatures leave it false, so the room stream counts as hot.
        /// </summary>
        internal bool ChangeFlows { get; private set; }

        private double Tc3 { get; set; }

        private double Tc1 { get; set; }

        internal double Psat1 { get; private set; }

        internal double Psat3 { get; private set; }

        internal double Ppart1 { get; private set; }

        internal double Ppart3 { get; private set; }

        /// <summary>
        /// Converts the room moisture mass to a volume at room temperature. The 3600 factor undoes
        /// the /3600 in MassDryAirRoom, which puts the result on Flow's scale so MassDryAir1 can
        /// add it to Flow.
        /// </summary>
        private double VolumeMoistureRoom
        {
            get
            {
                var massMoisterRoom = MassMoistureRoom;

                var rDry = Constants.Constants.RDamp * (_inputParams.Troom + Constants.Constants.T0) / Constants.Constants.T0;
                var volumeMoistureRoom = 3600 * massMoisterRoom / rDry;

                return volumeMoistureRoom;
            }
        }

        private double VolumeMoistureOut
        {
            get
            {
                var massMoisterOut = MassMoistureOut;
                var rDry = Constants.Constants.RDamp * (_inputParams.Tout + Constants.Constants.T0) / Constants.Constants.T0;
                var volumeMoistureOut = 3600 * massMoisterOut / rDry;

                return volumeMoistureOut;
            }
        }

        /// <summary>
        /// Moisture carried by MlDry1 of dry air at the outdoor partial pressure, before it is
        /// scaled to the outdoor stream's own dry flow in Mdamp3.
        /// </summary>
        private double MassMoisterJ22
        {
            get
            {
                return MlDry1 * 0.6215777262180975 * Ppart3 / (Constants.Constants.Pr - Ppart3);
            }
        }

        /// <summary>
        /// Mass-weighted mean of Cpdry and CpMoist for that outdoor mix, so Mcp3 works out to Cpdry
        /// * MlDry1 + CpMoist * MassMoisterJ22.
        /// </summary>
        private double CpWetAirJ24
        {
            get
            {
                return Constants.Constants.Cpdry * MlDry1 / (MlDry1 + MassMoisterJ22) + Constants.Constants.CpMoist * MassMoisterJ22 / (MlDry1 + MassMoisterJ22);
            }
        }

        internal double Thot { get; private set; }

        internal double Tcold { get; set; }

        internal int Troom
        {
            get { return _inputParams.Troom; }
        }

        internal int Tout
        {
            get { return _inputParams.Tout; }
        }

        internal double RHroom
        {
            get { return _inputParams.RHroom; }
        }

        internal double RHout
        {
            get { return _inputParams.RhOut; }
        }

        /// <summary>
        /// Condensation temperature of the stream ChangeFlows marks as hot. For example, Troom 21
        /// with Tout 19 gives Tc1, and Troom 21 with Tout 30 gives Tc3.
        /// </summary>
        internal double TcHot => ChangeFlows ? Tc3 : Tc1;

        internal double MdampHot => ChangeFlows ? Mdamp3 : Mdamp1;

        internal double MdampCold => ChangeFlows ? Mdamp1 : Mdamp3;

        internal double Mdamp1
        {
            get { return MlDry1 * 0.6215777262180975 * Ppart1 / (Constants.Constants.Pr - Ppart1); }
        }

        /// <summary>
        /// Scaled by Mcp / Mcp3 together with MlDry3, so the outdoor dry air and moisture have a
        /// combined heat capacity rate equal to Mcp.
        /// </summary>
        internal double Mdamp3
        {
            get { return MassMoisterJ22 * Mcp / Mcp3; }
        }

        internal double Ml
        {
            // MlDry1 and MassMoisture2 are the room masses scaled by Flow / (VolumeMoistureRoom +
            // Flow), so the dry air and its moisture volume together fit within Flow.
            get { return MlDry1 + MassMoisture2; }
        }

        /// <summary>
        /// J19
        /// </summary>
        internal double Mcp
        {
            // Equals Cpdry * MassDryAir1 + CpMoist * MassMoisture2, because CpWetAir is the
            // mass-weighted mean over those same two masses.
            get { return CpWetAir * (MassMoisture2 + MassDryAir1); }
        }

        internal double Mcp3
        {
            get { return CpWetAirJ24 * (MassMoisterJ22 + MlDry1); }
        }

        /// <summary>
        /// this is J14. The airflow dry
        /// </summary>
        internal double MlDry1
        {
            get { return MassDryAir1; }
        }

        /// <summary>
        /// Airflow-dry (K)
        /// </summary>
        internal double MlDry3
        {
            get { return MlDry1 * Mcp / Mcp3; }
        }

        /// <summary>
        /// 0.392 / (Height -0.008).
        /// </summary>
        internal double RatioHe { get; private set; }

        /// <summary>
        /// Q13/(R15)
        /// </summary>
        internal double RatioMcp => Math.Round(Mcp / McpDryAir, 8);

        /// <summary>
        /// I14
        /// </summary>
        internal double Cp => Math.Round(CpWetAir, 0);

        internal double MlDryHot
        {
            get
            {
                return ChangeFlows ? MlDry3 : MlDry1;
            }
        }

        internal double MlDryCold
        {
            get
            {
                return ChangeFlows ? MlDry1 : MlDry3;
            }
        }

        /// <summary>
        /// B24, B25 and B26 apply one fifth-degree polynomial, times 1e-6, to C24, C25 and C26. C26
        /// is fixed at what C24 gives for Troom 20, since (20 + 273.15 - 1400) / 200 = -5.53425.
        /// The result is the room and outdoor mean over that reference, so Troom = Tout = 20 gives
        /// 1.
        /// </summary>
        internal double RatioVisc => B28;

        public RecuperatorContext(InputParameters input)
        {
            if (input == null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            _inputParams = input;

            // Determine if they are in and outflows in arnuments
            ChangeFlows = input.Troom < input.Tout;
            Thot = ChangeFlows ? input.Tout : input.Troom;
            Tcold = ChangeFlows ? input.Troom : input.Tout;

            // The factor 100 multiplies the exponential here, and Tc1 and Tc3 divide it back out
            // before taking the logarithm.
            Psat1 = 100.0 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(input.Troom + Constants.Constants.T0)));
            Psat3 = 100.0 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(input.Tout + Constants.Constants.T0)));
            // RH is a fraction from 0.1 to 1, so each partial pressure is at most its saturation
            // pressure.
            Ppart1 = Psat1 * input.RHroom;
            Ppart3 = Psat3 * _inputParams.RhOut;

            // Momentary temperature of the air and to put the excess water vapor condense
            Tc1 = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(Psat1 * input.RHroom / 100.0)))) - Constants.Constants.T0;
            // Tc1 and Tc3 solve the Psat expression backwards for the temperature whose saturation
            // pressure equals the partial pressure. The 0.7868... exponent is 1 / 1.27095, and
            // subtracting T0 puts the result back on the input temperature scale.
            Tc3 = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(Psat3 * input.RhOut / 100.0)))) - Constants.Constants.T0;

            // Height is held to 0.1–0.5, so the divisor stays positive; the default 0.4 gives
            // 0.392 / 0.392 = 1.
            RatioHe = CalculateRatioHe(_inputParams.Height);
        }

        /// <summary>
        /// Mass flow rate in and out
        /// I18
        /// </summary>
        private double MassMoistureRoom => MassDryAirRoom * 0.6215777262180975 * Ppart1 / (Constants.Constants.Pr - Ppart1);

        /// <summary>
        /// J18
        /// </summary>
        private double MassMoistureOut => MassDryAirOut * 0.6215777262180975 * Ppart3 / (Constants.Constants.Pr - Ppart3);

        /// <summary>
        /// I17
        /// </summary>
        private double MassDryAirRoom => Constants.Constants.Rlucht * _inputParams.Flow * (Constants.Constants.T0 / (_inputParams.Troom + Constants.Constants.T0)) / 3600;

        /// <summary>
        /// J17
        /// </summary>
        private double MassDryAirOut => MlDry1;

        /// <summary>
        /// C14
        /// </summary>
        private double CpWetAir => Constants.Constants.Cpdry * MassDryAir1 / (MassDryAir1 + MassMoisture2) + Constants.Constants.CpMoist * MassMoisture2 / (MassDryAir1 + MassMoisture2);

        /// <summary>
        /// I19
        /// </summary>
        private double McpDryAir => MassDryAirRoom * Constants.Constants.Cpdry;

        /// <summary>
        /// B13 or C13
        /// Mass flow rate in and out
        /// I17*J12/(K18+J12)
        /// </summary>
        private double MassDryAir1 => MassDryAirRoom * _inputParams.Flow / (VolumeMoistureRoom + _inputParams.Flow);

        /// <summary>
        /// B13 or C13
        /// </summary>
        private double MassMoisture2 => MassMoistureRoom * _inputParams.Flow / (VolumeMoistureRoom + _inputParams.Flow);

        /// <summary>
        /// W32
        /// </summary>
        private double B24 => (51.537354 + 4.858258 * C24 - 0.106514 * C24 * C24 - 0.002914 * C24 * C24 * C24 - 0.00163 * C24 * C24 * C24 * C24 + 0.000448 * C24 * C24 * C24 * C24 * C24) * 1e-6;

        /// <summary>
        /// W33
        /// </summary>
        private double B25 => (51.537354 + 4.858258 * C25 - 0.106514 * C25 * C25 - 0.002914 * C25 * C25 * C25 - 0.00163 * C25 * C25 * C25 * C25 + 0.000448 * C25 * C25 * C25 * C25 * C25) * 1e-6;

        /// <summary>
        /// W34
        /// </summary>
        private double B26 => (51.537354 + 4.858258 * C26 - 0.106514 * C26 * C26 - 0.002914 * C26 * C26 * C26 - 0.00163 * C26 * C26 * C26 * C26 + 0.000448 * C26 * C26 * C26 * C26 * C26) * 1e-6;

        /// <summary>
        /// W35
        /// </summary>
        private double B27 => (B25 + B24) / 2;

        /// <summary>
        /// W36
        /// </summary>
        private double B28 => B27 / B26;

        /// <summary>
        /// B32.
        /// </summary>
        private double C24 => (_inputParams.Troom + Constants.Constants.T0 - 1400) / 200;

        /// <summary>
        /// B33.
        /// </summary>
        private double C25 => (_inputParams.Tout + Constants.Constants.T0 - 1400) / 200;

        /// <summary>
        /// B34.
        /// </summary>
        private double C26 => -5.534249999999999;

        private double CalculateRatioHe(double height)
        {
            return 0.392 / (height - 0.008);
        }

        internal double Flow
        {
            get
            {
                return _inputParams.Flow;
            }
        }

        public double Height
        {
            get
            {
                return _inputParams.Height;
            }
        }

        /// <summary>
        /// Flow cancels, so B33 / B32 reduces to ((tWaste + T0) + (Troom + T0)) / 2 / 293.15. For
        /// example, tWaste = Troom = 20 gives 1. With Flow 0 the double division gives NaN.
        /// </summary>
        public double RatioVolFl(double tWaste) => B34(tWaste);

        private double B34(double tWaste) => B33(tWaste) / B32;

        private double B33(double tWaste) => (B31(tWaste) + _inputParams.Flow) / 2;

        private double B32 => _inputParams.Flow * 293.15 / (Troom + Constants.Constants.T0);

        public double B31(double tWaste) => _inputParams.Flow * (tWaste + Constants.Constants.T0) / (Troom + Constants.Constants.T0);

        /// <summary>
        /// Flow is an int but AvMoist is a double, so this divides in floating point. With Flow 0
        /// the moisture values are already NaN, so the result is NaN rather than an exception.
        /// </summary>
        public double RatioMoist => (_inputParams.Flow + AvMoist) / _inputParams.Flow;

        public double AvMoist => (VolumeMoistureRoom + VolumeMoistureOut) / 2;
    }
}
