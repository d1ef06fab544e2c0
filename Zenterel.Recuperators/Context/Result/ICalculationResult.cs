/*
 * Declares the read-only result of a calculation, grouping effectiveness, stream overviews, heat
 * transfer, condensation figures and a summary.
 */
namespace Zenterel.Recuperators.Context.Result
{
    public interface ICalculationResult
    {
        Effectiveness Effectiveness { get; }
        IndoorOverview Indoor { get; }
        WasteOverview Waste { get; }
        OutsideOverview Outside { get; }
        FreshOverview Fresh { get; }
        /// <summary>
        /// Kept separate from the actual transferred heat below.
        /// </summary>
        PotentialHeatTransferred PotentialHeatTransferred { get; }
        HeatTransferred HeatTransferred { get; }
        CondensationAndEvaporization CondensationAndEvaporization { get; }
        Overview Overview { get; }
    }
}
