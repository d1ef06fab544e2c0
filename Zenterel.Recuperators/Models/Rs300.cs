/*
 * Models another recuperator type. The constructor rejects a null context or a flow above 500,
 * derives _h4 from the context, and runs an EstimationOfEffectiveness seeded with a dry efficiency
 * that is cubic in _h4. Waste and fresh temperatures and humidities come from element 6 of the
 * estimation arrays, swapped by ChangeFlows. Calculate builds indoor, waste, outside and fresh
 * overviews, feeds them to the heat, effectiveness and condensation result objects, and fills the
 * overview straight from the properties without a height check.
 */
using System;
using System.IO;
using Zenterel.Recuperators.Context;
using Zenterel.Recuperators.Context.Result;

namespace Zenterel.Recuperators.Models
{
    public class Rs300 : IRecuperator
    {
        /// <summary>
        /// Shared inputs, read by every property and calculation.
        /// </summary>
        private readonly RecuperatorContext _context;

        /// <summary>
        /// Product of Ml, RatioHe and RatioMcp, fixed at construction; EDroog depends only on it.
        /// </summary>
        private readonly double _h4;

        /// <summary>
        /// Estimation result arrays; the temperature, humidity, heat and volume-flow members read
        /// them, so those cannot be used until the constructor finishes.
        /// </summary>
        private readonly EstimationOfEffectiveness _estimationOfEffectiveness;

        internal double PotentialSensibleHeat => _context.Mcp * (_context.Thot - _context.Tcold);

        /// <summary>
        /// Fraction of the potential sensible heat reached by _q[6]; Thot equal to Tcold divides by
        /// zero, giving an infinite or NaN double.
        /// </summary>
        internal double SensibleFreshAir => _estimationOfEffectiveness._q[6] / PotentialSensibleHeat;

        /// <summary>
        /// One minus a cubic in _h4; e.g. _h4 = 0.5 gives 1 − (0.72234 − 1.09086 + 1.0379) =
        /// 0.33062. Nothing bounds it, so _h4 = 1 gives 1 − 3.4911 = −2.4911.
        /// </summary>
        internal double EDroog => 1-(5.77875 * _h4 * _h4 * _h4 - 4.36345 * _h4 * _h4 + 2.0758 * _h4);

