/*
 * Three summary figures whose setters are public, unlike the other result parts, so any caller can
 * change them.
 */
using System.ComponentModel;

namespace Zenterel.Recuperators.Context.Result
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Overview
    {
        public double Effectiveness { get; set; }

        public double PressureDrop { get; set; }

        public double HeatTransferred { get; set; }
    }
}
