/*
 * Holds the inputs and results of one calculation as settable properties, and derives only two
 * read-only totals from the block count. Nothing is validated here, so callers must set
 * BlocksCount, WeightPerBlock and PricePerBlock before reading the totals; any value left unset
 * stays at its default.
 */
using CounterflowCalc.Enums;

namespace CounterflowCalc.Entities
{
    public class PIResultData
    {
        public ProjectInformation ProjectInfo { get; set; }
        public Season Season { get; set; }
        public Dimension SelectedDimension { get; set; }
        public int BarometricPressure { get; set; }
        public string DescriptionCode { get; set; }
        public int BlocksCount { get; set; }
        public double WidthOfSplit { get; set; }
        public double InputWidth { get; set; }
        public double Bypass { get; set; }

        public double WeightPerBlock { get; set; }
        /// <summary>
        /// Recomputed on every read and never stored: with BlocksCount 3 and WeightPerBlock 12.5 it
        /// returns 37.5, and a zero count gives 0.
        /// </summary>
        public double TotalWeight { get { return BlocksCount * WeightPerBlock; } }

        public decimal PricePerBlock { get; set; }
        /// <summary>
        /// Uses decimal arithmetic, so 4 blocks at 250.10 give exactly 1000.40.
        /// </summary>
        public decimal TotalPrice { get { return BlocksCount * PricePerBlock; } }

        public PriceLicense License { get; set; }


        /// <summary>
        /// The four prefixed groups mirror each other: IS_ and IE_ each carry a standard airflow
        /// plus values before the exchanger, and OS_ and OE_ carry the matching values after it.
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

        /// <summary>
        /// DS_ and DE_ hold the same seven results, each with dry and wet variants of efficiency
        /// and heat recovery.
        /// </summary>
        public double DS_VelocityFace { get; set; }
        public double DS_PressureDrop { get; set; }
        public double DS_ExchangersEfficiencyDry { get; set; }
        public double DS_ExchangersEfficiencyWet { get; set; }
        public double DS_HeatRecoveryDry { get; set; }
        public double DS_HeatRecoveryWet { get; set; }
        public double DS_Condansation { get; set; }

        public double DE_VelocityFace { get; set; }
        public double DE_PressureDrop { get; set; }
        public double DE_ExchangersEfficiencyDry { get; set; }
        public double DE_ExchangersEfficiencyWet { get; set; }
        public double DE_HeatRecoveryDry { get; set; }
        public double DE_HeatRecoveryWet { get; set; }
        public double DE_Condansation { get; set; }
    }
}
