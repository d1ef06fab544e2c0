/*
 * Groups a rotor's flow-dependent results (velocity, pressure drop, efficiencies, capacities,
 * moisture recovery and condensation) in one copied-by-value record.
 */
namespace PriroTor
{
    public struct RotorFlowRelatedOutData
    {
        public double Velocity { get; set; }
        public double PressureDrop { get; set; }
        public double TemperatureEfficiency { get; set; }
        public double EnthalpyEfficiency;
        public double HumidityEfficiency { get; set; }
        /// <summary>
        /// Total, sensible and latent capacity are stored separately, and nothing here keeps them
        /// consistent.
        /// </summary>
        public double TotalCapacity { get; set; }
        public double SensibleCapacity { get; set; }
        public double LatentCapacity { get; set; }
        public double MoistureRecovery;
        public double Condensation;
    }
}
