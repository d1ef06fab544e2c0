/*
 * Rs160 checks a RecuperatorContext and computes a dry effectiveness, EDroog, as a quadratic in a
 * corrected mass flow. In the constructor it passes that value and the context's stream data into
 * one EstimationOfEffectiveness. Calculate then reads entry 6 of that estimation through the
 * waste/fresh properties and builds four stream overviews. Indoor and outside use context values
 * only; waste and fresh use the estimated temperatures and humidities. Each overview follows the
 * same steps: density, hourly volume flows, saturation and partial pressure, moisture flow,
 * enthalpy and dew point. Calculate also builds the heat, effectiveness and condensation results
 * and a summary Overview.
 */
using System;
using System.IO;
using Zenterel.Recuperators.Context;
using Zenterel.Recuperators.Context.Result;

namespace Zenterel.Recuperators.Models
{
    /// <summary>
    /// Recuperator model with a quadratic dry effectiveness in the corrected mass flow. Rs220 also
    /// builds instances of it to obtain a waste temperature.
    /// </summary>
    public class Rs160 : IRecuperator
    {
        /// <summary>
        /// Properties read this on every access, but _massFlow_H4 and the estimation are computed
        /// from it once, in the constructor.
        /// </summary>
        private readonly RecuperatorContext _context;
        /// <summary>
        /// The corrected mass flow Ml × RatioHe × RatioMcp, fixed at construction. EDroog falls
        /// with it until about 0.412 (I9 / 2H9), where it is about 0.675, and rises after that. For
        /// example, 0.5 gives 1.6457 × 0.25 − 1.3560 × 0.5 + 0.9544 ≈ 0.688.
        /// </summary>
        private readonly double _massFlow_H4;

        /// <summary>
        /// Quadratic coefficients for EDroog. As field initializers, they are set before the
        /// constructor body runs.
        /// </summary>
        private readonly double _effectiveness_H9 = 1.645652292;
        private readonly double _effectiveness_I9 = 1.355974448;
        private readonly double _effectiveness_J9 = 0.95442852;

        /// <summary>
        /// Quadratic coefficients for PressureDrop, applied to Flow × RatioHe.
        /// </summary>
        private readonly double _pressureDrop_H12 = 0.0005028823282496130;
        private readonly double _pressureDrop_I12 = 0.2370218273401440;

        /// <summary>
        /// Built once per instance. Every temperature and humidity property reads entry 6 of its
        /// arrays.
        /// </summary>
        private readonly EstimationOfEffectiveness _estimationOfEffectiveness;

        /// <summary>
        /// Zero when Thot equals Tcold, which makes SensibleFreshAir divide by zero.
        /// </summary>
        internal double PotentialSensibleHeat => _context.Mcp * (_context.Thot - _context.Tcold);

        /// <summary>
        /// The estimated sensible heat _q[6] as a fraction of the potential; CalculateEffectiveness
        /// turns it into a percent.
        /// </summary>
        internal double SensibleFreshAir => _estimationOfEffectiveness._q[6] / PotentialSensibleHeat;
        
        /// <summary>
        /// Reads _massFlow_H4, so it must not be called before the constructor assigns it.
        /// </summary>
        internal double EDroog => _effectiveness_H9 * Math.Pow(_massFlow_H4, 2) - _effectiveness_I9 * (_massFlow_H4) + _effectiveness_J9;

        /// <summary>
        /// ChangeFlows selects whether waste or fresh comes from the estimation's T2nieuw or t4
        /// arrays. Keep this mirrored in Tfresh.
        /// </summary>
        internal double Twaste
        {
            get
            {
                if (!_context.ChangeFlows)
                {
                    return _estimationOfEffectiveness._T2nieuw[6];
                }
                return _estimationOfEffectiveness._t4[6];
            }
        }

        internal double Tfresh
        {
            get
            {
                if (!_context.ChangeFlows)
                {
                    return _estimationOfEffectiveness._t4[6];
                }
                return _estimationOfEffectiveness._T2nieuw[6];
            }
        }



        /// <summary>
        /// The humidities follow the same ChangeFlows swap as the temperatures. RH4 pairs with t4
        /// and _rh2[6] with T2nieuw, so each overview gets a temperature and a humidity from the
        /// same stream.
        /// </summary>
        internal double RHwaste
        {
            get
            {
                if (!_context.ChangeFlows)
                {
                    return _estimationOfEffectiveness._rh2[6];
                }
                return _estimationOfEffectiveness.RH4;
            }
        }

