/*
 * Works out the air states and performance figures of one recuperator from a RecuperatorContext:
 * four stream snapshots (indoor, waste, outside, fresh) plus effectiveness, pressure drop and heat
 * transferred. The constructor computes _h4, takes the dry effectiveness from an Rs160 built on
 * the same context, and uses it to build an EstimationOfEffectivenessRe160. The waste and fresh
 * streams read their outlet temperatures and humidities from that estimation, and ChangeFlows
 * swaps them. Calculate builds the four stream overviews first, then the aggregates that consume
 * them, then an Overview. The Overview's three figures throw InvalidDataException when Flow
 * exceeds 1250 times Height.
 */
using System;
using Zenterel.Recuperators.Context;
using Zenterel.Recuperators.Context.Result;

namespace Zenterel.Recuperators
{
    public class Re160 : IRecuperator
    {
        private readonly RecuperatorContext _context;
        /// <summary>
        /// Product of Ml, RatioHe and RatioMcp, fixed at construction; it is the only input of the
        /// EDroog cubic.
        /// </summary>
        private readonly double _h4;
        private readonly EstimationOfEffectivenessRe160 _estimationOfEffectiveness;
        /// <summary>
        /// Dry effectiveness read once from Rs160. It is passed both to the estimation and to the
        /// Effectiveness result.
        /// </summary>
        private double _rs160Edroog;

        /// <summary>
        /// Mcp times the hot-cold temperature difference; e.g. Mcp 1000, Thot 20, Tcold 0 gives
        /// 20000.
        /// </summary>
        internal double PotentialSensibleHeat
        {
            get { return _context.Mcp * (_context.Thot - _context.Tcold); }
        }

        internal double SensibleFreshAir
        {
            // Builds a new Rs160 on every read and returns its EDroog rather than using
            // _rs160Edroog.
            get
            {
                var rs160 = new Rs160(_context);

                return rs160.EDroog;
            }
        }

        internal double EDroog
        {
            get
            {
                // One minus a cubic in _h4. For _h4 = 0.1: 0.00577875 - 0.0436345 + 0.20758 =
                // 0.16972425, so the result is 0.83027575.
                double e2Droog = 1.0 - ((5.77875*_h4*_h4*_h4) - (4.36345*_h4*_h4) + 2.0758*_h4);

                return e2Droog;
            }
        }

        internal double Twaste
        {
            get
            {
                // ChangeFlows decides which estimation output counts as waste: T4 when set,
                // otherwise element 6 of _T2nieuw2. Tfresh takes the other one.
                double tWaste = _context.ChangeFlows
                    ? _estimationOfEffectiveness.T4
                    : _estimationOfEffectiveness._T2nieuw2[6];

                return tWaste;
            }
        }

        internal double Tfresh
        {
            get
            {
                double tFresh = _context.ChangeFlows
                    ? _estimationOfEffectiveness._T2nieuw2[6]
                    : _estimationOfEffectiveness.T4;

                return tFresh;
            }
        }

        internal double RHwaste
        {
            get
            {
                double rHwaste = _context.ChangeFlows
                    ? _estimationOfEffectiveness.RH4
                    : _estimationOfEffectiveness._rh2[6];

                return rHwaste;
            }
        }

        internal double RHfresh
        {
            get
            {
                // When ChangeFlows is false, this reads _RV4RH[6] rather than RH4, so RHfresh and
                // RHwaste are not mirror images of each other.
                double rHfresh = _context.ChangeFlows
                    ? _estimationOfEffectiveness._rh2[6]
                    : _estimationOfEffectiveness._RV4RH[6];

                return rHfresh;
            }
        }

        public Re160(RecuperatorContext context)
        {
            if (context == null) throw new ArgumentNullException("context");

            _context = context;

            _h4 = context.Ml*context.RatioHe*context.RatioMcp;

            // The estimation is built eagerly here, so Rs160 and the estimation run once per
            // instance, whether or not Calculate is ever called.
            var rs160 = new Rs160(context);
            _rs160Edroog = rs160.EDroog;

            _estimationOfEffectiveness = new EstimationOfEffectivenessRe160(
                _rs160Edroog,
                context.Tcold,
                context.Thot,
                context.TcHot,
                context.Mcp,
                Constants.Constants.T0,
                context.MdampHot,
                Constants.Constants.Rlucht,
                Constants.Constants.RDamp,
                Constants.Constants.Pr,
                context.MlDryHot,
                Constants.Constants.Hc,
                context.MdampCold,
                context.MlDryCold
                );
        }

