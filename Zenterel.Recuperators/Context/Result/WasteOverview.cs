/*
 * Waste position values; every member is inherited from OverviewPosition.
 */
using System.ComponentModel;

namespace Zenterel.Recuperators.Context.Result
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class WasteOverview : OverviewPosition
    {

    }
}
