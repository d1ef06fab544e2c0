/*
 * Estimates both outlet states from a dry effectiveness. The constructor sets the hot outlet T2,
 * checks it against the hot stream's condensation temperature, splits the hot-side heat into
 * QSense and QLatent, then sets the cold outlet T4. CalculateMetrics then fills every array at
 * indices 0 to MaxIndex - 1. Each pass moves the hot side's lost moisture to the cold side, caps
 * the cold outlet humidity at 1 and derives revised hot outlet temperatures. RH4 comes from the
 * last entry.
 */
using System;

namespace Zenterel.Recuperators.Context.Result
{
    internal class EstimationOfEffectivenessRe160
    {
        /// <summary>
        /// Length of every array and the number of CalculateMetrics passes, covering indices 0
        /// through 6.
        /// </summary>
        private const int MaxIndex = 7;

        internal double Psat4 { get; private set; }

        internal double RH4 { get; private set; }

        internal double RH2 { get; private set; }

        internal double T2 { get; private set; }

        internal double T4 { get; private set; }

        internal bool Condensation { get; private set; }

        internal double Psat2 { get; private set; }

        internal double Mdamp2 { get; private set; }

        internal double QSense { get; private set; }

        internal double QSenseRH { get; private set; }

        internal double QLatent { get; private set; }

        internal double Q { get; private set; }

        internal double[] _mdamp4 = new double[MaxIndex];
        internal double[] _RV4 = new double[MaxIndex];
        internal double[] _mdamp4Rh = new double[MaxIndex];
        internal double[] _RV4RH = new double[MaxIndex];
        internal double[] _QlatentRH = new double[MaxIndex];
        internal double[] _QRh = new double[MaxIndex];
        internal double[] _T2nieuw1 = new double[MaxIndex];
        internal bool[] _condensation = new bool[MaxIndex];
        internal double[] _psat2 = new double[MaxIndex];
        internal double[] _rh2 = new double[MaxIndex];
        internal double[] _Mdamp2 = new double[MaxIndex];
        internal double[] _Qsens = new double[MaxIndex];
        internal double[] _Qlatent = new double[MaxIndex];
        internal double[] _Qdelta = new double[MaxIndex];
        internal double[] _T2nieuw2 = new double[MaxIndex];

        public EstimationOfEffectivenessRe160(double eDroogRS160,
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
            // Both outlets apply one effectiveness to the same span, so T2 + T4 = thot + tcold.
            // For example, 0.8 with thot 21 and tcold 19 gives T2 19.4 and T4 20.6.
            T2 = thot - eDroogRS160 * (thot - tcold);
            // Equality with tcHot counts as not condensing.
            Condensation = T2 < tcHot;
            Psat2 = 100.0 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(T2 + Constants.Constants.T0)));
            // Without condensation this is Pr * x / (1 + x) over Psat2, with x = mdampHot * rlucht
            // / (rdamp * mldryHot). Mdamp2 then reproduces mdampHot, so QLatent is zero.
            RH2 = Condensation ? 1 : (mdampHot * rlucht * pr / (rdamp * mldryHot)) / (Psat2 * (1 + (mdampHot * rlucht / (rdamp * mldryHot))));
            Mdamp2 = mldryHot * (rdamp / rlucht) * (Psat2 * RH2) / (pr - Psat2 * RH2);
            QSense = mcp * (thot - T2);
            QLatent = Constants.Constants.Hc * (mdampHot - Mdamp2);
            Q = QSense + QLatent;

