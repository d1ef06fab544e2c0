/*
 * Carries one calculation result as a flat set of settable values: project, season, dimension and
 * measurement choices, block figures, and groups of prefixed airflow, temperature, water content,
 * humidity, enthalpy and performance numbers. Only two members compute anything. Total weight and
 * total price are each derived on every read as the block count times a per-block value, so they
 * cannot fall out of step with those inputs.
 */
namespace CounterflowCombiCalc.Entities
{
    using Enums;
    using System;

    public class ResultData
    {
        public ProjectInformation ProjectInfo { get; set; }

        public Season Season { get; set; }

        public Dimension Type { get; set; }

        public MeasurementSystem Measurement { get; set; }

        public int BarometricPressure { get; set; }

        public string DescriptionCode { get; set; }

        public int BlocksCount { get; set; }

        /// <summary>
        /// Stored on its own, since neither total below multiplies by it.
        /// </summary>
        public int EqupmentsCount { get; set; }

        public double WidthOfSplit { get; set; }

        public double InputWidth { get; set; }

        public double WeightPerBlock { get; set; }

        /// <summary>
        /// Computed on each read, not stored; 3 blocks at 12.5 per block gives 37.5. With the
        /// default BlocksCount of 0, the result is 0 whatever the per-block weight.
        /// </summary>
        public double TotalWeight
        {
            get { return this.BlocksCount * this.WeightPerBlock; }
        }

        public decimal PricePerBlock { get; set; }

        /// <summary>
        /// The int count converts implicitly to decimal, so the product keeps decimal precision
        /// with no rounding: 3 blocks at 99.90 gives 299.70.
        /// </summary>
        public decimal TotalPrice
        {
            get { return this.BlocksCount * this.PricePerBlock; }
        }

        public PriceLicense License { get; set; }

        /// <summary>
        /// Each prefixed property from here on is a separate stored value with no checks or links,
        /// so setting a before-exchanger value does not update any after-exchanger or efficiency
        /// figure.
        /// </summary>
        public double IS_StandardAirflow { get; set; }

        public double IS_ActualAirflow { get; set; }

        public double IS_TemperatureBeforeHeatExchanger { get; set; }

        public double IS_WaterContentBeforeHeatExchanger { get; set; }

        public double IS_RelativeHumidityBeforeExchanger { get; set; }

        public double IS_EntalphyBeforeExchangers { get; set; }

        public double OS_ActualAirflow { get; set; }

        public double OS_TemperatureAfterHeatExchanger { get; set; }

        public double OS_WaterContentAfterHeatExchanger { get; set; }

        public double OS_RelativeHumidityAfterExchanger { get; set; }

        public double OS_EntalphyAfterExchangers { get; set; }

        public double IE_StandardAirflow { get; set; }

        public double IE_ActualAirflow { get; set; }

        public double IE_TemperatureBeforeHeatExchanger { get; set; }

        public double IE_WaterContentBeforeHeatExchanger { get; set; }

        public double IE_RelativeHumidityBeforeExchanger { get; set; }

        public double IE_EntalphyBeforeExchangers { get; set; }

        public double OE_ActualAirflow { get; set; }

        public double OE_TemperatureAfterHeatExchanger { get; set; }

        public double OE_WaterContentAfterHeatExchanger { get; set; }

        public double OE_RelativeHumidityAfterExchanger { get; set; }

        public double OE_EntalphyAfterExchangers { get; set; }

        public double DS_VelocityFace { get; set; }

        public double DS_PressureDrop { get; set; }

        public double DS_ExchangersEfficiencyDry { get; set; }

        public double DS_ExchangersEfficiencyWet { get; set; }

        public double DS_HeatRecoveryDry { get; set; }

        public double DS_HeatRecoveryWet { get; set; }

        public double DE_VelocityFace { get; set; }

        public double DE_PressureDrop { get; set; }

        public double DE_ExchangersEfficiencyDry { get; set; }

        public double DE_ExchangersEfficiencyWet { get; set; }

        public double DE_HeatRecoveryDry { get; set; }

        public double DE_HeatRecoveryWet { get; set; }

        /// <summary>
        /// Like every other DS and DE value, these stay 0 until set.
        /// </summary>
        public double DS_Condansation { get; set; }

        public double DE_Condansation { get; set; }
    }
}