        internal double RHfresh
        {
            get
            {
                if (!_context.ChangeFlows)
                {
                    return _estimationOfEffectiveness.RH4;
                }
                return _estimationOfEffectiveness._rh2[6];
            }
        }

        /// <summary>
        /// Rejects a null context and any Flow above 500. Rs220 constructs this class too, so the
        /// same limit applies there.
        /// </summary>
        public Rs160(RecuperatorContext context)
        {
            // Checked first, because the flow check and the estimation both dereference the
            // context.
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            // A Flow of exactly 500 passes. A rejected flow throws before any field is assigned or
            // any estimation work runs.
            if (context.Flow > 500)
            {
                throw new InvalidDataException("Please choose a lower flow!");
            }

            _context = context;

            // Must be set before the estimation below, because that evaluates EDroog.
            _massFlow_H4 = context.Ml * context.RatioHe * context.RatioMcp;

            // The only run of the estimation for this instance. Twaste, Tfresh, RHwaste, RHfresh,
            // SensibleFreshAir and HeatTransferred all read its stored results.
            _estimationOfEffectiveness =
                new EstimationOfEffectiveness(
                    EDroog,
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
                    context.MlDryCold);
        }

        /// <summary>
        /// Every overview is built in full on each call, and no value is cached between calls.
        /// </summary>
        public ICalculationResult Calculate()
        {
            // The shown Calculate* helpers only read fields and fill their own new objects, so the
            // order of these four calls does not change the results.
            var indoor = CalculateIndoor();
            var waste = CalculateWaste();
            var outside = CalculateOutside();
            var fresh = CalculateFresh();

            var potentialHeatTransferred = new PotentialHeatTransferred(_context);

            var heatTransferred = new HeatTransferred(_context, indoor, waste, outside, fresh);

            // EDroog is evaluated again here. Because _massFlow_H4 is readonly, it equals the
            // value given to the estimation.
            var effectiveness = new Effectiveness(EDroog, heatTransferred, potentialHeatTransferred);

            // Gets only the waste and fresh overviews, besides the context.
            var condensationAndEvaporization = new CondensationAndEvaporization(_context, waste, fresh);

            // These three figures come from the estimation and the context, not from the stream
            // overviews above.
            var overview = new Overview
            {
                Effectiveness = CalculateEffectiveness(),
                PressureDrop = CalculatePressureDrop(),
                HeatTransferred = CalculateHeatTransfered()
            };

            return new CalculationResult
            {
                Effectiveness = effectiveness,
                PotentialHeatTransferred = potentialHeatTransferred,
                HeatTransferred = heatTransferred,
                CondensationAndEvaporization = condensationAndEvaporization,
                Overview = overview,
                Indoor = indoor,
                Waste = waste,
                Outside = outside,
                Fresh = fresh
            };
        }

        /// <summary>
        /// No range checks here, unlike Rs220's Height-based limit.
        /// </summary>
        private double CalculateHeatTransfered()
        {
            return HeatTransferred;
        }

        private double CalculatePressureDrop()
        {
            return PressureDrop;
        }

        private double CalculateEffectiveness()
        {
            // For example, a SensibleFreshAir of 0.72 gives 72.
            return 100*SensibleFreshAir;
        }

        /// <summary>
        /// Depends on Twaste through RatioVolFl. It is not used by PressureDrop, which corrects
        /// only by RatioHe.
        /// </summary>
        private double VolFlow=> _context.Flow * _context.RatioVisc * _context.RatioVolFl(Twaste) * _context.RatioHe * _context.RatioMoist;
        
        /// <summary>
        /// Flow corrected by RatioHe alone. For example, Flow 200 with RatioHe 1 gives i6 = 200.
        /// </summary>
        private double Calculate_I6()
        {
            return _context.Flow * _context.RatioHe;
        }

        public double PressureDrop
        {
            get
            {
                var i6 = Calculate_I6();

                // Quadratic in i6. For example, i6 = 100 gives 100² × 0.000503 + 100 × 0.237 ≈
                // 28.73.
                return Math.Pow(i6, 2) * _pressureDrop_H12 + i6 * _pressureDrop_I12;
            }
        }