        public ICalculationResult Calculate()
        {
            // These four come first because HeatTransferred and CondensationAndEvaporization take
            // them as inputs.
            IndoorOverview indoor = CalculateIndoor();
            WasteOverview waste = CalculateWaste();
            OutsideOverview outside = CalculateOutside();
            FreshOverview fresh = CalculateFresh();

            var potentialHeatTransferred = new PotentialHeatTransferred(_context);

            var heatTransferred = new HeatTransferred(_context, indoor, waste, outside, fresh);

            // Uses the dry effectiveness captured at construction, not this class's own EDroog
            // cubic.
            var effectiveness = new Effectiveness(_rs160Edroog, heatTransferred, potentialHeatTransferred);

            var condensationAndEvaporation = new CondensationAndEvaporization(_context, waste, fresh);

            // Initializers run in order, so CalculateEffectiveness is the first to throw on too
            // high a flow. That happens after every overview and aggregate above has been built,
            // and no result is returned.
            var overview = new Overview
            {
                Effectiveness = CalculateEffectiveness(),
                PressureDrop = CalculatePressureDrop(),
                HeatTransferred = CalculateHeatTransfered()
            };

            var result = new CalculationResult
            {
                Effectiveness = effectiveness,
                PotentialHeatTransferred = potentialHeatTransferred,
                HeatTransferred = heatTransferred,
                CondensationAndEvaporization = condensationAndEvaporation,
                Overview = overview,
                Indoor = indoor,
                Waste = waste,
                Outside = outside,
                Fresh = fresh
            };

            return result;
        }

        private double CalculateHeatTransfered()
        {
            // The limit scales with height: 0.25 allows up to 312.5 and 0.4 up to 500. A flow
            // exactly at the limit passes.
            if (_context.Flow > (1250.0*_context.Height))
                throw new System.IO.InvalidDataException("choose height = 0,25 or 0,4 [m]");

            return HeatTransferred;
        }

        private double CalculatePressureDrop()
        {
            if (_context.Flow > (1250.0 * _context.Height))
                throw new System.IO.InvalidDataException("choose height = 0,25 or 0,4 [m]");

            return PressureDrop;
        }

        private double CalculateEffectiveness()
        {
            if (_context.Flow > (1250.0*_context.Height))
                throw new System.IO.InvalidDataException("choose height = 0,25 or 0,4 [m]");

            // Converts the fraction to a percentage, e.g. 0.83 becomes 83.
            return 100.0*SensibleFreshAir;
        }

        private double VolFlow
        {
            // Flow corrected by viscosity, waste-temperature volume ratio, RatioHe and moisture
            // before it enters the pressure fit.
            get { return (_context.Flow*_context.RatioVisc*_context.RatioVolFl(Twaste)*_context.RatioHe*_context.RatioMoist); }
        }

        public double PressureDrop
        {
            get
            {
                double volFlow = VolFlow;

                double dP = 0.0;

                double height = _context.Height;

                // Exact double equality, so only heights 0.4 and 0.25 get a fit. Any other height,
                // e.g. 0.3, returns 0 without error.
                if (height.Equals(0.4))
                {
                    // For volFlow 100: 8.447 + 22.4406 = 30.8876.
                    dP = (0.0008447*volFlow*volFlow) + 0.224406*volFlow;
                }
                else if (_context.Height.Equals(0.25))
                {
                    // For the same volFlow 100: 15.7046 + 36.350053 = 52.054513, higher than at
                    // height 0.4.
                    dP = (0.00157046*volFlow*volFlow) + 0.36350053*volFlow;
                }

                return dP;
            }
        }

        public double HeatTransferred
        {
            // Always uses T4, whatever ChangeFlows says. Example: T4 15, Tcold 0 and Mcp 1000 give
            // 15000.
            get { return (_estimationOfEffectiveness.T4 - _context.Tcold)*_context.Mcp; }
        }

