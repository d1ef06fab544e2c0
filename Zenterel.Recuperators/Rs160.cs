/*
 * Models one recuperator by feeding a RecuperatorContext into an EstimationOfEffectiveness and
 * reading its arrays back out. The constructor derives _h4 from context ratios and turns it into
 * EDroog through a cubic fit. It then hands EDroog to the estimator, so _h4 must be set before
 * EDroog is read. Calculate builds the indoor, waste, outside and fresh air-state overviews,
 * passes them into the heat, effectiveness and condensation result objects, and adds a summary of
 * effectiveness, pressure drop and heat transferred. ChangeFlows decides which estimator outputs
 * count as waste and which as fresh.
 */
using System;
using Zenterel.Recuperators.Context;
using Zenterel.Recuperators.Context.Result;

namespace Zenterel.Recuperators
{
	public class Rs160 : IRecuperator
	{
		private readonly RecuperatorContext _context;
		/// <summary>
		/// Fixed at construction as Ml · RatioHe · RatioMcp; EDroog's cubic is evaluated on it.
		/// </summary>
		private readonly double _h4;

		private readonly EstimationOfEffectiveness _estimationOfEffectiveness;

		internal double PotentialSensibleHeat
		{
			get
			{
				// Zero when Thot equals Tcold, which makes SensibleFreshAir divide by zero and
				// yield infinity or NaN instead of throwing.
				return _context.Mcp * (_context.Thot - _context.Tcold);
			}
		}

		internal double SensibleFreshAir
		{
			get
			{
				// Element 6 of the estimator's _q array over the potential; CalculateEffectiveness
				// multiplies this ratio by 100.
				var sensibleFreshAir = _estimationOfEffectiveness._q[6] / PotentialSensibleHeat;

				return sensibleFreshAir;
			}
		}

		internal double EDroog
		{
			get
			{
				// Cubic in _h4 subtracted from 1: _h4 = 0 gives 1, and _h4 = 0.5 gives 1 − (0.7627
				// − 1.0045 + 0.8862) ≈ 0.3557.
				var eDroog = 1 - (6.10139 * _h4 * _h4 * _h4 + -4.01818 * _h4 * _h4 + 1.77231 * _h4);

				return eDroog;
			}
		}

		internal double Twaste
		{
			get
			{
				// When ChangeFlows is set, waste takes _t4[6] and fresh takes _T2nieuw[6],
				// otherwise the reverse; the RHwaste and RHfresh properties below follow the same
				// switch with RH4 and _rh2[6].
				var twaste = _context.ChangeFlows ? _estimationOfEffectiveness._t4[6] : _estimationOfEffectiveness._T2nieuw[6];

				return twaste;
			}
		}

		internal double Tfresh
		{
			get
			{
				var tFresh = _context.ChangeFlows ? _estimationOfEffectiveness._T2nieuw[6] : _estimationOfEffectiveness._t4[6];

				return tFresh;
			}
		}

		internal double RHwaste
		{
			get
			{
				var rHwaste = _context.ChangeFlows ? _estimationOfEffectiveness.RH4 : _estimationOfEffectiveness._rh2[6];

				return rHwaste;
			}
		}

		internal double RHfresh
		{
			get
			{
				var rHfresh = _context.ChangeFlows ? _estimationOfEffectiveness._rh2[6] : _estimationOfEffectiveness.RH4;

				return rHfresh;
			}
		}

		public Rs160(RecuperatorContext context)
		{
			if (context == null)
			{
				throw new ArgumentNullException(nameof(context));
			}

			_context = context;
			// Must come before the estimator is built below, because EDroog reads _h4 and would
			// otherwise see 0 and return 1.
			_h4 = context.Ml * context.RatioHe * context.RatioMcp;
			// The estimator receives EDroog, the context temperatures and flows and the shared
			// constants; every later property reads its outputs rather than recomputing them.
			_estimationOfEffectiveness = new EstimationOfEffectiveness(EDroog, context.Tcold,
				context.Thot, context.TcHot, context.Mcp,
				273.15d,
				context.MdampHot, Constants.Constants.Rlucht, Constants.Constants.RDamp, Constants.Constants.Pr,
				context.MlDryHot, 2454110.7086,
				context.MdampCold,
				context.MlDryCold);
		}

