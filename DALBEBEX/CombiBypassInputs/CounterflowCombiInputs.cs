/*
 * Holds the inputs for one counterflow combi bypass case: four enum choices, a count, two plain
 * doubles and six PhysicalQuantity values. The enum and numeric values sit in private fields that
 * are reached only through Set/Get method pairs. The physical values are auto-properties tagged
 * with PhysicalQuantityAttribute, which records whether each one is a length, airflow or
 * temperature. Each setter stores its argument as given, with no checks and no links between
 * fields. A getter returns the last value stored, or the type's default if nothing was set.
 */
using DALBEBEX.Entities;
using DALBEBEX.Entities.Attributes;
using DALBEBEX.Enums;
using DALBEBEX.Helper.Converter;
using DALBEBEX.Helper.Converter.Enums;
using System.Runtime.CompilerServices;

namespace CombiBypassInputs
{
    internal class CounterflowCombiInputs
    {
        private BypassType bypassType;
        private MaterialType materialType;
        private Season season;
        private EvneTiaModel model;
        private int count;
        /// <summary>
        /// ratio and fraction are unitless doubles with no range check, so values such as
        /// negatives, NaN or numbers above 1 are kept as passed.
        /// </summary>
        private double ratio;
        private double fraction;

        /// <summary>
        /// Width and Height share the LENGTH tag; the attribute only labels the quantity kind and
        /// does not convert or check what is stored.
        /// </summary>
        [PhysicalQuantity(PhysicalQuantityType.LENGTH)]
        public PhysicalQuantity Width { get; set; }

        [PhysicalQuantity(PhysicalQuantityType.LENGTH)]
        public PhysicalQuantity Height { get; set; }

        /// <summary>
        /// NoInlining keeps each accessor a separate method call instead of letting the JIT fold it
        /// into the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetBypassType(BypassType t) => bypassType = t;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BypassType GetBypassType() => bypassType;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMaterialType(MaterialType t) => materialType = t;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MaterialType GetMaterialType() => materialType;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSeason(Season t) => season = t;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Season GetSeason() => season;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetModel(EvneTiaModel t) => model = t;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EvneTiaModel GetModel() => model;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCount(int t) => count = t;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetCount() => count;

        /// <summary>
        /// InletAirflow and OutletAirflow differ only by name; both carry the AIRFLOW tag, just as
        /// both temperatures carry TEMPERATURE.
        /// </summary>
        [PhysicalQuantity(PhysicalQuantityType.AIRFLOW)]
        public PhysicalQuantity InletAirflow { get; set; }

        [PhysicalQuantity(PhysicalQuantityType.TEMPERATURE)]
        public PhysicalQuantity SupplyTemperature { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRatio(double t) => ratio = t;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetRatio() => ratio;

        [PhysicalQuantity(PhysicalQuantityType.AIRFLOW)]
        public PhysicalQuantity OutletAirflow { get; set; }

        [PhysicalQuantity(PhysicalQuantityType.TEMPERATURE)]
        public PhysicalQuantity OutletTemperature { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFraction(double t) => fraction = t;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetFraction() => fraction;
    }
}