            // From Re = 160 -> T4 = TE from RS150, QSens = Q, Now TE1 should be calculated (T4)
            T4 = tcold + eDroogRS160 * (thot - tcold);
            Psat4 = 100.0 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(T4 + Constants.Constants.T0)));
            // mcp serves both the hot-side QSense and this cold-side sensible gain.
            QSenseRH = (T4 - tcold) * mcp;
            var calculateMetricsParameters =
                new Parameters
                {
                    Hc = hc,
                    Mcp = mcp,
                    MdampHot = mdampHot,
                    MdampCold = mdampCold,
                    MlDryHot = mldryHot,
                    MLDryCold = mldrycold,
                    Pr = pr,
                    RDamp = rdamp,
                    RLucht = rlucht,
                    T0 = t0,
                    THot = thot,
                    TcHot = tcHot
                };

            // RH4 can only be read after this recursion returns with the last index filled.
            CalculateMetrics(calculateMetricsParameters, 0);
            RH4 = _RV4RH[MaxIndex - 1];
        }

        private void CalculateMetrics(Parameters p, int index)
        {
            // The cold outlet gains the moisture that the hot stream gave up.
            _mdamp4[index] = p.MdampCold + (p.MdampHot - Mdamp2);
            _RV4[index] = ((_mdamp4[index] * p.RLucht * p.Pr) / (p.RDamp * p.MLDryCold)) / (Psat4 * (1 + (_mdamp4[index] * p.RLucht / (p.RDamp * p.MLDryCold))));
            // Relative humidity above 1 is capped, and moisture is recomputed from the capped
            // value, so water the cold air cannot hold is left out of _QlatentRH.
            _RV4RH[index] = _RV4[index] > 1 ? 1 : _RV4[index];
            _mdamp4Rh[index] = p.MLDryCold * (p.RDamp / p.RLucht) * (Psat4 * _RV4RH[index]) / (p.Pr - Psat4 * _RV4RH[index]);
            _QlatentRH[index] = p.Hc * (_mdamp4Rh[index] - p.MdampCold);
            _QRh[index] = QSenseRH + _QlatentRH[index];
            // (THot - TcHot) * Mcp is the sensible heat needed to cool the hot stream to its
            // condensation temperature. The cold-side heat beyond that, over the hot-side heat
            // beyond that, scales the span from TcHot down to T2.
            _T2nieuw1[index] = p.TcHot - (_QRh[index] - (p.THot - p.TcHot) * p.Mcp) / (QSense + QLatent - (p.THot - p.TcHot) * p.Mcp) * (p.TcHot - T2);
            _condensation[index] = _T2nieuw1[index] < p.TcHot;
            _psat2[index] = 100.0 * Math.Exp(17.433 - 19513.7 * Math.Exp(-1.27095 * Math.Log(_T2nieuw1[index] + p.T0)));

            _rh2[index] = _condensation[index] ? 1 : (p.MdampHot * p.RLucht * p.Pr / (p.RDamp * p.MlDryHot)) / (_psat2[index] * (1 + (p.MdampHot * p.RLucht / (p.RDamp * p.MlDryHot))));
            _Mdamp2[index] = p.MlDryHot * (p.RDamp / p.RLucht) * (_psat2[index] * _rh2[index]) / (p.Pr - _psat2[index] * _rh2[index]);
            _Qsens[index] = (p.THot - _T2nieuw1[index]) * p.Mcp;
            _Qlatent[index] = p.Hc * (p.MdampHot - _Mdamp2[index]);
            _Qdelta[index] = _QRh[index] - _Qsens[index] - _Qlatent[index];
            // Same scaling as _T2nieuw1, but using this pass's hot-side heat and the span below
            // _T2nieuw1.
            _T2nieuw2[index] = p.TcHot - (_QRh[index] - (p.THot - p.TcHot) * p.Mcp) / (_Qsens[index] + _Qlatent[index] - (p.THot - p.TcHot) * p.Mcp) * (p.TcHot - _T2nieuw1[index]);

            if (index < MaxIndex - 1)
            {
                CalculateMetrics(p, index + 1);
            }
        }

        /// <summary>
        /// Bundles the constructor arguments so each recursive call passes a single object.
        /// </summary>
        private class Parameters
        {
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

            public double MLDryCold { get; set; }

            public double MdampCold { get; set; }
        }
    }
}