		public ICalculationResult Calculate()
		{
			// Each overview builder reads only _context, estimator outputs and constants; the four
			// results then feed HeatTransferred and CondensationAndEvaporization below.
			var indoorOverview = CalculateIndoor();
			var wasteOverview = CalculateWaste();

			var outsideOverview = CalculateOutside();
			var freshOverview = CalculateFresh();

			var potentialHeatTransferred = new PotentialHeatTransferred(_context);
			var heatTransferred = new HeatTransferred(_context, indoorOverview, wasteOverview, outsideOverview, freshOverview);
			// Combines the fitted EDroog with the transferred and potential heat objects created
			// just before it.
			var effectiveness = new Effectiveness(EDroog, heatTransferred, potentialHeatTransferred);
			var condensationAndEvaporization = new CondensationAndEvaporization(_context, wasteOverview, freshOverview);
			
			// Summary figures come from this class's own properties, separate from the result
			// objects above.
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
				CondensationAndEvaporization = condensationAndEvaporization,

				Overview = overview,

				Indoor = indoorOverview,
				Waste = wasteOverview,
				Outside = outsideOverview,
				Fresh = freshOverview
			};

			return result;
		}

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
			// Percentage form: a SensibleFreshAir of 0.8 is reported as 80.
			return 100.0 * SensibleFreshAir;
		}

		private double VolFlow
		{
			get
			{
				// RatioVolFl is evaluated at Twaste, so the pressure drop depends on which side
				// ChangeFlows treats as waste.
				return _context.Flow * _context.RatioVisc * _context.RatioVolFl(Twaste) * _context.RatioHe * _context.RatioMoist;
			}
		}

		public double PressureDrop
		{
			get
			{
				var volFlow = VolFlow;
				// Quadratic in volume flow with no constant term, so zero flow gives zero drop;
				// volFlow = 100 gives 2.854 + 19.09125 = 21.94525.
				var pressureDrop = 0.00028540 * volFlow * volFlow + 0.1909125 * volFlow;

				return pressureDrop;
			}
		}

		public double HeatTransferred
		{
			get
			{
				// Rise of the cold stream from Tcold to the estimator's T4, times Mcp.
				return (_estimationOfEffectiveness.T4 - _context.Tcold) * _context.Mcp;
			}
		}

		private FreshOverview CalculateFresh()
		{
			var fresh = new FreshOverview
			{
				Temperature = Tfresh,
				RelativeHumidity = RHfresh,
				MassFlowDryAir = _context.MlDry3
			};

			// Scales Rlucht by T0/(T + T0), so density equals Rlucht at 0 and falls as temperature
			// rises; all four builders use this form.
			var rofl = Constants.Constants.Rlucht * (Constants.Constants.T0 / (fresh.Temperature + Constants.Constants.T0));
			fresh.RhoDryAir = rofl;

			// Mass flow over density gives volume flow, and the factor 3600 turns a per-second
			// rate into a per-hour one.
			var ffl = 3600.0 * _context.MlDry3 / rofl;
			fresh.FlowDryAir = ffl;

			// Computes 100·exp(17.433 − 19513.7·Tk^−1.27095), with the power written as
			// exp(−1.27095·ln Tk) and Tk = Tfresh + T0; Tk must be positive or the log yields NaN.
			var p1 = 100.0 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(Tfresh + Constants.Constants.T0)));
			fresh.SaturationPressure = p1;

			var p2 = p1 * RHfresh;
			fresh.PartialPressureH2O = p2;

			// Moisture mass flow from partial pressure; the denominator Pr − p2 reaches zero as p2
			// approaches Pr.
			var my3 = _context.MlDry3 * 0.6215777262180975 * p2 / (Constants.Constants.Pr - p2);
			fresh.MassflowMoisture = my3;

			// Adds the vapour volume flow, with RDamp scaled by temperature the same way as the
			// dry-air density.
			fresh.FlowWetAir = ffl + 3600.0 * my3 / Constants.Constants.RDamp * (Constants.Constants.T0 / (Tfresh + Constants.Constants.T0));

			var hstroom = _context.Mcp * Tfresh + 2454110.7086 * my3;
			fresh.EnthalphyFlow = hstroom;

			// Enthalpy flow per unit of total dry-plus-moisture mass flow, divided by 1000.
			fresh.Enthalphy = hstroom / (my3 + _context.MlDry3) / 1000.0;

			// Inverts the saturation formula: solving p2 = 100·exp(17.433 − 19513.7·T^−1.27095)
			// for T gives (19513.7/(17.433 − ln(p2/100)))^(1/1.27095), and 0.78681… is 1/1.27095.
			// At p2 = 0 the log is −∞, the power collapses to 0 and the result is −T0.
			fresh.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(p2 / 100.0))))
				- Constants.Constants.T0;

			return fresh;
		}

		private OutsideOverview CalculateOutside()
		{
			// Takes moisture flow Mdamp3 and, below, saturation pressure Psat3 straight from the
			// context instead of deriving them from temperature as the fresh side does.
			var outside = new OutsideOverview
			{
				Temperature = _context.Tout,
				RelativeHumidity = _context.RHout,
				MassflowMoisture = _context.Mdamp3,
				MassFlowDryAir = _context.MlDry3
			};

			var rofl = Constants.Constants.Rlucht * (Constants.Constants.T0 / (outside.Temperature + Constants.Constants.T0));
			outside.RhoDryAir = rofl;

			var ffl = 3600.0 * _context.MlDry3 / rofl;
			outside.FlowDryAir = ffl;

			outside.FlowWetAir = ffl + 3600.0 * _context.Mdamp3 / Constants.Constants.RDamp * (Constants.Constants.T0 / (outside.Temperature + Constants.Constants.T0));

			var hstroom = _context.Mcp * outside.Temperature + 2454110.7086 * _context.Mdamp3;
			outside.EnthalphyFlow = hstroom;

			outside.Enthalphy = hstroom / (_context.Mdamp3 + _context.MlDry3) / 1000.0;

			var p = _context.Psat3 * _context.RHout;
			outside.PartialPressureH2O = p;

			outside.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(p / 100.0)))) - Constants.Constants.T0;

			outside.SaturationPressure = 100.0 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(_context.Tout + Constants.Constants.T0)));

			return outside;
		}

		private WasteOverview CalculateWaste()
		{
			// Uses the MlDry1 dry-air flow of the indoor side, with temperature and humidity taken
			// from the estimator.
			var waste = new WasteOverview
			{
				Temperature = Twaste,
				RelativeHumidity = RHwaste,
				MassFlowDryAir = _context.MlDry1
			};

			var p1 = 100.0 * Math.Exp(17.433 - (19513.7 * Math.Exp(-1.27095 * Math.Log(Twaste + Constants.Constants.T0))));
			waste.SaturationPressure = p1;

			var p2 = p1 * RHwaste;
			waste.PartialPressureH2O = p2;

			var my1 = _context.MlDry1 * 0.6215777262180975 * p2 / (Constants.Constants.Pr - p2);
			waste.MassflowMoisture = my1;

			var rofl = Constants.Constants.Rlucht * (Constants.Constants.T0 / (waste.Temperature + Constants.Constants.T0));
			waste.RhoDryAir = rofl;

			var ffl = 3600.0 * _context.MlDry1 / rofl;
			waste.FlowDryAir = ffl;

			waste.FlowWetAir = ffl + 3600.0 * my1 / Constants.Constants.RDamp * (Constants.Constants.T0 / (waste.Temperature + Constants.Constants.T0));

			var hstroom = _context.Mcp * Twaste + 2454110.7086 * my1;
			waste.EnthalphyFlow = hstroom;

			waste.Enthalphy = hstroom / (my1 + _context.MlDry1) / 1000.0;

			waste.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(p2 / 100.0))))
				- Constants.Constants.T0;
			return waste;
		}

		private IndoorOverview CalculateIndoor()
		{
			// Moisture flow here comes from context.Ppart1, while FlowWetAir and enthalpy below
			// use context.Mdamp1, and the reported partial pressure is recomputed as Psat1 ·
			// RHroom.
			var indoor = new IndoorOverview
			{
				Temperature = _context.Troom,
				RelativeHumidity = _context.RHroom,
				MassFlowDryAir = _context.MlDry1,
				MassflowMoisture = _context.MlDry1 * 0.6215777262180975 * _context.Ppart1 / (Constants.Constants.Pr - _context.Ppart1)
			};

			var rofl = Constants.Constants.Rlucht * (Constants.Constants.T0 / (indoor.Temperature + Constants.Constants.T0));
			indoor.RhoDryAir = rofl;

			var ffl = 3600.0 * _context.MlDry1 / rofl;
			indoor.FlowDryAir = ffl;

			indoor.FlowWetAir = ffl + 3600.0 * _context.Mdamp1 / Constants.Constants.RDamp * (Constants.Constants.T0 / (indoor.Temperature + Constants.Constants.T0));

			var hstroom = _context.Mcp * indoor.Temperature + 2454110.7086 * _context.Mdamp1;
			indoor.EnthalphyFlow = hstroom;

			indoor.Enthalphy = hstroom / (_context.Mdamp1 + _context.MlDry1) / 1000.0;

			var p = _context.Psat1 * _context.RHroom;
			indoor.PartialPressureH2O = p;

			indoor.StartCondensation = Math.Exp(0.7868130138872497 * Math.Log(19513.7 / (17.433 - Math.Log(_context.Psat1 * _context.RHroom / 100.0)))) - Constants.Constants.T0;

			indoor.SaturationPressure = 100.0 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(_context.Troom + Constants.Constants.T0)));

			return indoor;
		}
	}
}