        /// <summary>
        /// ChangeFlows false: waste takes _T2nieuw[6] and fresh _t4[6]; true swaps them, and Tfresh
        /// mirrors this.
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
        /// Humidities follow the same swap: _rh2[6] for waste and RH4 for fresh unless ChangeFlows
        /// is set.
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
        /// A null context throws ArgumentNullException and a Flow above 500 throws
        /// InvalidDataException before any state is set.
        /// </summary>
        public Rs300(RecuperatorContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            if (context.Flow > 500)
            {
                throw new InvalidDataException("Please choose a lower flow!");
            }

            _context = context;

            // Must be set before the estimation below, because passing EDroog reads _h4; left at 0
            // it would make EDroog exactly 1.
            _h4 = context.Ml * context.RatioHe * context.RatioMcp;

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
        /// Overviews are built first because HeatTransferred and CondensationAndEvaporization take
        /// them as inputs. The Overview values are read directly from the properties, with no
        /// Flow-against-Height check.
        /// </summary>
        public ICalculationResult Calculate()
        {
            var indoor = CalculateIndoor();
            var waste = CalculateWaste();
            var outside = CalculateOutside();
            var fresh = CalculateFresh();

            var potentialHeatTransferred = new PotentialHeatTransferred(_context);

            var heatTransferred = new HeatTransferred(_context, indoor, waste, outside, fresh);

            var effectiveness = new Effectiveness(EDroog, heatTransferred, potentialHeatTransferred);

            var condensationAndEvaporization = new CondensationAndEvaporization(_context, waste, fresh);

            var overview = new Overview
            {
                Effectiveness = 100 * SensibleFreshAir,
                PressureDrop = PressureDrop,
                HeatTransferred = HeatTransferred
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
        /// Nominal flow times the context's correction ratios, with the volume ratio taken at this
        /// model's own Twaste; it reads the estimation, so it is valid only after construction.
        /// </summary>
        private double VolFlow => _context.Flow * _context.RatioVisc * _context.RatioVolFl(Twaste) * _context.RatioHe * _context.RatioMoist;

        public double PressureDrop
        {
            get
            {
                var volFlow = VolFlow;

                // Quadratic fit on the volume flow scaled by 500/400; e.g. volume flow 100 becomes
                // 125, giving 0.00034915 × 15625 + 0.2902 × 125 ≈ 41.73.
                return 0.00034915 * Math.Pow(volFlow*500/400, 2) + 0.2902 * (volFlow*500/400);
            }
        }

        /// <summary>
        /// Heat gained by the cold stream from Tcold up to the estimation's T4, times Mcp.
        /// </summary>
        public double HeatTransferred => (_estimationOfEffectiveness.T4 - _context.Tcold) * _context.Mcp;

        /// <summary>
        /// Fresh state: moisture is derived from saturation pressure and RHfresh on the outside
        /// dry-air flow MlDry3; Temperature is assigned first because the density line reads
        /// fresh.Temperature.
        /// </summary>
        private FreshOverview CalculateFresh()
        {
            var fresh = new FreshOverview();
            {
                fresh.Temperature = Tfresh;
                fresh.RelativeHumidity = RHfresh;
                fresh.MassFlowDryAir = _context.MlDry3;

                // Rlucht scaled by T0 / (T + T0): higher temperature, lower density.
                var rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (fresh.Temperature + Constants.Constants.T0));

                fresh.RhoDryAir = rhoDryAir;

                var flowDryAir = 3600 * _context.MlDry3 / rhoDryAir;

                fresh.FlowDryAir = flowDryAir;

                // Exponential saturation fit in absolute temperature Tfresh + T0, times 100; the
                // StartCondensation line inverts it.
                var saturationPressure = 100 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(Tfresh + Constants.Constants.T0)));

                fresh.SaturationPressure = saturationPressure;

                var partialPressureH2O = saturationPressure * RHfresh;

                fresh.PartialPressureH2O = partialPressureH2O;

                // Moisture from vapour pressure over the remaining pressure Pr − p; the value
                // grows without bound as p approaches Pr.
                var massflowMoisture = _context.MlDry3 * 0.6215777262180975 * partialPressureH2O / (Constants.Constants.Pr - partialPressureH2O);

                fresh.MassflowMoisture = massflowMoisture;

                fresh.FlowWetAir = flowDryAir + 3600 * massflowMoisture / Constants.Constants.RDamp * (Constants.Constants.T0 / (Tfresh + Constants.Constants.T0));

                var enthalphyFlow = _context.Mcp * Tfresh + Constants.Constants.Hc * massflowMoisture;

                fresh.EnthalphyFlow = enthalphyFlow;

                // Enthalpy flow per unit of moisture plus dry mass flow, divided by 1000.
                fresh.Enthalphy = enthalphyFlow / (massflowMoisture + _context.MlDry3) / 1000;

                // 0.7868… equals 1 / 1.27095, so this solves the saturation fit for the
                // temperature at which the partial pressure saturates; zero partial pressure
                // yields −T0.
                fresh.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(partialPressureH2O / 100)))) - Constants.Constants.T0;
            };

            return fresh;
        }

        /// <summary>
        /// Outside state comes straight from the context (Tout, RHout, Mdamp3, MlDry3); only
        /// density, flows, enthalpy, partial pressure and dew point are derived.
        /// </summary>
        private OutsideOverview CalculateOutside()
        {
            var outside = new OutsideOverview();
            {
                outside.Temperature = _context.Tout;
                outside.RelativeHumidity = _context.RHout;
                outside.MassflowMoisture = _context.Mdamp3;
                outside.MassFlowDryAir = _context.MlDry3;

                var rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (outside.Temperature + Constants.Constants.T0));

                outside.RhoDryAir = rhoDryAir;

                outside.FlowDryAir = 3600 * _context.MlDry3 / rhoDryAir;

                outside.FlowWetAir = outside.FlowDryAir + 3600 * _context.Mdamp3 / Constants.Constants.RDamp * (Constants.Constants.T0 / (outside.Temperature + Constants.Constants.T0));

                var enthalphyFlow = _context.Mcp * outside.Temperature + Constants.Constants.Hc * _context.Mdamp3;

                outside.EnthalphyFlow = enthalphyFlow;

                outside.Enthalphy = enthalphyFlow / (_context.Mdamp3 + _context.MlDry3) / 1000;

                var partialPressureH2O = _context.Psat3 * _context.RHout;

                outside.PartialPressureH2O = partialPressureH2O;

                outside.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(partialPressureH2O / 100)))) - Constants.Constants.T0;

                // Recomputed from Tout with the shared fit rather than taken from Psat3.
                outside.SaturationPressure = 100 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(_context.Tout + Constants.Constants.T0)));
            };

            return outside;
        }

        /// <summary>
        /// Waste state mirrors CalculateFresh with Twaste, RHwaste and the indoor dry-air flow
        /// MlDry1.
        /// </summary>
        private WasteOverview CalculateWaste()
        {
            var waste = new WasteOverview();
            {
                waste.Temperature = Twaste;
                waste.RelativeHumidity = RHwaste;
                waste.MassFlowDryAir = _context.MlDry1;

                // Twaste and RHwaste are re-read from the estimation arrays on each use, so they
                // follow ChangeFlows.
                var saturationPressure = 100 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(Twaste + Constants.Constants.T0)));

                waste.SaturationPressure = saturationPressure;

                var partialPressureH2O = saturationPressure * RHwaste;

                waste.PartialPressureH2O = partialPressureH2O;

                var massflowMoisture = _context.MlDry1 * 0.6215777262180975 * partialPressureH2O / (Constants.Constants.Pr - partialPressureH2O);

                waste.MassflowMoisture = massflowMoisture;

                var rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (waste.Temperature + Constants.Constants.T0));

                waste.RhoDryAir = rhoDryAir;

                waste.FlowDryAir = 3600 * _context.MlDry1 / rhoDryAir;

                waste.FlowWetAir = waste.FlowDryAir + 3600 * massflowMoisture / Constants.Constants.RDamp * (Constants.Constants.T0 / (waste.Temperature + Constants.Constants.T0));

                var enthalphyFlow = _context.Mcp * Twaste + Constants.Constants.Hc * massflowMoisture;

                waste.EnthalphyFlow = enthalphyFlow;

                waste.Enthalphy = enthalphyFlow / (massflowMoisture + _context.MlDry1) / 1000;

                waste.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(partialPressureH2O / 100)))) - Constants.Constants.T0;
            };

            return waste;
        }

        /// <summary>
        /// Indoor state from room conditions: stored moisture comes from Ppart1, while wet-air flow
        /// and enthalpy below use Mdamp1 from the context.
        /// </summary>
        private IndoorOverview CalculateIndoor()
        {
            var indoor = new IndoorOverview();
            {
                indoor.Temperature = _context.Troom;
                indoor.RelativeHumidity = _context.RHroom;
                indoor.MassFlowDryAir = _context.MlDry1;
                indoor.MassflowMoisture = _context.MlDry1 * 0.6215777262180975 * _context.Ppart1 / (Constants.Constants.Pr - _context.Ppart1);

                var rhoDryAir = Constants.Constants.Rlucht * (Constants.Constants.T0 / (indoor.Temperature + Constants.Constants.T0));

                indoor.RhoDryAir = rhoDryAir;

                indoor.FlowDryAir = 3600 * _context.MlDry1 / rhoDryAir;

                indoor.FlowWetAir = indoor.FlowDryAir + 3600 * _context.Mdamp1 / Constants.Constants.RDamp * (Constants.Constants.T0 / (indoor.Temperature + Constants.Constants.T0));

                var enthalphyFlow = _context.Mcp * indoor.Temperature + Constants.Constants.Hc * _context.Mdamp1;

                indoor.EnthalphyFlow = enthalphyFlow;

                indoor.Enthalphy = enthalphyFlow / (_context.Mdamp1 + _context.MlDry1) / 1000;

                var partialPressureH2O = _context.Psat1 * _context.RHroom;

                indoor.PartialPressureH2O = partialPressureH2O;

                // Same saturation inversion, applied to Psat1 × RHroom.
                indoor.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(_context.Psat1 * _context.RHroom / 100)))) - Constants.Constants.T0;

                indoor.SaturationPressure = 100 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(_context.Troom + Constants.Constants.T0)));
            }

            return indoor;
        }
    }
}
