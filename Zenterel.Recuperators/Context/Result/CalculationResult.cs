/*
 * Groups the parts of one result behind internal setters, so callers outside the assembly only
 * read them. HeatTransferred is built from the four positions, and CondensationAndEvaporization
 * from waste and fresh.
 */
namespace Zenterel.Recuperators.Context.Result
{
    public class CalculationResult : ICalculationResult
    {
        public Effectiveness Effectiveness { get; internal set; }

        public IndoorOverview Indoor { get; internal set; }

        public WasteOverview Waste { get; internal set; }

        public OutsideOverview Outside { get; internal set; }

        public FreshOverview Fresh { get; internal set; }

        public PotentialHeatTransferred PotentialHeatTransferred { get; internal set; }

        public HeatTransferred HeatTransferred { get; internal set; }

        public CondensationAndEvaporization CondensationAndEvaporization { get; internal set; }

        public Overview Overview { get; internal set; }
    }
}
