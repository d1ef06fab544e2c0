/*
 * Carries a rotor's results that are not tied to one flow: error code, factoring status,
 * efficiency figure and class, geometry, material, mass and price.
 */
namespace PriroTor
{
    public struct RotorGenericOutData
    {
        public int ErrorCode { get; set; }
        /// <summary>
        /// In a default-constructed struct, Nomenclature, EN13053EfficiencyClass and BasicMaterial
        /// are null, not empty.
        /// </summary>
        public string Nomenclature { get; set; }
        public FactoringStatus Status { get; set; }
        public double EN13053Efficiency;
        public string EN13053EfficiencyClass;
        /// <summary>
        /// OACF and EATR each have a plain value plus withP and withoutP variants, all set
        /// independently.
        /// </summary>
        public double OACF { get; set; }
        public double OACFwithP { get; set; }
        public double OACFwithoutP { get; set; }
        public double EATR { get; set; }
        public double EATRwithP { get; set; }
        public double EATRwithoutP { get; set; }
        public int Dp2211{ get; set; }
        public double Diameter;
        public int RotatingSpeed;
        public double WaveHeight;
        public double WaveLength;
        public double Thickness;
        public double InternalLength;
        public string BasicMaterial;
        public double Mass;
        public double Price { get; set; }
    }
}