        /// <summary>
        /// Cold-stream temperature rise times heat capacity flow. The result is negative if T4 is
        /// below Tcold.
        /// </summary>
        public double HeatTransferred => (_estimationOfEffectiveness.T4 - _context.Tcold) * _context.Mcp;

        private FreshOverview CalculateFresh()
        {
            // Dry mass flow is MlDry3, the same as in the outside overview, while temperature and
            // humidity come from the estimation.
            var fresh = new FreshOverview
            {
                Temperature = Tfresh,

                RelativeHumidity = RHfresh,

                MassFlowDryAir = _context.MlDry3
            };
            {
                // Density at 0 °C scaled to the stream temperature by the Kelvin ratio.
                var rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (fresh.Temperature + Constants.Constants.T0));

                fresh.RhoDryAir = rhoDryAir;

                // Multiplying by 3600 turns the per-second mass flow into an hourly volume: 0.05
                // at a density of 1.2 gives 150.
                var flowDryAir = 3600 * _context.MlDry3 / rhoDryAir;

                fresh.FlowDryAir = flowDryAir;

                // This is 100 · exp(17.433 − 19513.7 · T^−1.27095) with T in kelvin, the power
                // written as exp(−1.27095 · ln T). It reads Tfresh, the same value as
                // fresh.Temperature.
                var saturationPressure = 100 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(Tfresh + Constants.Constants.T0)));

                fresh.SaturationPressure = saturationPressure;

                // Linear in the relative humidity: half of RHfresh gives half the partial
                // pressure.
                var partialPressureH2O = saturationPressure * RHfresh;

                fresh.PartialPressureH2O = partialPressureH2O;

                // Humidity ratio times dry mass flow. The result is unbounded as the partial
                // pressure approaches 101325.
                var massflowMoisture = _context.MlDry3 * 0.6215777262180975 * partialPressureH2O / (Constants.Constants.Pr - partialPressureH2O);

                fresh.MassflowMoisture = massflowMoisture;

                // Adds the vapour volume. RDamp is scaled by the same Kelvin ratio as the dry-air
                // density.
                fresh.FlowWetAir = flowDryAir + 3600 * massflowMoisture / Constants.Constants.RDamp * (Constants.Constants.T0 / (Tfresh + Constants.Constants.T0));

                // Sensible part Mcp × temperature plus Hc times the moisture flow.
                var enthalphyFlow = _context.Mcp * Tfresh + Constants.Constants.Hc * massflowMoisture;

                fresh.EnthalphyFlow = enthalphyFlow;

                // The enthalpy flow divided by the total dry-plus-moisture mass flow, then by
                // 1000.
                fresh.Enthalphy = enthalphyFlow / (massflowMoisture + _context.MlDry3) / 1000;

