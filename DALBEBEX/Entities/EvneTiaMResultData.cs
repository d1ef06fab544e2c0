/*
 * Holds one finished result for a heat exchanger selection as a flat set of settable properties.
 * Most measured values are PhysicalQuantity properties, each tagged with both a display label and
 * a PhysicalQuantityType, so code reading these attributes can show a label and tell what kind of
 * quantity a value is. Counts, prices and codes are plain int, decimal and string values with only
 * a label. The one computed member is TotalPrice, which is derived on each read from
 * NumberOfBlocks and PricePerBlock.
 */
using DALBEBEX.Entities.Attributes;
using DALBEBEX.Helper.Converter;
using DALBEBEX.Helper.Converter.Enums;
using System;

namespace DALBEBEX.Entities
{
    /// <summary>
    /// Performs no validation, and apart from TotalPrice every member is an auto-property that
    /// keeps whatever the caller assigns, so consistency between related values depends on whoever
    /// fills the object.
    /// </summary>
    public class EvneTiaMResultData
    {
        /// <summary>
        /// Reference-typed members such as this one start as null until assigned, so consumers must
        /// expect an unset project section.
        /// </summary>
        [LocalizedDisplayName("Project info")]
        public EvneTiaProjectInfo ProjectInfo { get; set; }

        /// <summary>
        /// Season, BypassType and MaterialType use the full DALBEBEX.Enums prefix, which selects
        /// those enums rather than any same-named type reachable through the using directives.
        /// </summary>
        [LocalizedDisplayName("Season")]
        public DALBEBEX.Enums.Season Season { get; set; }

        [LocalizedDisplayName("Bypass Type")]
        public DALBEBEX.Enums.BypassType BypassType { get; set; }

        [LocalizedDisplayName("Material Type")]
        public DALBEBEX.Enums.MaterialType MaterialType { get; set; }

        [LocalizedDisplayName("Model")]
        public EvneTiaModel Model { get; set; }

        /// <summary>
        /// Shares PhysicalQuantityType.PRESSURE with DS_PressureDrop and DE_PressureDrop, so the
        /// quantity type alone does not separate ambient pressure from a drop across the exchanger.
        /// </summary>
        [LocalizedDisplayName("Barometric pressure")]
        [PhysicalQuantity(PhysicalQuantityType.PRESSURE)]
        public PhysicalQuantity BarometricPressure { get; set; }

        [LocalizedDisplayName("Height above sea level")]
        [PhysicalQuantity(PhysicalQuantityType.ALTITUDE)]
        public PhysicalQuantity HeightAboveSeaLevel { get; set; }

        /// <summary>
        /// Stays null until set; it has no PhysicalQuantity attribute because it is text rather
        /// than a measured value.
        /// </summary>
        [LocalizedDisplayName("Description code")]
        public string DescriptionCode { get; set; }

        /// <summary>
        /// Used as the multiplier for TotalPrice; a zero here makes the total price zero whatever
        /// PricePerBlock holds.
        /// </summary>
        [LocalizedDisplayName("Number of blocks")]
        public int NumberOfBlocks { get; set; }

        /// <summary>
        /// The four width values below are stored independently; nothing in this class computes one
        /// from another.
        /// </summary>
        [LocalizedDisplayName("Block width")]
        [PhysicalQuantity(PhysicalQuantityType.LENGTH)]
        public PhysicalQuantity EachBlockWidth { get; set; }

        [LocalizedDisplayName("Initial width")]
        [PhysicalQuantity(PhysicalQuantityType.LENGTH)]
        public PhysicalQuantity InitialWidth { get; set; }

        [LocalizedDisplayName("Exchanger width")]
        [PhysicalQuantity(PhysicalQuantityType.LENGTH)]
        public PhysicalQuantity Width { get; set; }

        [LocalizedDisplayName("Bypass width")]
        [PhysicalQuantity(PhysicalQuantityType.LENGTH)]
        public PhysicalQuantity Bypass { get; set; }

        [LocalizedDisplayName("Block weight")]
        [PhysicalQuantity(PhysicalQuantityType.WEIGHT)]
        public PhysicalQuantity WeightPerBlock { get; set; }

        /// <summary>
        /// Unlike TotalPrice, this is stored rather than derived, so nothing here keeps it equal to
        /// WeightPerBlock times NumberOfBlocks.
        /// </summary>
        [LocalizedDisplayName("Total weight")]
        [PhysicalQuantity(PhysicalQuantityType.WEIGHT)]
        public PhysicalQuantity TotalWeight { get; set; }

        /// <summary>
        /// Plain decimal with no PhysicalQuantity attribute, so it carries no quantity type like
        /// the measured values.
        /// </summary>
        [LocalizedDisplayName("Block price")]
        public decimal PricePerBlock { get; set; }

