/*
 * Base for the indoor, waste, outside and fresh results, holding the air state at one point. Every
 * property has a public setter.
 */
using System;
using System.ComponentModel;

namespace Zenterel.Recuperators.Context.Result
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class OverviewPosition
    {
        public double Temperature { get; set; }

        public double RelativeHumidity { get; set; }

        private double _massflowMoisture;

        /// <summary>
        /// Read unrounded by CondensationAndEvaporization and HeatTransferred.
        /// </summary>
        public double MassflowMoisture
        {
            get { return _massflowMoisture; }

            set { _massflowMoisture = value; }
        }

        private double _massFlowDryAir;
        public double MassFlowDryAir
        {
            // Stores the full value but returns it rounded to 4 decimals, so 0.066789 reads back
            // as 0.0668 and a read-then-write loses precision.
            get { return Math.Round(_massFlowDryAir, 4); }
            set { _massFlowDryAir = value; }
        }

        private double _flowDryAir;
        public double FlowDryAir
        {
            get { return _flowDryAir; }
            set { _flowDryAir = value; }
        }

        private double _flowWetAir;
        public double FlowWetAir
        {
            get { return _flowWetAir; }
            set { _flowWetAir = value; }
        }

        private double _rhoDryAir;
        public double RhoDryAir
        {
            get { return _rhoDryAir; }
            set { _rhoDryAir = value; }
        }

        private double _enthalphyFlow;
        public double EnthalphyFlow
        {
            get { return _enthalphyFlow; }
            set { _enthalphyFlow = value; }
        }

        private double _enthalphy;
        public double Enthalphy
        {
            get { return _enthalphy; }
            set { _enthalphy = value; }
        }

        private double _startCondensation;
        public double StartCondensation
        {
            get { return _startCondensation; }
            set { _startCondensation = value; }
        }

        private double _saturationPressure;
        public double SaturationPressure
        {
            get { return _saturationPressure; }
            set { _saturationPressure = value; }
        }

        public double PartialPressureH2O { get; set; }
    }
}
