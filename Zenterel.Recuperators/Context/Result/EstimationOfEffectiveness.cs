/*
 * Estimates the wet effectiveness by iterating the sensible heat ratio. Each pass takes the dry
 * effectiveness down to a sensible effectiveness, derives the cold outlet T4 and hot outlet T2,
 * and tests T2 against the hot-side dew point TcHot. It then splits the heat into sensible and
 * latent parts, and their ratio feeds the next pass. After the last pass the constructor derives
 * the cold-outlet saturation pressure and RH from slot 6. The per-pass arrays stay internal so
 * each pass can be inspected.
 */
using System;

namespace Zenterel.Recuperators.Context.Result
{
    /// <summary>
    /// Iterates sensible ratio and effectiveness seven times; T4 is taken from the last pass.
    /// </summary>
    internal class EstimationOfEffectiveness
    {
        /// <summary>
        /// Sets both the array length and the recursion depth.
        /// </summary>
        private const int MaxIndex = 7;

        public double Psat4 { get; private set; }

        public double RH4 { get; private set; }

        /// <summary>
        /// Slot 6 is the last pass only while MaxIndex is 7.
        /// </summary>
        public double T4 => _t4[6];

        internal double[] _rsens = new double[MaxIndex];
        internal double[] _eSens = new double[MaxIndex];
        internal double[] _t4 = new double[MaxIndex];
        internal double[] _q = new double[MaxIndex];
        internal double[] _t2 = new double[MaxIndex];
        internal bool[] _condensation = new bool[MaxIndex];
        internal double[] _psat2 = new double[MaxIndex];
        internal double[] _rh2 = new double[MaxIndex];
        internal double[] _Mdamp2 = new double[MaxIndex];
        internal double[] _Qsens = new double[MaxIndex];
        internal double[] _Qlatent = new double[MaxIndex];
        internal double[] _Qdelta = new double[MaxIndex];
        internal double[] _T2nieuw = new double[MaxIndex];

        public EstimationOfEffectiveness(double eDroog,
                                           double tcold,
                                           double thot,
                                           double tcHot,
                                           double mcp,
                                           double t0,
                                           double mdampHot,
                                           double rlucht,
                                           double rdamp,
                                           double pr,
                                           double mldryHot,
                                           double hc,
                                           double mdampCold,
                                           double mldrycold)
        {
            // Temp initial
            var calculateMetricsParameters =
                new Parameters
                {
                    RSense = 1.0D,
                    EDroog = eDroog,
                    Hc = hc,
                    Mcp = mcp,
                    MdampHot = mdampHot,
                    MlDryHot = mldryHot,
                    Pr = pr,
                    RDamp = rdamp,
                    RLucht = rlucht,
                    T0 = t0,
                    THot = thot,
                    TCold = tcold,
                    TcHot = tcHot,
                };

            // A starting ratio of 1 makes the first pass use eSens equal to eDroog.
            CalculateMetrics(calculateMetricsParameters, 1.0D, 0);

            Psat4 = 100.0 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(_t4[6] + Constants.Constants.T0)));
            // Vapour partial pressure is Pr·y/(1+y), with y = mdampCold·rlucht/(rdamp·mldrycold),
            // divided by Psat4. Unlike RH on the hot side, this value is not clamped to 1.
            RH4 = mdampCold * rlucht * pr / (rdamp * mldrycold) / (Psat4 * (1 + mdampCold * rlucht / (rdamp * mldrycold)));

        }

        /// <summary>
        /// Fills slot index from the ratio rSenseNew and then calls itself with the next ratio, so
        /// one call at index 0 runs all passes.
        /// </summary>
        private void CalculateMetrics(Parameters p, double rSenseNew, int index)
        {
            _rsens[index] = rSenseNew;
            // Lowers effectiveness below dry as the sensible share drops; a ratio of 1 gives eSens
            // equal to eDroog.
            _eSens[index] = p.EDroog + ((1.588 * (1 - rSenseNew)) - (0.5793 * (1 - rSenseNew) * (1 - rSenseNew))) * (1 - p.EDroog);
            // For example, TCold 0, THot 20 and eSens 0.8 give T4 = 16.
            _t4[index] = p.TCold + _eSens[index] * (p.THot - p.TCold);
            _q[index] = (_t4[index] - p.TCold) * p.Mcp;
            if (index == 0)
            {
                // The first pass uses the full heat balance; later passes correct from the
                // previous T2 estimate, damped by a factor of 7.
                _t2[index] = p.THot - _rsens[index] * _q[index] / p.Mcp;
            }
            else
            {
                _t2[index] = _T2nieuw[index - 1] - (_q[index] - _q[index - 1]) / (7 * p.Mcp);
            }

            _condensation[index] = _t2[index] < p.TcHot;
            _psat2[index] = 100.0 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(_t2[index] + p.T0)));
            // Without condensation, this RH puts Psat2·RH back at the hot inlet vapour pressure.
            // Mdamp2 then equals MdampHot, Qlatent is 0 and the next ratio is 1.
            _rh2[index] = _condensation[index] ? 1 : (p.MdampHot * p.RLucht * p.Pr / (p.RDamp * p.MlDryHot)) / (_psat2[index] * (1 + (p.MdampHot * p.RLucht / (p.RDamp * p.MlDryHot))));
            // Inverts the RH formula to give the moisture flow left in the hot outlet.
            _Mdamp2[index] = p.MlDryHot * (p.RDamp / p.RLucht) * (_psat2[index] * _rh2[index]) / (p.Pr - _psat2[index] * _rh2[index]);
            _Qsens[index] = (p.THot - _t2[index]) * p.Mcp;
            _Qlatent[index] = p.Hc * (p.MdampHot - _Mdamp2[index]);
            // Heat-balance mismatch; it is stored only and does not steer the iteration.
            _Qdelta[index] = _q[index] - _Qsens[index] - _Qlatent[index];
            // Scales the gap from the dew point to T2 by the heat beyond cooling to the dew point,
            // taken as a share of the same heat from Qsens plus Qlatent.
            _T2nieuw[index] = p.TcHot - (_q[index] - (p.THot - p.TcHot) * p.Mcp) / (_Qsens[index] + _Qlatent[index] - (p.THot - p.TcHot) * p.Mcp) * (p.TcHot - _t2[index]);

            if (index < MaxIndex - 1)
            {
                // Next sensible ratio is sensible over total heat; it divides by zero if both are
                // zero.
                var iteration = _Qsens[index] / (_Qlatent[index] + _Qsens[index]);
                CalculateMetrics(p, iteration, index + 1);
            }
        }

        /// <summary>
        /// Carries the fixed inputs unchanged through every recursive pass.
        /// </summary>
        private class Parameters
        {
            public double RSense { get; set; }

            public double EDroog { get; set; }

            public double TCold { get; set; }

            public double THot { get; set; }

            public double TcHot { get; set; }

            public double Mcp { get; set; }

            public double T0 { get; set; }

            public double MdampHot { get; set; }

            public double RLucht { get; set; }

            public double RDamp { get; set; }

            public double Pr { get; set; }

            public double MlDryHot { get; set; }

            public double Hc { get; set; }
        }
    }
}