        /// <summary>
        /// Read-only and recomputed on every access by promoting the int count to decimal, for
        /// example 4 blocks at 125.50 gives 502.00. A negative count yields a negative total, and a
        /// product beyond the decimal range throws OverflowException.
        /// </summary>
        [LocalizedDisplayName("Total price")]
        public decimal TotalPrice
        { get { return this.NumberOfBlocks * this.PricePerBlock; } }

        [LocalizedDisplayName("License")]
        public EvneTiaLicenseInfo License { get; set; }

        /// <summary>
        /// The IS_, OS_, IE_ and OE_ groups reuse the same display labels, so a label shown on its
        /// own cannot tell which group a value belongs to; only the property name prefix
        /// distinguishes them.
        /// </summary>
        [LocalizedDisplayName("Standart airflow")]
        [PhysicalQuantity(PhysicalQuantityType.AIRFLOW)]
        public PhysicalQuantity IS_StandardAirflow { get; set; }

        [LocalizedDisplayName("Actual airflow")]
        [PhysicalQuantity(PhysicalQuantityType.AIRFLOW)]
        public PhysicalQuantity IS_ActualAirflow { get; set; }

        [LocalizedDisplayName("Temperature before heat exchange")]
        [PhysicalQuantity(PhysicalQuantityType.TEMPERATURE)]
        public PhysicalQuantity IS_TemperatureBeforeHeatExchange { get; set; }

        [LocalizedDisplayName("Water content before heat exchange")]
        [PhysicalQuantity(PhysicalQuantityType.HUMIDITY)]
        public PhysicalQuantity IS_WaterContentBeforeHeatExchange { get; set; }

        /// <summary>
        /// Relative humidity is tagged PERCENT, the same type used by the exchange efficiency
        /// values further down.
        /// </summary>
        [LocalizedDisplayName("Relative humidity before heat exchange")]
        [PhysicalQuantity(PhysicalQuantityType.PERCENT)]
        public PhysicalQuantity IS_RelativeHumidityBeforeHeatExchange { get; set; }

        [LocalizedDisplayName("Enthalpy before heat exchange")]
        [PhysicalQuantity(PhysicalQuantityType.ENTHALPY)]
        public PhysicalQuantity IS_EnthalpyBeforeHeatExchange { get; set; }

        /// <summary>
        /// The OS_ group has no standard airflow member, only the actual airflow, unlike the IS_
        /// group above.
        /// </summary>
        [LocalizedDisplayName("Actual airflow")]
        [PhysicalQuantity(PhysicalQuantityType.AIRFLOW)]
        public PhysicalQuantity OS_ActualAirflow { get; set; }

        [LocalizedDisplayName("Temperature after heat exchange")]
        [PhysicalQuantity(PhysicalQuantityType.TEMPERATURE)]
        public PhysicalQuantity OS_TemperatureAfterHeatExchange { get; set; }

        [LocalizedDisplayName("Water content after heat exchange")]
        [PhysicalQuantity(PhysicalQuantityType.HUMIDITY)]
        public PhysicalQuantity OS_WaterContentAfterHeatExchange { get; set; }

        [LocalizedDisplayName("Relative humidity after heat exchange")]
        [PhysicalQuantity(PhysicalQuantityType.PERCENT)]
        public PhysicalQuantity OS_RelativeHumidityAfterHeatExchange { get; set; }

        [LocalizedDisplayName("Enthalpy after heat exchange")]
        [PhysicalQuantity(PhysicalQuantityType.ENTHALPY)]
        public PhysicalQuantity OS_EnthalpyAfterHeatExchange { get; set; }

        /// <summary>
        /// Mirrors the IS_ block member for member, with the IE_ prefix keeping these values apart.
        /// </summary>
        [LocalizedDisplayName("Standart airflow")]
        [PhysicalQuantity(PhysicalQuantityType.AIRFLOW)]
        public PhysicalQuantity IE_StandardAirflow { get; set; }

        [LocalizedDisplayName("Actual airflow")]
        [PhysicalQuantity(PhysicalQuantityType.AIRFLOW)]
        public PhysicalQuantity IE_ActualAirflow { get; set; }

        [LocalizedDisplayName("Temperature before heat exchange")]
        [PhysicalQuantity(PhysicalQuantityType.TEMPERATURE)]
        public PhysicalQuantity IE_TemperatureBeforeHeatExchange { get; set; }

        [LocalizedDisplayName("Water content before heat exchange")]
        [PhysicalQuantity(PhysicalQuantityType.HUMIDITY)]
        public PhysicalQuantity IE_WaterContentBeforeHeatExchange { get; set; }

        [LocalizedDisplayName("Relative humidity before heat exchange")]
        [PhysicalQuantity(PhysicalQuantityType.PERCENT)]
        public PhysicalQuantity IE_RelativeHumidityBeforeHeatExchange { get; set; }

        [LocalizedDisplayName("Enthalpy before heat exchange")]
        [PhysicalQuantity(PhysicalQuantityType.ENTHALPY)]
        public PhysicalQuantity IE_EnthalpyBeforeHeatExchange { get; set; }