                // Dew point by inverting the saturation formula, since 0.78681… equals 1/1.27095.
                // Zero humidity gives −273.15.
                fresh.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(partialPressureH2O / 100)))) - Constants.Constants.T0;
            };

            return fresh;
        }

        private OutsideOverview CalculateOutside()
        {
            // Unlike fresh and waste, the moisture flow is taken directly from the context's
            // Mdamp3 rather than computed from a partial pressure.
            var outside = new OutsideOverview
            {
                Temperature = _context.Tout,

                RelativeHumidity = _context.RHout,

                MassflowMoisture = _context.Mdamp3,

                MassFlowDryAir = _context.MlDry3
            };
            {
                var rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (outside.Temperature + Constants.Constants.T0));

                outside.RhoDryAir = rhoDryAir;

                outside.FlowDryAir = 3600 * _context.MlDry3 / rhoDryAir;

                outside.FlowWetAir = outside.FlowDryAir + 3600 * _context.Mdamp3 / Constants.Constants.RDamp * (Constants.Constants.T0 / (outside.Temperature + Constants.Constants.T0));

                var enthalphyFlow = _context.Mcp * outside.Temperature + Constants.Constants.Hc * _context.Mdamp3;

                outside.EnthalphyFlow = enthalphyFlow;

                outside.Enthalphy = enthalphyFlow / (_context.Mdamp3 + _context.MlDry3) / 1000;

                // The partial pressure uses the context's Psat3, while SaturationPressure below is
                // computed from Tout by the formula. The two saturation values are not compared.
                var partialPressureH2O = _context.Psat3 * _context.RHout;

                outside.PartialPressureH2O = partialPressureH2O;

                outside.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(partialPressureH2O / 100)))) - Constants.Constants.T0;

                outside.SaturationPressure = 100 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(_context.Tout + Constants.Constants.T0)));
            };

            return outside;
        }

        private WasteOverview CalculateWaste()
        {
            // Uses MlDry1, the same dry mass flow as the indoor overview, with the estimated waste
            // temperature and humidity.
            var waste = new WasteOverview
            {
                Temperature = Twaste,

                RelativeHumidity = RHwaste,

                MassFlowDryAir = _context.MlDry1
            };
            {
                // Same saturation formula as in CalculateFresh, evaluated at Twaste.
                var saturationPressure = 100 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(Twaste + Constants.Constants.T0)));

                waste.SaturationPressure = saturationPressure;

                var partialPressureH2O = saturationPressure * RHwaste;

                waste.PartialPressureH2O = partialPressureH2O;

                // Reads the partial pressure back from the object, which equals the local
                // partialPressureH2O just stored.
                var massflowMoisture = _context.MlDry1 * 0.6215777262180975 * waste.PartialPressureH2O / (Constants.Constants.Pr - waste.PartialPressureH2O);

                waste.MassflowMoisture = massflowMoisture;

                var rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (waste.Temperature + Constants.Constants.T0));

                waste.RhoDryAir = rhoDryAir;

                waste.FlowDryAir = 3600 * _context.MlDry1 / rhoDryAir;

                waste.FlowWetAir = waste.FlowDryAir + 3600 * massflowMoisture / Constants.Constants.RDamp * (Constants.Constants.T0 / (waste.Temperature + Constants.Constants.T0));

                // The same enthalpy split as for fresh air, with this stream's computed moisture
                // flow.
                var enthalphyFlow = _context.Mcp * Twaste + Constants.Constants.Hc * massflowMoisture;

                waste.EnthalphyFlow = enthalphyFlow;

                waste.Enthalphy = enthalphyFlow / (massflowMoisture + _context.MlDry1) / 1000;

                // Uses the local partialPressureH2O, which equals the stored
                // waste.PartialPressureH2O.
                waste.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(partialPressureH2O / 100)))) - Constants.Constants.T0;
            };

            return waste;
        }

        private IndoorOverview CalculateIndoor()
        {
            // MassflowMoisture here comes from Ppart1, but FlowWetAir and the enthalpy below use
            // the context's Mdamp1. The overview therefore mixes two moisture sources.
            var indoor = new IndoorOverview
            {
                Temperature = _context.Troom,

                RelativeHumidity = _context.RHroom,

                MassFlowDryAir = _context.MlDry1,

                MassflowMoisture = _context.MlDry1 * 0.6215777262180975 * _context.Ppart1 / (Constants.Constants.Pr - _context.Ppart1)
            };
            {
                var rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (indoor.Temperature + Constants.Constants.T0));

                indoor.RhoDryAir = rhoDryAir;

                indoor.FlowDryAir = 3600 * _context.MlDry1 / rhoDryAir;

                indoor.FlowWetAir = indoor.FlowDryAir + 3600 * _context.Mdamp1 / Constants.Constants.RDamp * (Constants.Constants.T0 / (indoor.Temperature + Constants.Constants.T0));

                var enthalphyFlow = _context.Mcp * indoor.Temperature + Constants.Constants.Hc * _context.Mdamp1;

                indoor.EnthalphyFlow = enthalphyFlow;

                indoor.Enthalphy = enthalphyFlow / (_context.Mdamp1 + _context.MlDry1) / 1000;

                // Psat1 × RHroom, the same product used for the dew point below.
                var partialPressureH2O = _context.Psat1 * _context.RHroom;

                indoor.PartialPressureH2O = partialPressureH2O;

                // Recomputes Psat1 × RHroom inline, which equals partialPressureH2O above.
                indoor.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(_context.Psat1 * _context.RHroom / 100)))) - Constants.Constants.T0;

                // Computed from Troom by the formula rather than taken from Psat1, which the
                // partial pressure uses.
                indoor.SaturationPressure = 100 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(_context.Troom + Constants.Constants.T0)));
            }

            return indoor;
        }
    }
}
