/*
 * Pairs a unit string with a PhysicalQuantitiesSystem value, so that a unit can be tagged with the
 * system it belongs to. Both fields are readonly and set only by the internal constructor.
 * Instances therefore never change after creation and can be created only from inside the same
 * assembly.
 */
using System.Runtime.CompilerServices;

using DALBEBEX.Helper.Converter.Enums;

namespace DALBEBEX.Helper.Converter {
    public class PhysicalQuantitySystemRelation {
        #region Member

        private readonly string _measure;
        private readonly PhysicalQuantitiesSystem _system;

        #endregion

        #region Properties

        public string Measure {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _measure;
            }
        }

        public PhysicalQuantitiesSystem System {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return _system;
            }
        }

        #endregion

        #region Methodes

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal PhysicalQuantitySystemRelation(string measure,
			PhysicalQuantitiesSystem system) {
            _measure = measure;
            _system = system;
        }

        #endregion
    }
}