        /// <summary>
        /// Mirrors the OS_ block, with only an actual airflow and the four after-exchange values.
        /// </summary>
        [LocalizedDisplayName("Actual airflow")]
        [PhysicalQuantity(PhysicalQuantityType.AIRFLOW)]
        public PhysicalQuantity OE_ActualAirflow { get; set; }

        [LocalizedDisplayName("Temperature after heat exchange")]
        [PhysicalQuantity(PhysicalQuantityType.TEMPERATURE)]
        public PhysicalQuantity OE_TemperatureAfterHeatExchange { get; set; }

        [LocalizedDisplayName("Water content after heat exchange")]
        [PhysicalQuantity(PhysicalQuantityType.HUMIDITY)]
        public PhysicalQuantity OE_WaterContentAfterHeatExchange { get; set; }

        [LocalizedDisplayName("Relative humidity after heat exchange")]
        [PhysicalQuantity(PhysicalQuantityType.PERCENT)]
        public PhysicalQuantity OE_RelativeHumidityAfterHeatExchange { get; set; }

        [LocalizedDisplayName("Enthalpy after heat exchange")]
        [PhysicalQuantity(PhysicalQuantityType.ENTHALPY)]
        public PhysicalQuantity OE_EnthalpyAfterHeatExchange { get; set; }

        /// <summary>
        /// The DS_ and DE_ groups each hold face velocity, pressure drop, dry and wet efficiency
        /// and dry and wet heat recovery, again under identical labels.
        /// </summary>
        [LocalizedDisplayName("Velocity face")]
        [PhysicalQuantity(PhysicalQuantityType.SPEED)]
        public  PhysicalQuantity DS_VelocityFace { get; set; }

        [LocalizedDisplayName("Pressure drop")]
        [PhysicalQuantity(PhysicalQuantityType.PRESSURE)]
        public  PhysicalQuantity DS_PressureDrop { get; set; }

        [LocalizedDisplayName("Exchange efficiency, Dry")]
        [PhysicalQuantity(PhysicalQuantityType.PERCENT)]
        public  PhysicalQuantity DS_ExchangeEfficiencyDry { get; set; }

        [LocalizedDisplayName("Exchange efficiency, Wet")]
        [PhysicalQuantity(PhysicalQuantityType.PERCENT)]
        public  PhysicalQuantity DS_ExchangeEfficiencyWet { get; set; }

        /// <summary>
        /// Heat recovery is tagged POWER, while the matching efficiencies above are tagged PERCENT.
        /// </summary>
        [LocalizedDisplayName("Heat recovery, Dry")]
        [PhysicalQuantity(PhysicalQuantityType.POWER)]
        public  PhysicalQuantity DS_HeatRecoveryDry { get; set; }

        [LocalizedDisplayName("Heat recovery, Wet")]
        [PhysicalQuantity(PhysicalQuantityType.POWER)]
        public PhysicalQuantity DS_HeatRecoveryWet { get; set; }

        [LocalizedDisplayName("Velocity face")]
        [PhysicalQuantity(PhysicalQuantityType.SPEED)]
        public PhysicalQuantity DE_VelocityFace { get; set; }

        [LocalizedDisplayName("Pressure drop")]
        [PhysicalQuantity(PhysicalQuantityType.PRESSURE)]
        public PhysicalQuantity DE_PressureDrop { get; set; }

        [LocalizedDisplayName("Exchange efficiency, Dry")]
        [PhysicalQuantity(PhysicalQuantityType.PERCENT)]
        public PhysicalQuantity DE_ExchangeEfficiencyDry { get; set; }

        [LocalizedDisplayName("Exchange efficiency, Wet")]
        [PhysicalQuantity(PhysicalQuantityType.PERCENT)]
        public PhysicalQuantity DE_ExchangeEfficiencyWet { get; set; }

        [LocalizedDisplayName("Heat recovery, Dry")]
        [PhysicalQuantity(PhysicalQuantityType.POWER)]
        public PhysicalQuantity DE_HeatRecoveryDry { get; set; }

        [LocalizedDisplayName("Heat recovery, Wet")]
        [PhysicalQuantity(PhysicalQuantityType.POWER)]
        public PhysicalQuantity DE_HeatRecoveryWet { get; set; }

        /// <summary>
        /// The condensation values sit apart from the other DS_ and DE_ members but follow the same
        /// prefix split, and both carry the label "Condensation".
        /// </summary>
        [LocalizedDisplayName("Condensation")]
        [PhysicalQuantity(PhysicalQuantityType.CONDENSATION)]
        public PhysicalQuantity DS_Condansation { get; set; }

        /// <summary>
        /// The DE_ counterpart of DS_Condansation, with the same label and quantity type, so the
        /// two differ only by their prefix.
        /// </summary>
        [LocalizedDisplayName("Condensation")]
        [PhysicalQuantity(PhysicalQuantityType.CONDENSATION)]
        public PhysicalQuantity DE_Condansation { get; set; }
    }
}