        private FreshOverview CalculateFresh()
        {
            var fresh = new FreshOverview
            {
                Temperature = Tfresh,
                RelativeHumidity = RHfresh,
                MassFlowDryAir = _context.MlDry3,
            };

            // Rlucht scaled by T0/(T+T0); it equals Rlucht at T = 0 and falls as temperature
            // rises.
            double rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (fresh.Temperature + Constants.Constants.T0));
            fresh.RhoDryAir = rhoDryAir;

            // Dry mass flow divided by that density, times 3600.
            var flowDryAir = 3600.0 * _context.MlDry3 / rhoDryAir;
            fresh.FlowDryAir = flowDryAir;
            
            // exp(-1.27095*ln(T+T0)) equals (T+T0)^-1.27095, so this is 100*exp(17.433 -
            // 19513.7*(T+T0)^-1.27095). Log needs T+T0 > 0.
            double psatTf1 = 100.0 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(Tfresh + Constants.Constants.T0)));
            fresh.SaturationPressure = psatTf1;

            double ppartTf1 = psatTf1 * RHfresh;
            fresh.PartialPressureH2O = ppartTf1;

            // Scales MlDry3 by p/(Pr - p), which grows without bound as p nears Pr and divides by
            // zero at p = Pr.
            double mdampTf1 = _context.MlDry3 * 0.6215777262180975 * ppartTf1 / (Constants.Constants.Pr - ppartTf1);
            fresh.MassflowMoisture = mdampTf1;

            // Adds a moisture term, built from RDamp and the same T0/(T+T0) ratio, to the dry-air
            // volume flow.
            fresh.FlowWetAir = flowDryAir + 3600.0 * mdampTf1 / Constants.Constants.RDamp * (Constants.Constants.T0 / (Tfresh + Constants.Constants.T0));

            // Sensible part Mcp*T plus Hc times the moisture mass flow.
            double tFreshEnthalpy = _context.Mcp * Tfresh + Constants.Constants.Hc * mdampTf1;

            fresh.EnthalphyFlow = tFreshEnthalpy;

            // Divides by this stream's own moisture and dry-air flow, then by 1000 to give kJ per
            // kg.
            fresh.Enthalphy = tFreshEnthalpy / (mdampTf1 + _context.MlDry3) / 1000.0;

            // Inverts the saturation fit to find the temperature whose fitted saturation pressure
            // equals ppartTf1. At 0 humidity, Log(0) is negative infinity and the result comes out
            // as -T0.
            fresh.StartCondensation = Math.Exp(1.0 / 1.27095 * Math.Log(19513.7 / (17.433 - Math.Log(ppartTf1 / 100.0)))) - Constants.Constants.T0;

            return fresh;
        }

        private OutsideOverview CalculateOutside()
        {
            // Taken straight from the context; the estimation plays no part in the outside stream.
            var outside = new OutsideOverview
            {
                Temperature = _context.Tout,
                RelativeHumidity = _context.RHout,
                MassflowMoisture = _context.Mdamp3,
                MassFlowDryAir = _context.MlDry3,
            };

            double rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (outside.Temperature + Constants.Constants.T0));
            outside.RhoDryAir = rhoDryAir;

            var flowDryAir = 3600.0 * _context.MlDry3 / rhoDryAir;
            outside.FlowDryAir = flowDryAir;

            outside.FlowWetAir = flowDryAir + 3600.0 * _context.Mdamp3 / Constants.Constants.RDamp * (Constants.Constants.T0 / (outside.Temperature + Constants.Constants.T0));

            double tOutsideEnthalpy = _context.Mcp * outside.Temperature + Constants.Constants.Hc * _context.Mdamp3;

            outside.EnthalphyFlow = tOutsideEnthalpy;

            outside.Enthalphy = tOutsideEnthalpy / (_context.Mdamp3 + _context.MlDry3) / 1000.0;

            // Uses the context's Psat3, while SaturationPressure below comes from the fit on Tout,
            // so the two need not agree.
            double partialPressureH20Outside = _context.Psat3 * _context.RHout;
            outside.PartialPressureH2O = partialPressureH20Outside;

            outside.StartCondensation = Math.Exp(1.0 / 1.27095 * Math.Log(19513.7 / (17.433 - Math.Log(partialPressureH20Outside / 100.0)))) - Constants.Constants.T0;

            outside.SaturationPressure = 100.0 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(_context.Tout + Constants.Constants.T0)));

            return outside;
        }

        private WasteOverview CalculateWaste()
        {
            // Shares MlDry1 with the indoor stream; only temperature and humidity come from the
            // estimation.
            var waste = new WasteOverview
            {
                Temperature = Twaste,
                RelativeHumidity = RHwaste,
                MassFlowDryAir = _context.MlDry1,
            };

            double psatTe1 = 100.0 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(Twaste + Constants.Constants.T0)));
            waste.SaturationPressure = psatTe1;

            double ppartTe1 = psatTe1 * RHwaste;
            waste.PartialPressureH2O = ppartTe1;

            // Uses the context's Ppart1, not ppartTe1, which is the same expression as the indoor
            // MassflowMoisture, so the two moisture flows are equal.
            double mdampTe1 = _context.MlDry1 * 0.6215777262180975 * _context.Ppart1 / (Constants.Constants.Pr - _context.Ppart1);
            waste.MassflowMoisture = mdampTe1;

            double rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (waste.Temperature + Constants.Constants.T0));
            waste.RhoDryAir = rhoDryAir;

            var flowDryAir = 3600.0 * _context.MlDry1 / rhoDryAir;
            waste.FlowDryAir = flowDryAir;

            waste.FlowWetAir = flowDryAir + 3600.0 * mdampTe1 / Constants.Constants.RDamp * (Constants.Constants.T0 / (waste.Temperature + Constants.Constants.T0));

            double tWasteEnthalpy = _context.Mcp * Twaste + Constants.Constants.Hc * mdampTe1;

            waste.EnthalphyFlow = tWasteEnthalpy;

            waste.Enthalphy = tWasteEnthalpy / (mdampTe1 + _context.MlDry1) / 1000.0;
            
            // Unlike the moisture flow, this follows ppartTe1, which comes from the waste
            // temperature and humidity.
            waste.StartCondensation = Math.Exp(1.0 / 1.27095 * Math.Log(19513.7 / (17.433 - Math.Log(ppartTe1 / 100.0)))) - Constants.Constants.T0;

            return waste;
        }

        private IndoorOverview CalculateIndoor()
        {
            // Moisture here comes from Ppart1, while FlowWetAir and the enthalpy below use the
            // context's Mdamp1.
            var indoor = new IndoorOverview
            {
                Temperature = _context.Troom,
                RelativeHumidity = _context.RHroom,
                MassFlowDryAir = _context.MlDry1,
                MassflowMoisture = _context.MlDry1 * 0.6215777262180975 * _context.Ppart1 / (Constants.Constants.Pr - _context.Ppart1)
            };

            double rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (indoor.Temperature + Constants.Constants.T0));
            indoor.RhoDryAir = rhoDryAir;

            var flowDryAir = 3600.0 * _context.MlDry1 / rhoDryAir;
            indoor.FlowDryAir = flowDryAir;

            indoor.FlowWetAir = flowDryAir + 3600.0 * _context.Mdamp1 / Constants.Constants.RDamp * (Constants.Constants.T0 / (indoor.Temperature + Constants.Constants.T0));

            double enthalpyFlowWetAirIndoor = _context.Mcp * indoor.Temperature + Constants.Constants.Hc * _context.Mdamp1;

            indoor.EnthalphyFlow = enthalpyFlowWetAirIndoor;

            indoor.Enthalphy = enthalpyFlowWetAirIndoor / (_context.Mdamp1 + _context.MlDry1) / 1000.0;

            double partialPressureH20Wet1 = _context.Psat1 * _context.RHroom;
            indoor.PartialPressureH2O = partialPressureH20Wet1;

            // Same inversion as the other streams, with Psat1*RHroom inlined; it equals
            // PartialPressureH2O.
            indoor.StartCondensation = Math.Exp(1.0 / 1.27095 * Math.Log(19513.7 / (17.433 - Math.Log(_context.Psat1 * _context.RHroom / 100.0)))) - Constants.Constants.T0;

            indoor.SaturationPressure = 100.0 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(_context.Troom + Constants.Constants.T0)));

            return indoor;
        }
    }
}
