/*
 * Calculates the air-side performance of a counterflow plate exchanger for one supply stream and
 * one exhaust stream. It also works out the block split, the block weight, a description code and,
 * when a price file is loaded, the block price. Calculate copies the caller's input into fixed
 * units by reflection, TryCalculate validates that copy and fills a raw result through a long
 * chain of per-stream helpers, and Calculate then turns the raw result into MValue fields in the
 * user's units. The helpers branch on season and stream, decide for both streams at once whether
 * the exchanger runs wet, and keep no intermediate results, so every call recomputes its chain
 * from the input. The barometric pressure in Pa, set by the constructor and
 * ChangeBarometricPressure, is the only mutable state the formulas read. Problems reach the caller
 * through the message-code, message and exception events, and most helpers raise the exception
 * event and answer 0 instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CounterflowCalc.Handlers;
using CounterflowCalc.Entities;
using CounterflowCalc.Enums;
using CounterflowCalc.Helper;
using CounterflowCalc.Abstracts;
using CounterflowCalc.Helper.Delegates;
using CounterflowCalc.Entities.Attributes;


namespace HeatExchangerCalculation
{

    /// <summary>
    /// Performs the whole counterflow calculation in fixed units, with input and output converted
    /// through MConvertor. Problems are reported through events, not exceptions, and most helpers
    /// return 0 when they fail.
    /// </summary>
    internal sealed class PsychrometricCalculator : ICounterflowCanculator, IDisposable
    {
        /// <summary>
        /// Selects which of the two air streams a per-stream calculation refers to. Most methods
        /// branch on it together with the season.
        /// </summary>
        private enum AirStream
        {
            Supply,
            Exhaust
        }

        /// <summary>
        /// Pressure limits in Pa. ChangeBarometricPressure accepts only values from 36930 to 108257
        /// and falls back to 101325.
        /// </summary>
        internal const Int32 StandardPressure = 101325;
        internal const Int32 MaximumPressure = 108257;
        internal const Int32 MinimumPressure = 36930;
        internal const Int32 NoValue = -1;
        internal const Int32 UnitValue = 1;
        /// <summary>
        /// Inclusive range in °C for both inlet temperatures, checked in TryCalculate.
        /// </summary>
        internal const Int32 MinimumTemperature = -50;
        internal const Int32 MaximumTemperature = 50;
        /// <summary>
        /// ZeroValue is the inclusive lower bound for both relative humidities in TryCalculate.
        /// FullScale (100) has two separate uses: it is the smallest width CalculateSplit accepts,
        /// and it is the exhaust inlet temperature at or above which CalculateCondensationFactor
        /// returns a fixed factor of 1.
        /// </summary>
        internal const Int32 ZeroValue = 0;
        internal const Int32 FullScale = 100;
        /// <summary>
        /// Coefficients A to K feed the same saturation-pressure correlation in four places:
        /// CalculateSaturationPressure, CalculateSaturationPressureAt,
        /// CalculateOutletSaturationPressure and CalculateDryOutletSaturationPressure. Each method
        /// reads these constants directly, so a change here changes all four together and keeps
        /// inlet, outlet and search values consistent with each other.
        /// </summary>
        internal const Double VaporPressureCoefficientA = 20.82648355;
        internal const Double VaporPressureCoefficientB = 2948.997118;
        internal const Double VaporPressureCoefficientC = 5.02808;
        internal const Double VaporPressureCoefficientD = 29811.33781;
        internal const Double VaporPressureCoefficientE = 32.923061;
        internal const Double VaporPressureCoefficientF = 25.21934913;
        internal const Double VaporPressureCoefficientG = 1302.8503;
        internal const Double VaporPressureCoefficientH = 0.935424358;
        internal const Double VaporPressureCoefficientI = 2484.919038;
        internal const Double VaporPressureCoefficientJ = 3.56654;
        internal const Double VaporPressureCoefficientK = 311.5359305;
        internal const Double SpecificHeatRatio = 1.08;
        internal const Double SixValue = 6.0;

        private readonly MeasurementConvertor measurementConvertor;
        /// <summary>
        /// Turns each MessageCode into the text, the error flag and the code that SendMessage hands
        /// to the two message events. TryCalculate's price branch forwards the manager's own
        /// OperationMessage without going through this registry.
        /// </summary>
        private readonly MessageRegistry.MessageRegistry2 messageRegistry;
        
        /// <summary>
        /// Always held in Pa and, once set, either inside 36930 to 108257 Pa or exactly 101325.
        /// Every psychrometric helper reads this field directly instead of taking it as an
        /// argument. A pressure change between two Calculate calls therefore alters every density,
        /// humidity ratio and relative humidity in the second result.
        /// </summary>
        private Int32 barometricPressure;
        /// <summary>
        /// Holds the built-in block types in the order the constructor adds them. The TypeNumber
        /// lookup in TryCalculate relies on the first match only.
        /// </summary>
        private readonly List<Dimension> dimensions;
        /// <summary>
        /// Stays null until the PriceManager property is read. TryCalculate checks it for null and
        /// never creates it, so prices appear only after a caller has touched that property and
        /// loaded a file.
        /// </summary>
        private PriceLicensing.PriceManager priceManager;

        /// <summary>
        /// Private backing delegates for the public events below. Subscribers are held only here,
        /// and the Raise helpers invoke them.
        /// </summary>
        private event CalculationComplitedEventHandler calculationCompleted;
        private event ExceptionCatchedEventHandler exceptionCaught;
        private event MessageSendedEventHandler messageSent;
        private event MessageCodeSendedEventHandler messageCodeSent;
        private event BarometricPressureChangedEventHandler barometricPressureChanged;

        /// <summary>
        /// Each public event only forwards add and remove to its private delegate, so the class can
        /// raise it through the helpers while outside code can only subscribe or unsubscribe.
        /// </summary>
        public event CalculationComplitedEventHandler OnCalculationComplited { add { this.calculationCompleted += value; } remove { this.calculationCompleted -= value; } }
        public event ExceptionCatchedEventHandler OnExceptionCatched { add { this.exceptionCaught += value; } remove { this.exceptionCaught -= value; } }
        public event MessageSendedEventHandler OnCalculationListener { add { this.messageSent += value; } remove { this.messageSent -= value; } }
        public event MessageCodeSendedEventHandler OnMessageCodeListener { add { this.messageCodeSent += value; } remove { this.messageCodeSent -= value; } }
        public event BarometricPressureChangedEventHandler OnBarometricPressureChanged { add { this.barometricPressureChanged += value; } remove { this.barometricPressureChanged -= value; } }

        /// <summary>
        /// Each helper passes this calculator as sender. With no subscriber the call does nothing,
        /// so an unhandled message, error code or exception is dropped without any other trace.
        /// </summary>
        private void RaiseMessageCode(MessageCodeEventHandler e) { if (this.messageCodeSent != null) this.messageCodeSent(this, e); }
        private void RaiseCalculationCompleted(PIMResultData e) { if (this.calculationCompleted != null) this.calculationCompleted(this, e); }
        private void RaiseException(Exception e) { if (this.exceptionCaught != null) this.exceptionCaught(this, e); }
        private void RaiseMessage(MessageEventHandler e) { if (this.messageSent != null) this.messageSent(this, e); }
        private void RaiseBarometricPressureChanged(BarometricPressureEventArgs e) { if (this.barometricPressureChanged != null) this.barometricPressureChanged(this, e); }

        /// <summary>
        /// The stored pressure is always in Pa. These four properties convert it, and the fixed
        /// limits, to the user's pressure unit on every read.
        /// </summary>
        public Int32 BarometricPressure { get { return (Int32)MConvertor.Convert(ResourceStrings.ResourceStrings.GetString(5830), MConvertor.Get(MConvertor.MType.PRESSURE), this.barometricPressure); } }
        public Int32 StandartBarometricPressure { get { return (Int32)MConvertor.Convert(ResourceStrings.ResourceStrings.GetString(5838), MConvertor.Get(MConvertor.MType.PRESSURE), StandardPressure); } }
        public Int32 MaximumBarometricPressure { get { return (Int32)MConvertor.Convert(ResourceStrings.ResourceStrings.GetString(5846), MConvertor.Get(MConvertor.MType.PRESSURE), MaximumPressure); } }
        public Int32 MinimumBarometricPressure { get { return (Int32)MConvertor.Convert(ResourceStrings.ResourceStrings.GetString(5854), MConvertor.Get(MConvertor.MType.PRESSURE), MinimumPressure); } }

        /// <summary>
        /// Returns a new array on every read. Callers can't add or remove entries of the internal
        /// list through it.
        /// </summary>
        public Dimension[] Dimensions { get { return this.dimensions.ToArray(); } }
        /// <summary>
        /// The price manager is created on first access. TryCalculate uses prices only after
        /// something has read this property.
        /// </summary>
        public IPriceManager PriceManager { get { return this.priceManager ?? (this.priceManager = new PriceLicensing.PriceManager()); } }

        /// <summary>
        /// Built-in block types in ascending type number. Lookups use the first match on
        /// TypeNumber, so each number must appear only once.
        /// </summary>
        internal PsychrometricCalculator()
        {
            // Each entry fills the same fields. This class reads SectionB for channel velocity,
            // SectionD for face velocity, Gap and SideThreeSpacing for pressure drop,
            // SideOneSpacing for block weight and SideFourSpacing for the efficiency addition.
            // TypePrefix and TypeNumber make up DescriptionCode.
            this.dimensions = new List<Dimension>();

            // VUE18 is the only type numbered below 25. It alone gets the 0.99 size factor in
            // CalculateNominalEfficiency and the 10 mm frame allowance per module in
            // CalculateChannelVelocity.
            Dimension vue18 = new Dimension(700) { SectionA = 397, SectionB = 172, SectionD = 93 };
            vue18.SetGap(0.99);
            vue18.TypePrefix = "VUE";
            vue18.TypeNumber = 18;
            vue18.SetSideOneSpacing(0.016);
            vue18.SetSideTwoSpacing(0.3);
            vue18.SetSideFourSpacing(0);
            vue18.SetSideThreeSpacing(1.0);
            this.dimensions.Add(vue18);

            // Types 25 to 62 get neither frame allowance in CalculateChannelVelocity, so the full
            // input width counts toward their channel area.
            Dimension vue25 = new Dimension(700) { SectionA = 455, SectionB = 230, SectionD = 135 };
            vue25.SetGap(1.05);
            vue25.TypePrefix = "VUE";
            vue25.TypeNumber = 25;
            vue25.SetSideOneSpacing(0.022);
            vue25.SetSideTwoSpacing(0.5);
            vue25.SetSideFourSpacing(0);
            vue25.SetSideThreeSpacing(1.2);
            this.dimensions.Add(vue25);

            // VUE30 is the type behind the worked examples elsewhere in this class: B = 271 for
            // channel velocity, D = 159 for face velocity, gap 1.0908 with SideThreeSpacing 1.05
            // for pressure drop, and SideOneSpacing 0.025 for weight.
            Dimension vue30 = new Dimension(700) { SectionA = 496, SectionB = 271, SectionD = 159 };
            vue30.SetGap(1.0908);
            vue30.TypePrefix = "VUE";
            vue30.TypeNumber = 30;
            vue30.SetSideOneSpacing(0.025);
            vue30.SetSideTwoSpacing(0.7);
            vue30.SetSideFourSpacing(0);
            vue30.SetSideThreeSpacing(1.05);
            this.dimensions.Add(vue30);

            // At a block width of 600, VUE35 weighs 0.03 * 600 = 18 by CalculateWeight.
            Dimension vue35 = new Dimension(700) { SectionA = 537, SectionB = 312, SectionD = 193 };
            vue35.SetGap(1.1020);
            vue35.TypePrefix = "VUE";
            vue35.TypeNumber = 35;
            vue35.SetSideOneSpacing(0.03);
            vue35.SetSideTwoSpacing(0.8);
            vue35.SetSideFourSpacing(0);
            vue35.SetSideThreeSpacing(1.0);
            this.dimensions.Add(vue35);

            // At a channel velocity of 2 m/s, VUE45 gives a dry pressure drop of 1.2276 * 30 *
            // 2.639 * 1.1 ≈ 106.9 Pa, with the SideThreeSpacing of 1.1 as the last factor.
            Dimension vue45 = new Dimension(700) { SectionA = 619, SectionB = 394, SectionD = 247 };
            vue45.SetGap(1.2276);
            vue45.TypePrefix = "VUE";
            vue45.TypeNumber = 45;
            vue45.SetSideOneSpacing(0.039);
            vue45.SetSideTwoSpacing(1.0);
            vue45.SetSideFourSpacing(0);
            vue45.SetSideThreeSpacing(1.1);
            this.dimensions.Add(vue45);

            // At 2 m/s, VUE62 gives 1.43117 * 30 * 2.639 * 1.0 ≈ 113.3 Pa of dry pressure drop.
            Dimension vue62 = new Dimension(700) { SectionA = 758, SectionB = 533, SectionD = 347 };
            vue62.SetGap(1.43117);
            vue62.TypePrefix = "VUE";
            vue62.TypeNumber = 62;
            vue62.SetSideOneSpacing(0.055);
            vue62.SetSideTwoSpacing(1.5);
            vue62.SetSideFourSpacing(0);
            vue62.SetSideThreeSpacing(1.0);
            this.dimensions.Add(vue62);

            // Types 80 and up use the smaller constructor value, a non-zero SideFourSpacing (extra
            // efficiency in TryCalculate), and the 5 mm frame allowance of CalculateChannelVelocity.
            Dimension vue80 = new Dimension(500) { SectionA = 899, SectionB = 674, SectionD = 447 };
            vue80.SetGap(1.68);
            vue80.TypePrefix = "VUE";
            vue80.TypeNumber = 80;
            vue80.SetSideOneSpacing(0.063);
            vue80.SetSideTwoSpacing(1.9);
            // SideFourSpacing 1.5 lifts every reported efficiency of this type by 1.5 % of itself.
            // A dry efficiency of 70 % is reported as 70 + 1.05 = 71.05 %.
            vue80.SetSideFourSpacing(1.5);
            vue80.SetSideThreeSpacing(1.0);
            this.dimensions.Add(vue80);

            // For VUE95 at width 1000, CalculateModuleCount gives 2 modules and the frame
            // allowance is 5 * 2 = 10 mm, so the channel area uses 990 mm of width.
            Dimension vue95 = new Dimension(500) { SectionA = 1040, SectionB = 815, SectionD = 547 };
            vue95.SetGap(1.6625);
            vue95.TypePrefix = "VUE";
            vue95.TypeNumber = 95;
            vue95.SetSideOneSpacing(0.082);
            vue95.SetSideTwoSpacing(1.9);
            vue95.SetSideFourSpacing(1.5);
            vue95.SetSideThreeSpacing(1.0);
            this.dimensions.Add(vue95);

            // VUE110 has the largest SideOneSpacing, so a block of 500 weighs 0.096 * 500 = 48.
            Dimension vue110 = new Dimension(500) { SectionA = 1182, SectionB = 957, SectionD = 647 };
            vue110.SetGap(1.862);
            vue110.TypePrefix = "VUE";
            vue110.TypeNumber = 110;
            vue110.SetSideOneSpacing(0.096);
            vue110.SetSideTwoSpacing(2.5);
            vue110.SetSideFourSpacing(1.5);
            vue110.SetSideThreeSpacing(1.0);
            this.dimensions.Add(vue110);

            // The calculator starts at standard pressure, so no non-standard message is sent until
            // ChangeBarometricPressure sets another value.
            this.barometricPressure = StandardPressure;
            // SendMessage reads this registry, so it has to exist before any validation or split
            // runs. Every such call happens after the constructor has finished.
            this.messageRegistry = new MessageRegistry.MessageRegistry2();
            this.measurementConvertor = new MeasurementConvertor();
        }
        /// <summary>
        /// Returns the pressure expected at a height in the user's pressure unit and does not store
        /// it. Only ChangeBarometricPressure changes the pressure the calculations use.
        /// </summary>
        public Double GetBarometricPressureByHeight(Double height, Double temperature)
        {
            try
            {
                // A temperature of -500 is a sentinel for "not given" and is replaced by 20 °C.
                if (temperature.Equals(-500)) { temperature = 20.0; }

                // The -500 check runs before this conversion. The default of 20 is therefore read
                // in the user's temperature unit and converted to Celsius like any other input.
                height = MConvertor.Convert(MConvertor.Get(MConvertor.MType.LENGHT), MConvertor.MILLIMETER, height) / 1000;
                temperature = MConvertor.Convert(MConvertor.Get(MConvertor.MType.TEMPERATURE), MConvertor.CELSIUM, temperature);

                // Exponential drop of pressure with height, with the temperature in kelvin. At
                // height 0 the exponent is 0, and 760 * 133.32236842105263 = 101325 Pa.
                Double exponent = -0.28449 * height / (8.31 * (temperature + 273));
                // At a height of 1000 m and 20 °C, the exponent is -284.49 / (8.31 * 293) ≈
                // -0.1168. That gives 760 * 0.8897 ≈ 676.2, and ≈ 90150 Pa after the next line.
                Double pressure = 760 * Math.Exp(exponent);
                pressure = pressure * 133.32236842105263;

                // The result goes back into the user's pressure unit, so a caller can pass it
                // straight to ChangeBarometricPressure, which expects that unit.
                return MConvertor.Convert(MConvertor.PASCAL, MConvertor.Get(MConvertor.MType.PRESSURE), pressure);
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                // On failure the raw Pascal standard value is returned, not one converted to
                // display units.
                return StandardPressure;
            }
        }
        /// <summary>
        /// Sets the pressure for all later calculations, with a value given in the user's pressure
        /// unit. The return value reports only whether the conversion and the event handlers ran
        /// without throwing. Range problems are reported as messages, not through the return value.
        /// </summary>
        public Boolean ChangeBarometricPressure(Int32 pressure)
        {
            try
            {
                // Input arrives in the user's pressure unit. Only the Pascal value is stored and
                // range-checked against the limits 36930–108257 Pa.
                Int32 pressureInPascal = (Int32)MConvertor.Convert(MConvertor.Get(MConvertor.MType.PRESSURE), "Pa", pressure);
                Boolean isValid = true;

                // Both limits are inclusive: exactly 36930 Pa or 108257 Pa is stored as given.
                if (pressureInPascal < MinimumPressure)
                {
                    this.SendMessage(MessageCode.PI_CCL_ERROR_CODE_4);
                    isValid = false;
                }

                if (pressureInPascal > MaximumPressure)
                {
                    this.SendMessage(MessageCode.PI_CCL_ERROR_CODE_5);
                    isValid = false;
                }

                // An out-of-range pressure still reports both errors, then falls back to standard
                // pressure. The method returns true, and the change event is raised with the
                // fallback value.
                this.barometricPressure = isValid ? pressureInPascal : StandardPressure;
                // Both this cast and the one on the input truncate toward zero. The value in the
                // event can therefore differ by one display unit from what a round trip through
                // exact arithmetic would give.
                Int32 displayedPressure = (Int32)MConvertor.Convert("Pa", MConvertor.Get(MConvertor.MType.PRESSURE), this.barometricPressure);
                // IsNotStandart is compared in display units, so both sides go through the same
                // conversion.
                this.RaiseBarometricPressureChanged(new BarometricPressureEventArgs(displayedPressure) { IsNotStandart = displayedPressure != this.StandartBarometricPressure });

                // Also returns true after an out-of-range value, because the fallback to standard
                // pressure counts as a completed change.
                return true;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return false;
            }
        }

        /// <summary>
        /// Public entry point. It returns null when TryCalculate fails, after sending
        /// PI_CCL_ERROR_CODE_1 in addition to whatever code or exception event TryCalculate raised.
        /// Unlike most methods here it has no try block. An exception from reflection or unit
        /// conversion, including the explicit one for a missing result property, reaches the caller
        /// instead of the exception event.
        /// </summary>
        public PIMResultData Calculate(PIInputData data)
        {
            // Input values are copied by reflection into a fresh object. Properties marked with
            // MeasureTypeAttribute are converted to their default unit, and unmarked ones are
            // copied as they are, so the calculation runs in one fixed unit set.
            PIInputData convertedInput = new PIInputData();

            System.Reflection.PropertyInfo[] inputProperties = data.GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo pi in convertedInput.GetType().GetProperties())
            {
                // Matches the caller's property by exact, case-sensitive name. FirstOrDefault
                // takes the first property with that name.
                System.Reflection.PropertyInfo prop = inputProperties.FirstOrDefault(el => el.Name.Equals(pi.Name));

                // Only attributes declared on this property itself are read, because the inherit
                // argument is false.
                Object[] attributes = pi.GetCustomAttributes(false);
                if (attributes == null || attributes.Length.Equals(0))
                {
                    // A read-only property without attributes is skipped and keeps the value a new
                    // PIInputData gives it.
                    if (pi.CanWrite)
                        pi.SetValue(convertedInput, prop.GetValue(data, null), null);
                    continue;
                }

                foreach (Object attr in attributes)
                {
                    MeasureTypeAttribute mattr = attr as MeasureTypeAttribute;
                    // The first attribute that is not a MeasureTypeAttribute ends the attribute
                    // loop for this property, and no value is set from it.
                    if (mattr == null)
                        break;

                    // Converts from the user's current unit for this measure type into the
                    // attribute's DefaultMeasure, the unit the formulas assume. If a property
                    // carries several MeasureTypeAttributes, each one converts the same source
                    // value again and the last one wins.
                    Object convertedValue = MConvertor.Convert(MConvertor.Get(mattr.MType), mattr.DefaultMeasure, prop.GetValue(data, null));
                    pi.SetValue(convertedInput, convertedValue, null);
                }
            }

            PIResultData resultData = new PIResultData();
            // The season is set on the raw result before TryCalculate and copied to the measured
            // result separately.
            resultData.Season = data.Season;
            // TryCalculate fills resultData in place. On a validation failure it also sets the
            // reference to null, so the false return must be checked before resultData is read
            // again.
            Boolean isCalculated = this.TryCalculate(convertedInput, ref resultData);
            if (!isCalculated)
            {
                this.SendMessage(MessageCode.PI_CCL_ERROR_CODE_1);
                return null;
            }

            PIMResultData measuredResult = new PIMResultData();
            measuredResult.Season = data.Season;

            System.Reflection.PropertyInfo[] resultProperties = resultData.GetType().GetProperties();
            // This reverse pass wraps each raw value, which is in its attribute's DefaultMeasure,
            // in an MValue expressed in the user's unit. Unmarked properties such as
            // DescriptionCode are copied as they are.
            foreach (System.Reflection.PropertyInfo pi in measuredResult.GetType().GetProperties())
            {
                System.Reflection.PropertyInfo prop = resultProperties.FirstOrDefault(el => el.Name.Equals(pi.Name));
                // Every property of the measured result must exist on the raw result by name. A
                // missing one aborts Calculate with an exception.
                if (prop == null)
                    throw new Exception(String.Format("Свойство - {0} отсутствует в источнике данных", pi.Name));

                Object[] attributes = pi.GetCustomAttributes(false);
                if (attributes == null || attributes.Length.Equals(0))
                {
                    if (pi.CanWrite)
                        pi.SetValue(measuredResult, prop.GetValue(resultData, null), null);
                    continue;
                }

                foreach (Object attr in attributes)
                {
                    MeasureTypeAttribute mattr = attr as MeasureTypeAttribute;
                    // As in the input pass, an attribute that is not a MeasureTypeAttribute stops
                    // the loop. The property then keeps the default of the new PIMResultData.
                    if (mattr == null)
                        break;

                    // Each measured result value carries the user's unit, the converted number and
                    // the measure type, so the caller can display it directly.
                    MValue measuredValue = new MValue();
                    measuredValue.Measure = MConvertor.Get(mattr.MType);
                    measuredValue.Value = MConvertor.Convert(mattr.DefaultMeasure, MConvertor.Get(mattr.MType), prop.GetValue(resultData, null));
                    measuredValue.Type = mattr.MType;
                    pi.SetValue(measuredResult, measuredValue, null);
                }
            }

            // The completion event receives the same object that is returned. A handler that
            // changes it therefore changes the caller's result too.
            this.RaiseCalculationCompleted(measuredResult);
            return measuredResult;
        }

        /// <summary>
        /// Returns the block count and block width for a requested width, or null when the width is
        /// under 100 or an exception occurs. TryCalculate treats null as a failed calculation and
        /// sends no further code of its own.
        /// </summary>
        internal Parameters.CalculationParameters CalculateSplit(Int32 width, Dimension dimension)
        {
            try
            {
                // Widths under 100 are rejected before the split loop, and TryCalculate then
                // fails.
                if (width < FullScale)
                {
                    this.SendMessage(MessageCode.PI_CCL_ERROR_CODE_6);
                    return null;
                }

                Double splitWidth;
                // Block widths need not be whole numbers. With MaxWidth 700, width 1001 fails at
                // one block and passes at two blocks of 500.5, because 500.5 * 2 equals 1001
                // exactly in double arithmetic.
                Double splitCount = 1;
                while (true)
                {
                    // Looks for the smallest block count that splits the width exactly and keeps
                    // each block within MaxWidth. Width 1500 with MaxWidth 700: 1500 and 750 fail,
                    // and 3 blocks of 500 pass. At count = width each block is 1, so the loop ends
                    // whenever MaxWidth is at least 1.
                    splitWidth = width / splitCount;
                    if (splitWidth <= dimension.MaxWidth && splitWidth * splitCount == width)
                        break;
                    splitCount = splitCount + 1;
                }

                // Any split into more than one block is reported to the caller as an informational
                // message.
                if (splitCount > 1)
                    this.SendMessage(MessageCode.PI_CCL_MESSAGE_CODE_1);

                // The cast to Int32 for Precision can't lose anything, since splitCount only ever
                // holds whole numbers from counting up by 1.
                Parameters.CalculationParameters split = new Parameters.CalculationParameters();
                // The split travels in the generic parameter object. Precision holds the block
                // count, Scale the block width and Offset the requested width. TryCalculate reads
                // them back in that meaning.
                split.Precision = (Int32)splitCount;
                split.Scale = splitWidth;
                split.Offset = width;
                return split;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return null;
            }
        }

        /// <summary>
        /// Sends a registry message in two stages. Listeners on the code event can claim it by
        /// setting IsProcessed, and only unclaimed messages reach the text event. With no listener
        /// on either event, the message is lost.
        /// </summary>
        private void SendMessage(MessageCode code)
        {
            // The code event goes first. The text event fires only if no code handler set
            // IsProcessed.
            OperationMessage message = this.messageRegistry.FindMessage(code);
            // IsProcessed starts false. The text event is suppressed only when a code handler sets
            // it to true.
            MessageCodeEventHandler codeArgs = new MessageCodeEventHandler() 
            { 
                IsError = message.IsError,
                Code = message.Code.ToString(),
                IsProcessed = false
            };

            this.RaiseMessageCode(codeArgs);
            if (!codeArgs.IsProcessed)
            {
                this.RaiseMessage(new MessageEventHandler() { IsError = message.IsError, IsMessageCodeProcessed = false, Message = message.Message });
            }
        }

        /// <summary>
        /// Validates the input, splits the width into blocks, then fills the result. The humidity
        /// ratio and enthalpy steps use the flows chosen by useActualAirflow; most later steps work from the
        /// input. Any exception raises the exception event and returns false.
        /// </summary>
        private Boolean TryCalculate(PIInputData data, ref PIResultData result)
        {
            // data is the converted copy built in Calculate, so filling SelectedDimension and
            // raising a relative humidity of 0 here never reaches the caller's input object.
            try
            {
                // Non-standard pressure is reported once per calculation. It also switches the
                // flows to actual airflow through useActualAirflow.
                Boolean isNotStandardPressure = this.barometricPressure != StandardPressure;
                if (isNotStandardPressure)
                    this.SendMessage(MessageCode.PI_CCL_MESSAGE_CODE_7);

                // A SelectedDimension supplied by the caller is used as given, without checking it
                // against the built-in table.
                if (data.SelectedDimension == null)
                {
                    // A dimension missing from the input is looked up by type number in the
                    // built-in table. An unknown number fails the calculation with its own error
                    // code.
                    data.SelectedDimension = this.Dimensions.FirstOrDefault(dimension => dimension.TypeNumber.Equals(data.SelectedDimensionNumber));
                    if (data.SelectedDimension == null)
                    {
                        this.SendMessage(MessageCode.PI_CCL_ERROR_CODE_11);
                        result = null;
                        return false;
                    }
                }

                // The limits are inclusive, so inlets of exactly -50 and 50 pass. The checks
                // compare the values as converted by Calculate.
                if (data.S_Temperature < MinimumTemperature
                    || data.E_Temperature < MinimumTemperature
                    || data.S_Temperature > MaximumTemperature
                    || data.E_Temperature > MaximumTemperature)
                {
                    this.SendMessage(MessageCode.PI_CCL_ERROR_CODE_8);
                    result = null;
                    return false;
                }

                // Exactly 0 and 100 both pass. A value of 0 is raised to 0.0001 further down,
                // after the raw value has been stored in the result.
                if (data.S_RelativeHumidity < ZeroValue
                    || data.E_RelativeHumidity < ZeroValue
                    || data.S_RelativeHumidity > 100
                    || data.E_RelativeHumidity > 100)
                {
                    this.SendMessage(MessageCode.PI_CCL_ERROR_CODE_9);
                    result = null;
                    return false;
                }

                // Airflows below 1 are rejected. The mass flow and capacity rate divisions further
                // down rely on this.
                if (data.S_Airflow < 1 || data.E_Airflow < 1)
                {
                    this.SendMessage(MessageCode.PI_CCL_ERROR_CODE_10);
                    result = null;
                    return false;
                }

                // The width is truncated to Int32 only for the split. Width 1000.7 is split as
                // 1000, while face velocity, channel velocity, NTU and DescriptionCode keep using
                // the unrounded data.Width, which DescriptionCode rounds to 1001.
                Parameters.CalculationParameters split = this.CalculateSplit((Int32)data.Width, data.SelectedDimension);
                if (split == null)
                {
                    result = null;
                    return false;
                }

                // The unmodified inputs are stored in the result here, before relative humidity 0
                // is replaced below. The reported inlet humidity therefore stays 0.
                result.Bypass = data.Bypass;
                result.BarometricPressure = this.barometricPressure;
                result.WidthOfSplit = split.Scale;
                result.InputWidth = split.Offset;
                result.BlocksCount = split.Precision;
                result.IS_StandardAirflow = data.S_Airflow;
                result.IE_StandardAirflow = data.E_Airflow;
                result.IS_TemperatureBeforeHeatExchanger = data.S_Temperature;
                result.IE_TemperatureBeforeHeatExchanger = data.E_Temperature;
                result.IS_RelativeHumidityBeforeExchanger = data.S_RelativeHumidity;
                result.IE_RelativeHumidityBeforeExchanger = data.E_RelativeHumidity;

                // A relative humidity of exactly 0 becomes 0.0001. This keeps the vapour pressure
                // positive for the logarithms in CalculateDewPoint.
                if (data.S_RelativeHumidity == 0)
                    data.S_RelativeHumidity = 0.0001;

                if (data.E_RelativeHumidity == 0)
                    data.E_RelativeHumidity = 0.0001;

                // Actual airflows are computed from the adjusted humidity, so a reported 0 % input
                // uses 0.0001 % here. The inputs already stored in the result still show the
                // original values.
                result.IS_ActualAirflow = this.CalculateActualAirflow(data.S_Airflow, data.S_RelativeHumidity, data.S_Temperature);
                result.IE_ActualAirflow = this.CalculateActualAirflow(data.E_Airflow, data.E_RelativeHumidity, data.E_Temperature);

                // Actual (density-corrected) airflow replaces standard airflow when the supply is
                // below 6 °C or the pressure is not standard.
                Boolean useActualAirflow = data.S_Temperature < 6 ? true : isNotStandardPressure;

                // These two flows feed only the inlet humidity ratio and inlet enthalpy. The
                // humidity ratio does not depend on the airflow argument, so for those two values
                // the choice makes no numeric difference.
                Double supplyAirflow = useActualAirflow ? result.IS_ActualAirflow : data.S_Airflow;
                Double exhaustAirflow = useActualAirflow ? result.IE_ActualAirflow : data.E_Airflow;

                // Humidity ratio is stored in g/kg; the helpers return kg/kg.
                result.IS_WaterContentBeforeHeatExchanger = this.CalculateHumidityRatio(supplyAirflow, data.S_Temperature, data.S_RelativeHumidity) * 1000;
                result.IE_WaterContentBeforeHeatExchanger = this.CalculateHumidityRatio(exhaustAirflow, data.E_Temperature, data.E_RelativeHumidity) * 1000;

                result.IS_EntalphyBeforeExchangers = this.CalculateInletEnthalpy(supplyAirflow, data.S_Temperature, data.S_RelativeHumidity);
                result.IE_EntalphyBeforeExchangers = this.CalculateInletEnthalpy(exhaustAirflow, data.E_Temperature, data.E_RelativeHumidity);

                // The outlet helpers receive data and nothing computed above. Each of them
                // rebuilds capacity rates, efficiencies and the wet or dry decision from the
                // standard airflows on every call.
                result.OS_ActualAirflow = this.CalculateOutletActualAirflow(data, AirStream.Supply);
                result.OE_ActualAirflow = this.CalculateOutletActualAirflow(data, AirStream.Exhaust);
                // Outlet temperature takes the dry, corrected-efficiency or enthalpy-search value
                // according to season, stream and the IsCondensing and IsSaturated flags.
                result.OS_TemperatureAfterHeatExchanger = this.CalculateOutletTemperature(data, AirStream.Supply);
                result.OE_TemperatureAfterHeatExchanger = this.CalculateOutletTemperature(data, AirStream.Exhaust);

                // Same kg/kg to g/kg scaling as the inlet water content. CalculateEnthalpy expects g/kg for
                // this reason.
                result.OS_WaterContentAfterHeatExchanger = this.CalculateOutletHumidityRatio(data, AirStream.Supply) * 1000;
                result.OE_WaterContentAfterHeatExchanger = this.CalculateOutletHumidityRatio(data, AirStream.Exhaust) * 1000;

                result.OS_RelativeHumidityAfterExchanger = this.CalculateOutletRelativeHumidity(data, AirStream.Supply);
                result.OE_RelativeHumidityAfterExchanger = this.CalculateOutletRelativeHumidity(data, AirStream.Exhaust);

                // These use the g/kg values just stored, which CalculateEnthalpy divides by 1000,
                // so the outlet enthalpies come out in kJ/kg like the inlet ones.
                result.OS_EntalphyAfterExchangers = this.CalculateEnthalpy(result.OS_TemperatureAfterHeatExchanger, result.OS_WaterContentAfterHeatExchanger);
                result.OE_EntalphyAfterExchangers = this.CalculateEnthalpy(result.OE_TemperatureAfterHeatExchanger, result.OE_WaterContentAfterHeatExchanger);

                // Face velocity converts the standard airflow to actual airflow inside the helper,
                // whatever useActualAirflow says.
                result.DS_VelocityFace = this.CalculateFaceVelocity(data.S_Airflow, data.S_RelativeHumidity, data.S_Temperature, data.SelectedDimension, data.Width);
                result.DE_VelocityFace = this.CalculateFaceVelocity(data.E_Airflow, data.E_RelativeHumidity, data.E_Temperature, data.SelectedDimension, data.Width);

                // Only the stream that can condense in the season, exhaust in winter and supply in
                // summer, can receive the 1.1 wet factor.
                result.DS_PressureDrop = this.CalculatePressureDrop(data, AirStream.Supply);
                result.DE_PressureDrop = this.CalculatePressureDrop(data, AirStream.Exhaust);

                // Each dry efficiency is that stream's temperature ratio times 100. The two
                // streams' capacity ratios are reciprocals, so their efficiencies differ whenever
                // the capacity rates differ.
                Double supplyDryEfficiency = this.CalculateDryEfficiency(data, AirStream.Supply);
                Double exhaustDryEfficiency = this.CalculateDryEfficiency(data, AirStream.Exhaust);

                // Winter supply and summer exhaust use the corrected efficiency. The opposite
                // stream uses the enthalpy-search outlet temperature. Either one is 0 when neither
                // IsCondensing nor IsSaturated holds.
                Double supplyWetEfficiency = this.CalculateWetEfficiency(data, AirStream.Supply);
                Double exhaustWetEfficiency = this.CalculateWetEfficiency(data, AirStream.Exhaust);

                // When neither stream has a wet efficiency, no condensation or saturation was
                // found. The dry values then stand in so the wet results are never empty.
                if (supplyWetEfficiency == 0 && exhaustWetEfficiency == 0)
                {
                    supplyWetEfficiency = supplyDryEfficiency;
                    exhaustWetEfficiency = exhaustDryEfficiency;
                }

                // An extra percentage from SideFourSpacing is added on top of each efficiency.
                // With 75 % and 1.5 the result is 75 + 1.125 = 76.125. Only types 80 and up have a
                // non-zero value.
                Double supplyDryAddition = supplyDryEfficiency * data.SelectedDimension.GetSideFourSpacing() / 100;
                Double exhaustDryAddition = exhaustDryEfficiency * data.SelectedDimension.GetSideFourSpacing() / 100;

                Double supplyWetAddition = supplyWetEfficiency * data.SelectedDimension.GetSideFourSpacing() / 100;
                Double exhaustWetAddition = exhaustWetEfficiency * data.SelectedDimension.GetSideFourSpacing() / 100;

                result.DS_ExchangersEfficiencyDry = supplyDryEfficiency + supplyDryAddition;
                result.DE_ExchangersEfficiencyDry = exhaustDryEfficiency + exhaustDryAddition;

                result.DS_ExchangersEfficiencyWet = supplyWetEfficiency + supplyWetAddition;
                result.DE_ExchangersEfficiencyWet = exhaustWetEfficiency + exhaustWetAddition;

                // Heat recovery is reported in kW, rounded to 2 decimals.
                result.DS_HeatRecoveryDry = Math.Round(this.CalculateDryHeatRecovery(data, AirStream.Supply) / 1000, 2);
                // Exhaust dry recovery is the supply value with the opposite sign, so the two
                // always have equal magnitude.
                result.DE_HeatRecoveryDry = -result.DS_HeatRecoveryDry;

                // Wet heat recovery is already in kW from CalculateWetHeatRecovery and, unlike the
                // dry value, is not rounded.
                result.DS_HeatRecoveryWet = this.CalculateWetHeatRecovery(data, AirStream.Supply);
                result.DE_HeatRecoveryWet = this.CalculateWetHeatRecovery(data, AirStream.Exhaust);

                // Same fallback as 486: without condensation or saturation, wet heat recovery
                // equals dry heat recovery.
                if (result.DS_HeatRecoveryWet == 0 && result.DE_HeatRecoveryWet == 0)
                {
                    result.DS_HeatRecoveryWet = result.DS_HeatRecoveryDry;
                    result.DE_HeatRecoveryWet = result.DE_HeatRecoveryDry;
                }
                
                // Condensate comes out in kg/h of water, since the humidity-ratio difference in
                // kg/kg is multiplied by a dry-air mass flow in kg/h.
                result.DS_Condansation = this.CalculateCondensation(data, AirStream.Supply);
                result.DE_Condansation = this.CalculateCondensation(data, AirStream.Exhaust);

                result.SelectedDimension = data.SelectedDimension;

                // An exhaust outlet at or below -1 °C raises an alarm message.
                if (result.OE_TemperatureAfterHeatExchanger <= -1)
                    this.SendMessage(MessageCode.PI_CCL_ALARM_CODE_1);
                
                // The bypass angle is appended only when it is non-zero. For example, "VUE30 -
                // 1000 - 45°".
                String bypassText = result.Bypass != 0 ? String.Format(" - {0}°", result.Bypass) : String.Empty;
                result.DescriptionCode = String.Format("{0}{1} - {2}{3}", data.SelectedDimension.TypePrefix, data.SelectedDimension.TypeNumber, Math.Round(data.Width), bypassText);

                // Weight is per block, so it uses the block width from the split, not the total
                // width.
                result.WeightPerBlock = this.CalculateWeight(data.SelectedDimension, split.Scale);

                // Price is looked up only if the price manager has already been created through
                // the PriceManager property and has a file loaded. Otherwise PricePerBlock is left
                // unset.
                Boolean isPriceFileLoaded = this.priceManager != null && this.priceManager.IsFileLoaded;
                if (isPriceFileLoaded)
                {
                    OperationMessage priceMessage;
                    // The licence information is stored even if the price lookup fails. The
                    // message returned by this call is overwritten by GetPrice's out argument, so
                    // it is never forwarded.
                    result.License = this.priceManager.GetLicenseInformation(out priceMessage);

                    // The price is looked up by type name and block width, the same width that
                    // gives WeightPerBlock.
                    Double price = this.priceManager.GetPrice(data.SelectedDimension.TypeName, split.Scale, out priceMessage);
                    // A price of 0 together with a message is forwarded like any other message:
                    // first as a code, then as text if no handler processed the code. In that case
                    // no price is stored.
                    if (price.Equals(0) && priceMessage != null)
                    {
                        MessageCodeEventHandler codeArgs = new MessageCodeEventHandler()
                        {
                            IsError = priceMessage.IsError,
                            Code = priceMessage.Code.ToString(),
                            IsProcessed = false
                        };
                        this.RaiseMessageCode(codeArgs);

                        if (!codeArgs.IsProcessed)
                            this.RaiseMessage(new MessageEventHandler() { IsError = priceMessage.IsError, IsMessageCodeProcessed = false, Message = priceMessage.Message });
                    }
                    else
                        result.PricePerBlock = (Decimal)price;
                }

                return true;
            }
            catch (Exception ex)
            {
                // This catch reports an exception once and fails the calculation. Many helpers
                // catch their own exceptions first and return 0, so a failure deep in the chain
                // usually appears as a 0 value plus an exception event, while TryCalculate still
                // returns true.
                this.RaiseException(ex);
                return false;
            }
        }
        private Double CalculateWeight(Dimension dimension, Double width)
        {
            try
            {
                // Block weight is SideOneSpacing times block width. VUE30 at 500 gives 0.025 * 500
                // = 12.5.
                return dimension.GetSideOneSpacing() * width;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Any season other than WINTER or SUMMER leaves condensate at 0, and the negation then
        /// gives -0.0, which compares equal to 0.
        /// </summary>
        private Double CalculateCondensation(PIInputData data, AirStream stream)
        {
            try
            {
                Double condensate = 0;
                // Only the cold-side stream for the season (exhaust in winter, supply in summer)
                // can produce condensate. The other stream returns 0.
                if (data.Season.Equals(Season.WINTER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply: condensate = 0; break;
                        case AirStream.Exhaust: condensate = this.CalculateCondensateFlow(data, stream); break;
                    }
                }
                else if (data.Season.Equals(Season.SUMMER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply: condensate = this.CalculateCondensateFlow(data, stream); break;
                        case AirStream.Exhaust: condensate = 0; break;
                    }
                }

                // Condensate is reported as a negative value: water removed from the air.
                Double negatedCondensate = condensate * -1;
                return negatedCondensate;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Returns kW only when the exchanger runs wet, otherwise 0. TryCalculate replaces a 0 from
        /// both streams with the dry recovery.
        /// </summary>
        private Double CalculateWetHeatRecovery(PIInputData data, AirStream stream)
        {
            try
            {
                Boolean isCondensing = this.IsCondensing(data, stream);
                Boolean isSaturated = this.IsSaturated(data, stream);

                if (isCondensing || isSaturated)
                {
                    Double heatFlow = this.CalculateWetHeatFlow(data, stream);
                    // The sign follows CalculateWetHeatFlow: positive for the stream being warmed,
                    // negative for the stream being cooled.
                    Double heatFlowKw = heatFlow / 1000;
                    return heatFlowKw;
                }

                return 0;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Returns watts. TryCalculate calls this for the supply only and takes the exhaust value
        /// as its negation.
        /// </summary>
        private Double CalculateDryHeatRecovery(PIInputData data, AirStream stream)
        {
            try
            {
                // Each per-stream helper picks its airflow, temperature and humidity this way. Any
                // value other than Exhaust, including Supply, reads the supply fields.
                Double airflow = stream.Equals(AirStream.Exhaust) ? data.E_Airflow : data.S_Airflow;
                Int32 temperature = stream.Equals(AirStream.Exhaust) ? data.E_Temperature : data.S_Temperature;
                Double relativeHumidity = stream.Equals(AirStream.Exhaust) ? data.E_RelativeHumidity : data.S_RelativeHumidity;

                Double heatCapacityRate = this.CalculateHeatCapacityRate(airflow, relativeHumidity, temperature);
                Double outletTemperature = this.CalculateDryOutletTemperature(data, stream);
                // A capacity rate of 671 W/K warmed from -10 to 14 °C gives 671 * 24 ≈ 16100 W. A
                // summer supply being cooled gives a negative value.
                Double heatFlow = heatCapacityRate * (outletTemperature - temperature);
                return heatFlow;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Efficiency of the stream being cooled when the exchanger is wet, measured with the
        /// enthalpy-search outlet. Winter exhaust at 20 °C with an outlet of 2 °C and a supply at
        /// -10 °C gives (20 - 2) / 30 * 100 = 60 %.
        /// </summary>
        private Double CalculateWetTemperatureEfficiency(PIInputData data, AirStream stream)
        {
            try
            {
                if (data.Season.Equals(Season.WINTER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply: return 0;

                        case AirStream.Exhaust:
                            Boolean isCondensing = this.IsCondensing(data, stream);
                            Boolean isSaturated = this.IsSaturated(data, stream);
                            if (isCondensing || isSaturated)
                            {
                                Double outletTemperature = this.CalculateWetOutletTemperature(data, stream);
                                // If both inlets are equal, the divisor is 0 and double division
                                // yields infinity or NaN instead of throwing.
                                Double efficiency = (data.E_Temperature - outletTemperature) / (data.E_Temperature - data.S_Temperature) * 100;
                                return efficiency;
                            }
                            return 0;
                    }
                }
                else if (data.Season.Equals(Season.SUMMER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            Boolean isCondensing = this.IsCondensing(data, stream);
                            Boolean isSaturated = this.IsSaturated(data, stream);
                            if (isCondensing || isSaturated)
                            {
                                Double outletTemperature = this.CalculateWetOutletTemperature(data, stream);
                                Double efficiency = (data.S_Temperature - outletTemperature) / (data.S_Temperature - data.E_Temperature) * 100;
                                return efficiency;
                            }
                            return 0;

                        case AirStream.Exhaust:
                            return 0;
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Maps season and stream to a wet-efficiency method and returns 0 for any other season.
        /// </summary>
        private Double CalculateWetEfficiency(PIInputData data, AirStream stream)
        {
            try
            {
                if (data.Season.Equals(Season.WINTER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            // In winter the supply uses the capped, corrected efficiency and the
                            // exhaust uses the enthalpy-search temperature efficiency. Summer
                            // swaps the two roles.
                            Double supplyEfficiency = this.CalculateCorrectedEfficiency(data, stream);
                            return supplyEfficiency;

                        case AirStream.Exhaust:
                            Double exhaustEfficiency = this.CalculateWetTemperatureEfficiency(data, stream);
                            return exhaustEfficiency;
                    }
                }
                else if (data.Season.Equals(Season.SUMMER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            Double supplyEfficiency = this.CalculateWetTemperatureEfficiency(data, stream);
                            return supplyEfficiency;

                        case AirStream.Exhaust:
                            Double exhaustEfficiency = this.CalculateCorrectedEfficiency(data, stream);
                            return exhaustEfficiency;
                    }
                }
                else
                {
                    // Only a switch value outside the two enum members can reach the later return.
                    return 0;
                }

                return 0;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Returns kg/h of water removed from one stream, positive when the outlet is drier than
        /// the inlet. CalculateCondensation negates it for the result.
        /// </summary>
        private Double CalculateCondensateFlow(PIInputData data, AirStream stream)
        {
            try
            {
                Double airflow = stream.Equals(AirStream.Exhaust) ? data.E_Airflow : data.S_Airflow;
                Int32 temperature = stream.Equals(AirStream.Exhaust) ? data.E_Temperature : data.S_Temperature;
                Double relativeHumidity = stream.Equals(AirStream.Exhaust) ? data.E_RelativeHumidity : data.S_RelativeHumidity;

                // For the stream being warmed, and for the stream being cooled when neither
                // IsCondensing nor IsSaturated holds, CalculateOutletHumidityRatio returns this
                // same inlet ratio, so the condensate is exactly 0.
                Double inletHumidityRatio = this.CalculateHumidityRatio(airflow, temperature, relativeHumidity);
                Double outletHumidityRatio = this.CalculateOutletHumidityRatio(data, stream);
                Double dryAirMassFlow = this.CalculateDryAirMassFlow(airflow, relativeHumidity, temperature);

                // Condensate = inlet minus outlet humidity ratio, times the dry-air mass flow. It
                // is 0 when the outlet ratio equals the inlet ratio (no condensation).
                Double condensate = (inletHumidityRatio - outletHumidityRatio) * dryAirMassFlow;
                return condensate;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Pressure drop in Pa for one stream at its channel velocity. The stream that can condense
        /// in the season is first checked for condensate.
        /// </summary>
        private Double CalculatePressureDrop(PIInputData data, AirStream stream)
        {
            try
            {
                if (data.Season.Equals(Season.WINTER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            Double supplyVelocity = Math.Round(this.CalculateChannelVelocity(data.S_Airflow, data.S_RelativeHumidity, data.S_Temperature, data.SelectedDimension, data.Width), 3);
                            // Pressure drop = gap * 30 * v^1.4 * SideThreeSpacing, with v rounded
                            // to 3 decimals. VUE30 at 2 m/s: 1.0908 * 30 * 2.639 * 1.05 ≈ 90.7 Pa.
                            Double supplyDrop = 1 * data.SelectedDimension.GetGap() * 30 * Math.Pow(supplyVelocity, 1.4);
                            Double supplyResult = supplyDrop * data.SelectedDimension.GetSideThreeSpacing();
                            return supplyResult;

                        case AirStream.Exhaust:
                            Double exhaustVelocity = Math.Round(this.CalculateChannelVelocity(data.E_Airflow, data.E_RelativeHumidity, data.E_Temperature, data.SelectedDimension, data.Width), 3);
                            // The value here is still positive for water removed, before
                            // CalculateCondensation negates it, so a value above 0 means the
                            // plates are wet.
                            Double exhaustCondensate = this.CalculateCondensateFlow(data, stream);
                            // A stream that condenses gets 10 % extra pressure drop.
                            Double exhaustWetFactor = exhaustCondensate > 0 ? 1.1 : 1;
                            Double exhaustDrop = 1 * data.SelectedDimension.GetGap() * 30 * Math.Pow(exhaustVelocity, 1.4) * exhaustWetFactor;
                            Double exhaustResult = exhaustDrop * data.SelectedDimension.GetSideThreeSpacing();
                            return exhaustResult;
                    }
                }
                else if (data.Season.Equals(Season.SUMMER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            Double supplyVelocity = Math.Round(this.CalculateChannelVelocity(data.S_Airflow, data.S_RelativeHumidity, data.S_Temperature, data.SelectedDimension, data.Width), 3);
                            Double supplyCondensate = this.CalculateCondensateFlow(data, stream);
                            Double supplyWetFactor = supplyCondensate > 0 ? 1.1 : 1;
                            Double supplyDrop = 1 * data.SelectedDimension.GetGap() * 30 * Math.Pow(supplyVelocity, 1.4) * supplyWetFactor;
                            Double supplyResult = supplyDrop * data.SelectedDimension.GetSideThreeSpacing();
                            return supplyResult;

                        case AirStream.Exhaust:
                            Double exhaustVelocity = Math.Round(this.CalculateChannelVelocity(data.E_Airflow, data.E_RelativeHumidity, data.E_Temperature, data.SelectedDimension, data.Width), 3);
                            // In summer the exhaust is the stream being warmed, so its drop never
                            // takes the wet factor.
                            Double exhaustDrop = 1 * data.SelectedDimension.GetGap() * 30 * Math.Pow(exhaustVelocity, 1.4);
                            Double exhaustResult = exhaustDrop * data.SelectedDimension.GetSideThreeSpacing();
                            return exhaustResult;
                    }
                }
                // A season other than WINTER or SUMMER gives a pressure drop of 0.
                return 0;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Velocity over the whole block face in m/s. VUE30 at width 1000 with 2000 m³/h at 20 °C
        /// gives about 2000 / (1.0 * 0.159) / 3600 ≈ 3.49 m/s.
        /// </summary>
        private Double CalculateFaceVelocity(Double airflow, Double relativeHumidity, Double temperature, Dimension dimension, Double width)
        {
            try
            {
                Double actualAirflow = this.CalculateActualAirflow(airflow, relativeHumidity, temperature);
                // Face velocity uses the full block face, width times D, both converted from mm to
                // m. It takes no frame or open-area factor, so it is lower than the channel
                // velocity of CalculateChannelVelocity.
                Double velocity = actualAirflow / (width / 1000 * dimension.SectionD / 1000) / 3600;
                return velocity;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// At 14 °C and 7.26 g/kg: 1.006 * 14 + 0.00726 * (2501 + 25.2) ≈ 14.08 + 18.34 = 32.42
        /// kJ/kg.
        /// </summary>
        private Double CalculateEnthalpy(Double temperature, Double waterContent)
        {
            try
            {
                // Here the water content is in g/kg and is divided by 1000. CalculateInletEnthalpy
                // takes kg/kg directly.
                Double enthalpy = 1.006 * temperature + ((waterContent / 1000) * (2501 + 1.8 * temperature));
                return enthalpy;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Saturation pressure at the reported outlet temperature, which is the wet value when the
        /// exchanger runs wet. CalculateOutletRelativeHumidity uses it.
        /// </summary>
        private Double CalculateOutletSaturationPressure(PIInputData data, AirStream stream)
        {
            try
            {
                // temperature and kelvin each call CalculateOutletTemperature, so the whole outlet
                // chain runs twice here. The branch choice and the formula stay consistent only
                // because both calls get the same input.
                Double temperature = this.CalculateOutletTemperature(data, stream);
                Double kelvin = this.CalculateOutletAbsoluteTemperature(data, stream);

                Double waterPressure;

                // Above 0 °C the saturation pressure over liquid water is used, and at or below 0
                // °C the one over ice. The coefficients A–G belong to the water branch and H–K to
                // the ice branch.
                if (temperature > 0)
                {
                    waterPressure = StandardPressure * Math.Pow(10, VaporPressureCoefficientA - VaporPressureCoefficientB / kelvin - VaporPressureCoefficientC * Math.Log10(kelvin) - VaporPressureCoefficientD * Math.Pow(10, -kelvin / VaporPressureCoefficientE) + VaporPressureCoefficientF * Math.Pow(10, -VaporPressureCoefficientG / kelvin));
                    return waterPressure;
                }

                Double icePressure = StandardPressure * Math.Pow(10, -VaporPressureCoefficientH - VaporPressureCoefficientI / kelvin + VaporPressureCoefficientJ * Math.Log10(kelvin) - (kelvin / VaporPressureCoefficientK));
                return icePressure;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Relative humidity at the outlet from the reported outlet humidity ratio and temperature.
        /// On the wet path the humidity ratio is already capped at saturation.
        /// </summary>
        private Double CalculateOutletRelativeHumidity(PIInputData data, AirStream stream)
        {
            try
            {
                Double humidityRatio = this.CalculateOutletHumidityRatio(data, stream);
                // The vapour partial pressure uses the stored barometric pressure, while the
                // saturation pressure is scaled by the standard 101325 Pa inside its correlation.
                Double saturationPressure = this.CalculateOutletSaturationPressure(data, stream);
                // RH = 100 * W * p / (W + 0.62198) / p_sat, which is the vapour partial pressure
                // over saturation pressure. 0.62198 is the ratio of the molar masses of water and
                // dry air.
                Double relativeHumidity = 100 * (humidityRatio * this.barometricPressure / (humidityRatio + 0.62198) / saturationPressure);
                return relativeHumidity;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Saturation pressure at the enthalpy-search outlet temperature of the stream being
        /// cooled, or 0 when the exchanger is dry or for the other stream.
        /// </summary>
        private Double CalculateWetSaturationPressure(PIInputData data, AirStream stream)
        {
            try
            {
                if (data.Season.Equals(Season.WINTER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            return 0;

                        case AirStream.Exhaust:
                            Boolean isCondensing = this.IsCondensing(data, stream);
                            Boolean isSaturated = this.IsSaturated(data, stream);
                            if (isCondensing || isSaturated)
                            {
                                Double outletTemperature = this.CalculateWetOutletTemperature(data, stream);
                                // The next method turns this pressure into the saturation humidity
                                // ratio that caps the wet outlet humidity ratio.
                                Double saturationPressure = this.CalculateSaturationPressureAt(outletTemperature, this.barometricPressure);
                                return saturationPressure;
                            }
                            return 0;
                    }
                }
                else if (data.Season.Equals(Season.SUMMER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            Boolean isCondensing = this.IsCondensing(data, stream);
                            Boolean isSaturated = this.IsSaturated(data, stream);
                            if (isCondensing || isSaturated)
                            {
                                Double outletTemperature = this.CalculateWetOutletTemperature(data, stream);
                                Double saturationPressure = this.CalculateSaturationPressureAt(outletTemperature, this.barometricPressure);
                                return saturationPressure;
                            }
                            return 0;

                        case AirStream.Exhaust:
                            return 0;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Returns the kg/kg cap for the wet outlet humidity ratio, or 0 on the dry path and for
        /// the stream being warmed.
        /// </summary>
        private Double CalculateWetSaturationHumidityRatio(PIInputData data, AirStream stream)
        {
            try
            {
                if (data.Season.Equals(Season.WINTER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            return 0;

                        case AirStream.Exhaust:
                            Boolean isCondensing = this.IsCondensing(data, stream);
                            Boolean isSaturated = this.IsSaturated(data, stream);
                            if (isCondensing || isSaturated)
                            {
                                Double saturationPressure = this.CalculateWetSaturationPressure(data, stream);
                                // Saturation humidity ratio from saturation pressure. For p_s =
                                // 2339 Pa at 101325 Pa: 0.62198 * 2339 / (101325 - 2339) ≈ 0.0147
                                // kg/kg.
                                Double humidityRatio = 0.62198 * saturationPressure / (this.barometricPressure - saturationPressure);
                                return humidityRatio;
                            }
                            return 0;
                    }
                }
                else if (data.Season.Equals(Season.SUMMER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            Boolean isCondensing = this.IsCondensing(data, stream);
                            Boolean isSaturated = this.IsSaturated(data, stream);
                            if (isCondensing || isSaturated)
                            {
                                Double saturationPressure = this.CalculateWetSaturationPressure(data, stream);
                                Double humidityRatio = 0.62198 * saturationPressure / (this.barometricPressure - saturationPressure);
                                return humidityRatio;
                            }
                            return 0;

                        case AirStream.Exhaust:
                            return 0;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex); 
                return 0;
            }
        }
        /// <summary>
        /// Wet heat flow in W, computed only on the corrected-efficiency side and mirrored onto the
        /// other stream, so both sides balance exactly.
        /// </summary>
        private Double CalculateWetHeatFlow(PIInputData data, AirStream stream)
        {
            try
            {
                Boolean isCondensing = this.IsCondensing(data, stream);
                Boolean isSaturated = this.IsSaturated(data, stream);

                if (isCondensing || isSaturated)
                {
                    if (data.Season.Equals(Season.WINTER))
                    {
                        switch (stream)
                        {
                            case AirStream.Supply:
                                // A winter supply of 2000 m³/h at -10 °C has about 671 W/K. Warmed
                                // to the corrected outlet of 16.93 °C, that gives 671 * 26.93 ≈
                                // 18070 W.
                                Double supplyOutletTemperature = this.CalculateCorrectedOutletTemperature(data, stream);
                                Double supplyCapacityRate = this.CalculateHeatCapacityRate(data.S_Airflow, data.S_RelativeHumidity, data.S_Temperature);
                                Double supplyHeatFlow = (supplyOutletTemperature - data.S_Temperature) * supplyCapacityRate;
                                return supplyHeatFlow;

                            case AirStream.Exhaust:
                                // The warm stream's wet heat flow is the negative of the cold
                                // stream's. Winter exhaust calls supply, and summer supply calls
                                // exhaust, so the two branches must never point at each other.
                                Double exhaustHeatFlow = -this.CalculateWetHeatFlow(data, AirStream.Supply);
                                return exhaustHeatFlow;
                        }
                    }
                    else if (data.Season.Equals(Season.SUMMER))
                    {
                        switch (stream)
                        {
                            case AirStream.Supply:
                                Double supplyHeatFlow = -this.CalculateWetHeatFlow(data, AirStream.Exhaust);
                                return supplyHeatFlow;

                            case AirStream.Exhaust:
                                Double exhaustOutletTemperature = this.CalculateCorrectedOutletTemperature(data, stream);
                                Double exhaustCapacityRate = this.CalculateHeatCapacityRate(data.E_Airflow, data.E_RelativeHumidity, data.E_Temperature);
                                Double exhaustHeatFlow = (exhaustOutletTemperature - data.E_Temperature) * exhaustCapacityRate;
                                return exhaustHeatFlow;
                        }
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Outlet enthalpy in kJ/kg of the stream being cooled, from its inlet enthalpy plus the
        /// mirrored wet heat flow.
        /// </summary>
        private Double CalculateWetOutletEnthalpy(PIInputData data, AirStream stream)
        {
            try
            {
                if (data.Season.Equals(Season.WINTER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply: return 0;

                        case AirStream.Exhaust:
                            Boolean isCondensing = this.IsCondensing(data, stream);
                            Boolean isSaturated = this.IsSaturated(data, stream);
                            if (isCondensing || isSaturated)
                            {
                                // Exhaust at 20 °C and 50 % starts at 38.5 kJ/kg. A heat flow of
                                // -18070 W over 2382.7 kg/h of dry air removes 18070 * 3.6 /
                                // 2382.7 ≈ 27.3, which leaves about 11.2 kJ/kg.
                                Double inletEnthalpy = this.CalculateInletEnthalpy(data.E_Airflow, data.E_Temperature, data.E_RelativeHumidity);
                                Double heatFlow = this.CalculateWetHeatFlow(data, stream);
                                Double dryAirMassFlow = this.CalculateDryAirMassFlow(data.E_Airflow, data.E_RelativeHumidity, data.E_Temperature);
                                // Heat flow (W) times 3.6 gives kJ/h, and dividing by the dry-air
                                // mass flow in kg/h gives a change in enthalpy in kJ/kg.
                                Double outletEnthalpy = inletEnthalpy + (heatFlow * 3.6 / dryAirMassFlow);

                                return outletEnthalpy;
                            }
                            return 0;
                    }
                }
                else if (data.Season.Equals(Season.SUMMER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            Boolean isCondensing = this.IsCondensing(data, stream);
                            Boolean isSaturated = this.IsSaturated(data, stream);
                            if (isCondensing || isSaturated)
                            {
                                Double inletEnthalpy = this.CalculateInletEnthalpy(data.S_Airflow, data.S_Temperature, data.S_RelativeHumidity);
                                Double heatFlow = this.CalculateWetHeatFlow(data, stream);
                                Double dryAirMassFlow = this.CalculateDryAirMassFlow(data.S_Airflow, data.S_RelativeHumidity, data.S_Temperature);
                                Double outletEnthalpy = inletEnthalpy + (heatFlow * 3.6 / dryAirMassFlow);

                                return outletEnthalpy;
                            }
                            return 0;

                        case AirStream.Exhaust:
                            return 0;
                    }
                }
                // The catch of this method rethrows, so an exception here is reported by the
                // calling method's catch, which then returns 0.
                return 0;
            }
            catch (Exception) { throw; }
        }
        /// <summary>
        /// Outlet temperature of the stream being cooled on the wet path, found by
        /// FindOutletTemperature from the target enthalpy. The stream being warmed and the dry path
        /// return 0.
        /// </summary>
        private Double CalculateWetOutletTemperature(PIInputData data, AirStream stream)
        {
            try
            {
                if (data.Season.Equals(Season.WINTER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply: return 0;

                        case AirStream.Exhaust:
                            Boolean isCondensing = this.IsCondensing(data, stream);
                            Boolean isSaturated = this.IsSaturated(data, stream);
                            if (isCondensing || isSaturated)
                            {
                                // The search starts from the inlet humidity ratio. Its own
                                // interpolation toward the cold side's saturation ratio produces
                                // the drier outlet state.
                                Double inletHumidityRatio = this.CalculateHumidityRatio(data.E_Airflow, data.E_Temperature, data.E_RelativeHumidity);
                                Double outletEnthalpy = this.CalculateWetOutletEnthalpy(data, stream);
                                // The cold inlet is passed first: the supply in winter, the
                                // exhaust in summer (1109). The search walks from the warm inlet
                                // toward it.
                                Double outletTemperature = this.FindOutletTemperature(data.S_Temperature, data.E_Temperature, inletHumidityRatio, outletEnthalpy, this.barometricPressure);
                                return outletTemperature;
                            }
                            return 0;
                    }
                }
                else if (data.Season.Equals(Season.SUMMER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            Boolean isCondensing = this.IsCondensing(data, stream);
                            Boolean isSaturated = this.IsSaturated(data, stream);
                            if (isCondensing || isSaturated)
                            {
                                Double inletHumidityRatio = this.CalculateHumidityRatio(data.S_Airflow, data.S_Temperature, data.S_RelativeHumidity);
                                Double outletEnthalpy = this.CalculateWetOutletEnthalpy(data, stream);
                                Double outletTemperature = this.FindOutletTemperature(data.E_Temperature, data.S_Temperature, inletHumidityRatio, outletEnthalpy, this.barometricPressure);
                                return outletTemperature;
                            }
                            return 0;

                        case AirStream.Exhaust: return 0;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Outlet humidity ratio in kg/kg. Only the stream being cooled on the wet path loses
        /// water. Every other case returns its inlet ratio.
        /// </summary>
        private Double CalculateOutletHumidityRatio(PIInputData data, AirStream stream)
        {
            try
            {
                if (data.Season.Equals(Season.WINTER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            // The stream being warmed keeps its inlet humidity ratio. Sensible
                            // heating adds or removes no water.
                            Double supplyHumidityRatio = this.CalculateHumidityRatio(data.S_Airflow, data.S_Temperature, data.S_RelativeHumidity);
                            return supplyHumidityRatio;

                        case AirStream.Exhaust:
                            Boolean isCondensing = this.IsCondensing(data, stream);
                            Boolean isSaturated = this.IsSaturated(data, stream);
                            if (isCondensing || isSaturated)
                            {
                                Double saturationHumidityRatio = this.CalculateWetSaturationHumidityRatio(data, stream);
                                Double outletEnthalpy = this.CalculateWetOutletEnthalpy(data, stream);
                                // Enthalpy and temperature each rerun the search chain. Solving h
                                // = 1.006 t + W (2501 + 1.8 t) for W gives the ratio that is then
                                // capped.
                                Double outletTemperature = this.CalculateWetOutletTemperature(data, stream);
                                // The outlet humidity ratio is taken from enthalpy and
                                // temperature. It is capped at saturation, so the outlet can never
                                // show more than 100 % RH from this path.
                                Double wetHumidityRatio = Math.Min(saturationHumidityRatio, (outletEnthalpy - 1.006 * outletTemperature) / (2501 + 1.8 * outletTemperature));
                                return wetHumidityRatio;
                            }
                            // A dry exhaust in winter keeps its inlet humidity ratio.
                            Double exhaustHumidityRatio = this.CalculateHumidityRatio(data.E_Airflow, data.E_Temperature, data.E_RelativeHumidity);
                            return exhaustHumidityRatio;
                    }
                }
                else if (data.Season.Equals(Season.SUMMER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            Boolean isCondensing = this.IsCondensing(data, stream);
                            Boolean isSaturated = this.IsSaturated(data, stream);
                            if (isCondensing || isSaturated)
                            {
                                Double saturationHumidityRatio = this.CalculateWetSaturationHumidityRatio(data, stream);
                                Double outletEnthalpy = this.CalculateWetOutletEnthalpy(data, stream);
                                Double outletTemperature = this.CalculateWetOutletTemperature(data, stream);
                                Double wetHumidityRatio = Math.Min(saturationHumidityRatio, (outletEnthalpy - 1.006 * outletTemperature) / (2501 + 1.8 * outletTemperature));
                                return wetHumidityRatio;
                            }
                            // A dry summer supply keeps its inlet humidity ratio.
                            Double supplyHumidityRatio = this.CalculateHumidityRatio(data.S_Airflow, data.S_Temperature, data.S_RelativeHumidity);
                            return supplyHumidityRatio;

                        case AirStream.Exhaust:
                            Double exhaustHumidityRatio = this.CalculateHumidityRatio(data.E_Airflow, data.E_Temperature, data.E_RelativeHumidity);
                            return exhaustHumidityRatio;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// CalculateChannelVelocity and CalculateNtu both pass the full input width, not the block
        /// width from CalculateSplit, so a split does not change the module count.
        /// </summary>
        private Double CalculateModuleCount(Double width)
        {
            try
            {
                // Modules are 500 wide and partial ones round up: 1000 gives 2, 1001 gives 3.
                Double moduleCount = Math.Ceiling(width / 500);
                return moduleCount;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// At -10 °C in dry air, the density is about 101325 / (287.055 * 263.15) ≈ 1.341 kg/m³, so
        /// 2000 m³/h standard becomes 2400 / 1.341 ≈ 1789 m³/h actual.
        /// </summary>
        private Double CalculateActualAirflow(Double airflow, Double relativeHumidity, Double temperature)
        {
            try
            {
                Double density = this.CalculateAirDensity(airflow, temperature, relativeHumidity);
                // Standard airflow is defined at 1.2 kg/m³. Actual airflow scales it by 1.2 / the
                // real density, so air lighter than 1.2 kg/m³ gives a larger volume.
                Double actualAirflow = airflow * 1.2 / density;
                return actualAirflow;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Same density correction as CalculateActualAirflow, but at the reported outlet
        /// temperature. The warmed stream's volume grows and the cooled stream's volume shrinks.
        /// </summary>
        private Double CalculateOutletActualAirflow(PIInputData data, AirStream stream)
        {
            try
            {
                Double airflow = stream.Equals(AirStream.Exhaust) ? data.E_Airflow : data.S_Airflow;
                Int32 temperature = stream.Equals(AirStream.Exhaust) ? data.E_Temperature : data.S_Temperature;
                Double relativeHumidity = stream.Equals(AirStream.Exhaust) ? data.E_RelativeHumidity : data.S_RelativeHumidity;

                Double humidityRatio = this.CalculateHumidityRatio(airflow, temperature, relativeHumidity);
                Double outletKelvin = this.CalculateOutletAbsoluteTemperature(data, stream);
                // The outlet density uses the inlet humidity ratio with the outlet temperature.
                // Any change in moisture across the exchanger is not included in this volume.
                Double actualAirflow = (airflow * 1.2) / (this.barometricPressure * (1.0 + humidityRatio) / (1.0 + 1.6078 * humidityRatio) / (287.055 * outletKelvin));

                return actualAirflow;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Kelvin form of the dry outlet temperature, used only by the dry saturation-pressure
        /// check behind IsSaturated.
        /// </summary>
        private Double CalculateDryOutletAbsoluteTemperature(PIInputData data, AirStream stream)
        {
            try
            {
                Double outletTemperature = this.CalculateDryOutletTemperature(data, stream);
                Double kelvin = 273.15 + outletTemperature;
                return kelvin;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Kelvin form of the reported outlet temperature, which may be the wet value.
        /// </summary>
        private Double CalculateOutletAbsoluteTemperature(PIInputData data, AirStream stream)
        {
            try
            {
                Double outletTemperature = this.CalculateOutletTemperature(data, stream);
                Double kelvin = 273.15 + outletTemperature;
                return kelvin;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// The cold-side stream (supply in winter) uses the corrected-efficiency temperature when
        /// wet. The warm side uses the enthalpy search. Both fall back to the dry temperature
        /// otherwise.
        /// </summary>
        private Double CalculateOutletTemperature(PIInputData data, AirStream stream)
        {
            try
            {
                // Both flags are computed before the season check. Even for a season other than
                // WINTER or SUMMER, which ends at 0, the whole condensation chain runs first.
                Boolean isCondensing = this.IsCondensing(data, stream);
                Boolean isSaturated = this.IsSaturated(data, stream);

                if (data.Season.Equals(Season.WINTER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            if (isCondensing || isSaturated)
                            {
                                return this.CalculateCorrectedOutletTemperature(data, stream);
                            }
                            else
                            {
                                return this.CalculateDryOutletTemperature(data, stream);
                            }

                        case AirStream.Exhaust:
                            if (isCondensing || isSaturated)
                            {
                                return this.CalculateWetOutletTemperature(data, stream);
                            }
                            else
                            {
                                return this.CalculateDryOutletTemperature(data, stream);
                            }
                    }
                }
                else if (data.Season.Equals(Season.SUMMER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            if (isCondensing || isSaturated)
                            {
                                return this.CalculateWetOutletTemperature(data, stream);
                            }
                            else
                            {
                                return this.CalculateDryOutletTemperature(data, stream);
                            }

                        case AirStream.Exhaust:
                            if (isCondensing || isSaturated)
                            {
                                return this.CalculateCorrectedOutletTemperature(data, stream);
                            }
                            else
                            {
                                return this.CalculateDryOutletTemperature(data, stream);
                            }
                    }
                }

                // A season other than WINTER or SUMMER gives an outlet temperature of 0 for both
                // streams.
                return 0;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Wet efficiency on the deciding side: the dry efficiency times the capped multiplier. A
        /// dry efficiency of 80 % with a multiplier of 1.122 gives 89.76 %.
        /// </summary>
        private Double CalculateCorrectedEfficiency(PIInputData data, AirStream stream)
        {
            try
            {
                Boolean isCondensing = this.IsCondensing(data, stream);
                Boolean isSaturated = this.IsSaturated(data, stream);

                if (data.Season.Equals(Season.WINTER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            if (isCondensing || isSaturated)
                            {
                                Double multiplier = this.CalculateLimitedEfficiencyMultiplier(data, stream);
                                Double dryEfficiency = this.CalculateDryEfficiency(data, stream);
                                Double efficiency = multiplier * dryEfficiency;
                                return efficiency;
                            }
                            return 0;

                        case AirStream.Exhaust: return 0;
                    }
                }
                else if (data.Season.Equals(Season.SUMMER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply: return 0;
                        
                        case AirStream.Exhaust:
                            if (isCondensing || isSaturated)
                            {
                                Double multiplier = this.CalculateLimitedEfficiencyMultiplier(data, stream);
                                Double dryEfficiency = this.CalculateDryEfficiency(data, stream);
                                Double efficiency = multiplier * dryEfficiency;
                                return efficiency;
                            }
                            return 0;
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Raw condensation factor before clamping. Winter exhaust at 20 °C and 50 % has a dew
        /// point of about 9.26 °C, so against a supply at -10 °C: 1.025 * 50 / 100 / 24 * (19.26 -
        /// 7) ≈ 0.262, which is later clamped to 0.25.
        /// </summary>
        private Double CalculateCondensationFactor(PIInputData data, AirStream stream)
        {
            try
            {
                if (data.Season.Equals(Season.WINTER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            // A factor of 1 is returned when the exhaust inlet is at or above 100
                            // °C, bypassing the correlation.
                            if (data.E_Temperature >= FullScale)
                            {
                                return 1;
                            }

                            Double dewPointDifference = this.CalculateDewPointDifference(data);
                            // Condensation factor from the warm stream's RH and the dew point
                            // margin over the cold inlet, divided by 24. Values outside 0–0.25 are
                            // clamped by CalculateLimitedCondensationFactor.
                            Double factor = ((-0.0025 * data.E_RelativeHumidity + 1.15) * data.E_RelativeHumidity) / 100 * 1 / 24 * (dewPointDifference - 0.0028 * Math.Pow(100 - data.E_RelativeHumidity, 2));
                            return factor;

                        case AirStream.Exhaust:
                            return 0;
                    }
                }
                else if (data.Season.Equals(Season.SUMMER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            return 0;

                        case AirStream.Exhaust:
                            if (data.E_Temperature >= FullScale)
                            {
                                return 1;
                            }

                            Double dewPointDifference = this.CalculateDewPointDifference(data);
                            // Summer uses the supply humidity, the warm inlet in that season. The
                            // dew-point difference already follows the season by itself.
                            Double factor = ((-0.0025 * data.S_RelativeHumidity + 1.15) * data.S_RelativeHumidity) / 100 * 1 / 24 * (dewPointDifference - 0.0028 * Math.Pow(100 - data.S_RelativeHumidity, 2));
                            return factor;
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Only the deciding stream, winter supply and summer exhaust, gets a non-zero value. The
        /// raw 0.262 from the winter example becomes 0.25 here.
        /// </summary>
        private Double CalculateLimitedCondensationFactor(PIInputData data, AirStream stream)
        {
            try
            {
                if (data.Season.Equals(Season.WINTER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            Double factor = this.CalculateCondensationFactor(data, stream);
                            // Negative factors (dew point below the cold inlet) become 0, which
                            // leaves the multiplier at 1 and marks the stream as non-condensing in
                            // IsCondensing.
                            if (factor < 0)
                            {
                                return 0;
                            }
                            else if (factor > 0.25)
                            {
                                return 0.25;
                            }
                            else
                            {
                                return factor;
                            }

                        case AirStream.Exhaust:
                            return 0;
                    }
                }
                else if (data.Season.Equals(Season.SUMMER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            return 0;

                        case AirStream.Exhaust:
                            Double factor = this.CalculateCondensationFactor(data, stream);
                            if (factor < 0)
                            {
                                return 0;
                            }
                            else if (factor > 0.25)
                            {
                                return 0.25;
                            }
                            else
                            {
                                return factor;
                            }
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// The non-deciding stream gets 0, not 1. IsCondensing never asks for that stream's value.
        /// </summary>
        private Double CalculateEfficiencyMultiplier(PIInputData data, AirStream stream)
        {
            try
            {
                if (data.Season.Equals(Season.WINTER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            Double dryEfficiency = this.CalculateDryEfficiency(data, stream);
                            Double condensationFactor = this.CalculateLimitedCondensationFactor(data, stream);
                            // Multiplier = 1 + (1 - η³) * f, with η as a fraction. η = 80 % and f
                            // = 0.25: 1 + 0.488 * 0.25 = 1.122. Higher dry efficiency leaves less
                            // room for a wet gain.
                            Double multiplier = ((1 - Math.Pow(dryEfficiency / 100, 3)) * condensationFactor) + 1;
                            return multiplier;

                        case AirStream.Exhaust:
                            return 0;
                    }
                }
                else if (data.Season.Equals(Season.SUMMER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            return 0;

                        case AirStream.Exhaust:
                            Double dryEfficiency = this.CalculateDryEfficiency(data, stream);
                            Double condensationFactor = this.CalculateLimitedCondensationFactor(data, stream);
                            Double multiplier = (1 - Math.Pow(dryEfficiency / 100, 3)) * condensationFactor + 1;
                            return multiplier;
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Summer supply at 25 °C and 60 % gives a saturation pressure of about 3167 Pa, so the
        /// vapour pressure is about 1900 Pa.
        /// </summary>
        private Double CalculateVaporPartialPressure(PIInputData data)
        {
            try
            {
                // The warm stream's inlet gives the vapour pressure for the dew point: exhaust in
                // winter, supply in summer.
                Double airflow = data.Season.Equals(Season.WINTER) ? data.E_Airflow : data.S_Airflow;
                Double relativeHumidity = data.Season.Equals(Season.WINTER) ? data.E_RelativeHumidity : data.S_RelativeHumidity;
                Int32 temperature = data.Season.Equals(Season.WINTER) ? data.E_Temperature : data.S_Temperature;

                Double saturationPressure = this.CalculateSaturationPressure(airflow, temperature);
                return saturationPressure * relativeHumidity / 100;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Dew point in °C of the warm inlet. A vapour pressure of 1900 Pa gives about 16.7 °C on
        /// the first branch.
        /// </summary>
        private Double CalculateDewPoint(PIInputData data)
        {
            try
            {
                // Within TryCalculate's range, the second formula applies only when the warm inlet
                // lies between -50 and 0 °C.
                Double temperature = data.Season.Equals(Season.WINTER) ? data.E_Temperature : data.S_Temperature;
                Double vaporPressure = this.CalculateVaporPartialPressure(data);

                if (temperature > 0)
                {
                    // Dew point over liquid water from the vapour pressure in Pa, converted to °C.
                    // For 1169 Pa this gives about 9.3 °C.
                    return 37.58 - 4042.9 / (Math.Log(vaporPressure) - 23.5771) - 273.15;
                }
                else
                {
                    // At or below 0 °C a polynomial in ln(p/1000) is used instead. The choice
                    // follows the warm inlet temperature, not the dew point itself.
                    Double dewPoint = 6.09 + 12.608 * Math.Log(vaporPressure / 1000) + 0.4959 * Math.Pow(Math.Log(vaporPressure / 1000), 2);
                    return dewPoint;
                }
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// The summer example at a 16.7 °C dew point against an exhaust at 24 °C gives -7.3. The
        /// raw factor is then negative, is clamped to 0, and the exchanger stays dry.
        /// </summary>
        private Double CalculateDewPointDifference(PIInputData data)
        {
            try
            {
                Double coldTemperature = data.Season.Equals(Season.WINTER) ? data.S_Temperature : data.E_Temperature;
                Double dewPoint = this.CalculateDewPoint(data);
                // A positive difference means the dew point is above the cold inlet, so the warm
                // air can condense on the plates.
                return dewPoint - coldTemperature;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// A temperature ratio of 0.8 gives 80. An exactly balanced exchanger gives 99.99.
        /// </summary>
        private Double CalculateDryEfficiency(PIInputData data, AirStream stream)
        {
            try
            {
                Double efficiency = this.CalculateTemperatureRatio(data, stream) * 100;
                return efficiency;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// The multiplier for the deciding stream, limited so that multiplier times dry efficiency
        /// stays at or below 99 %. The non-deciding stream gets 0.
        /// </summary>
        private Double CalculateLimitedEfficiencyMultiplier(PIInputData data, AirStream stream)
        {
            try
            {
                if (data.Season.Equals(Season.WINTER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            Double multiplier = this.CalculateEfficiencyMultiplier(data, stream);
                            Double dryEfficiency = this.CalculateDryEfficiency(data, stream);
                            // The multiplier is capped at 99 / η, so the corrected efficiency
                            // never exceeds 99 %. At η = 80 the cap is 1.2375.
                            Double maximumMultiplier = 99 / dryEfficiency;

                            if (multiplier >= maximumMultiplier)
                                return maximumMultiplier;

                            return multiplier;

                        case AirStream.Exhaust: return 0;
                    }
                }
                else if (data.Season.Equals(Season.SUMMER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply: return 0;

                        case AirStream.Exhaust:
                            Double multiplier = this.CalculateEfficiencyMultiplier(data, stream);
                            Double dryEfficiency = this.CalculateDryEfficiency(data, stream);
                            Double maximumMultiplier = 99 / dryEfficiency;

                            if (multiplier >= maximumMultiplier)
                                return maximumMultiplier;

                            return multiplier;
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Winter supply outlet from the corrected efficiency: -10 + 89.76 * 30 / 100 ≈ 16.93 °C.
        /// </summary>
        private Double CalculateCorrectedOutletTemperature(PIInputData data, AirStream stream)
        {
            try
            {
                if (data.Season.Equals(Season.WINTER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            Boolean isCondensing = this.IsCondensing(data, stream);
                            Boolean isSaturated = this.IsSaturated(data, stream);
                            if (isCondensing || isSaturated)
                            {
                                Double efficiency = this.CalculateCorrectedEfficiency(data, stream);
                                Double outletTemperature = data.S_Temperature + (efficiency * (data.E_Temperature - data.S_Temperature) / 100);
                                return outletTemperature;
                            }
                            return 0;

                        case AirStream.Exhaust: return 0;
                    }
                }
                else if (data.Season.Equals(Season.SUMMER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply: return 0;

                        case AirStream.Exhaust:
                            Boolean isCondensing = this.IsCondensing(data, stream);
                            Boolean isSaturated = this.IsSaturated(data, stream);
                            if (isCondensing || isSaturated)
                            {
                                Double efficiency = this.CalculateCorrectedEfficiency(data, stream);
                                // In summer the exhaust is the cooler inlet, so its outlet moves
                                // up toward the supply temperature by the corrected efficiency.
                                Double outletTemperature = data.E_Temperature + efficiency * (data.S_Temperature - data.E_Temperature) / 100;
                                return outletTemperature;
                            }
                            return 0;
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Saturated means the deciding stream's dry outlet would exceed 100 % relative humidity.
        /// Then the exchanger is treated as wet even when the condensation factor is 0.
        /// </summary>
        private Boolean IsSaturated(PIInputData data, AirStream stream)
        {
            try
            {
                if (data.Season.Equals(Season.WINTER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            // The warm stream takes its saturation state from the cold-side
                            // stream. Each season has one stream that decides, and the other
                            // delegates to it.
                            Boolean exhaustSaturated = this.IsSaturated(data, AirStream.Exhaust);
                            return exhaustSaturated;

                        case AirStream.Exhaust:
                            Double relativeHumidity = this.CalculateDryOutletRelativeHumidity(data, stream);
                            // The check against 200 always holds for inlets within TryCalculate's
                            // range of -50 to 50.
                            Boolean isSaturated = relativeHumidity > 100 && data.E_Temperature < 200;
                            return isSaturated;
                    }
                }
                else if (data.Season.Equals(Season.SUMMER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            Double relativeHumidity = this.CalculateDryOutletRelativeHumidity(data, stream);
                            Boolean isSaturated = relativeHumidity > 100 && data.S_Temperature < 200;
                            return isSaturated;

                        case AirStream.Exhaust:
                            Boolean supplySaturated = this.IsSaturated(data, AirStream.Supply);
                            return supplySaturated;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return false;
            }
        }
        /// <summary>
        /// Condensation is decided from the multiplier of one stream per season: supply in winter,
        /// exhaust in summer.
        /// </summary>
        private Boolean IsCondensing(PIInputData data, AirStream stream)
        {
            try
            {
                if (data.Season.Equals(Season.WINTER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            Double multiplier = this.CalculateLimitedEfficiencyMultiplier(data, stream);
                            // Condensation is defined as a multiplier above 1. With the clamping
                            // of the condensation factor, that means a factor above 0.
                            Boolean isCondensing = multiplier > 1;
                            return isCondensing;

                        case AirStream.Exhaust:
                            // As in IsSaturated, condensation is decided by one stream per season and
                            // mirrored on the other. Both streams therefore always switch between
                            // the wet and dry paths together.
                            Boolean supplyCondensing = this.IsCondensing(data, AirStream.Supply);
                            return supplyCondensing;
                    }
                }
                else if (data.Season.Equals(Season.SUMMER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            Boolean exhaustCondensing = this.IsCondensing(data, AirStream.Exhaust);
                            return exhaustCondensing;

                        case AirStream.Exhaust:
                            Double multiplier = this.CalculateLimitedEfficiencyMultiplier(data, stream);
                            Boolean isCondensing = multiplier > 1;
                            return isCondensing;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return false;
            }
        }
        /// <summary>
        /// Uses the inlet humidity ratio at the dry outlet temperature. Exhaust at 20 °C and 50 %
        /// cooled dry to 5 °C has about 1169.5 Pa against 872 Pa at saturation, about 134 %, so
        /// IsSaturated is true.
        /// </summary>
        private Double CalculateDryOutletRelativeHumidity(PIInputData data, AirStream stream)
        {
            try
            {
                Double airflow = stream.Equals(AirStream.Exhaust) ? data.E_Airflow : data.S_Airflow;
                Int32 temperature = stream.Equals(AirStream.Exhaust) ? data.E_Temperature : data.S_Temperature;
                Double relativeHumidity = stream.Equals(AirStream.Exhaust) ? data.E_RelativeHumidity : data.S_RelativeHumidity;

                Double humidityRatio = this.CalculateHumidityRatio(airflow, temperature, relativeHumidity);
                Double saturationPressure = this.CalculateDryOutletSaturationPressure(data, stream);
                Double outletRelativeHumidity = 100 * ((humidityRatio * this.barometricPressure) / (humidityRatio + 0.62198) / saturationPressure);

                return outletRelativeHumidity;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Saturation pressure at the dry outlet temperature, used only for the saturation check.
        /// Like the wet version, it runs the dry outlet chain twice.
        /// </summary>
        private Double CalculateDryOutletSaturationPressure(PIInputData data, AirStream stream)
        {
            try
            {
                Double outletTemperature = this.CalculateDryOutletTemperature(data, stream);
                Double kelvin = this.CalculateDryOutletAbsoluteTemperature(data, stream);

                if (outletTemperature > 0)
                {
                    Double powerE = -kelvin / VaporPressureCoefficientE;
                    Double powerG = -VaporPressureCoefficientG / kelvin;
                    Double exponent = VaporPressureCoefficientA - VaporPressureCoefficientB / kelvin - VaporPressureCoefficientC * Math.Log10(kelvin) - VaporPressureCoefficientD * Math.Pow(10, powerE) + VaporPressureCoefficientF * Math.Pow(10, powerG);
                    Double waterPressure = StandardPressure * Math.Pow(10, exponent);
                    return waterPressure;
                }
                else
                {
                    Double exponent = -VaporPressureCoefficientH - VaporPressureCoefficientI / kelvin + VaporPressureCoefficientJ * Math.Log10(kelvin) - (kelvin / VaporPressureCoefficientK);
                    Double icePressure = StandardPressure * Math.Pow(10, exponent);

                    return icePressure;
                }
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Dry outlet temperature of a stream, moved toward the other inlet by its own temperature
        /// ratio.
        /// </summary>
        private Double CalculateDryOutletTemperature(PIInputData data, AirStream stream)
        {
            try
            {
                Int32 inletTemperature = stream.Equals(AirStream.Exhaust) ? data.E_Temperature : data.S_Temperature;
                // The other inlet is the end point of the interpolation, so a ratio of 1 would
                // bring the outlet to that inlet's temperature.
                Int32 otherInletTemperature = stream.Equals(AirStream.Exhaust) ? data.S_Temperature : data.E_Temperature;
                Double temperatureRatio = this.CalculateTemperatureRatio(data, stream);

                // Outlet = inlet + ratio * (other inlet - inlet). Ratio 0.8, supply -10 and
                // exhaust 20: -10 + 0.8 * 30 = 14.
                Double outletTemperature = inletTemperature + temperatureRatio * (otherInletTemperature - inletTemperature);
                return outletTemperature;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        private Double CalculatePrandtlNumber(PIInputData data, AirStream stream)
        {
            try
            {
                Double meanTemperature = this.CalculateMeanTemperature(data, stream);
                // Prandtl number of air as a quadratic in the mean temperature. At 5 °C this is
                // about 0.717.
                Double prandtl = 0.0000007 * Math.Pow(meanTemperature, 2) - 0.0002 * meanTemperature + 0.718;
                return prandtl;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        private Double CalculateKinematicViscosity(PIInputData data, AirStream stream)
        {
            try
            {
                Double meanTemperature = this.CalculateMeanTemperature(data, stream);
                Double scale = Math.Pow(10, -6);
                // Kinematic viscosity in m²/s. At 5 °C: (0.0933 * 5 + 13.748) * 1e-6 ≈ 14.21e-6.
                Double viscosity = (0.0933 * meanTemperature + 13.748) * scale;
                return viscosity;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Reynolds number in the plate channels from the channel velocity at actual airflow, the
        /// fixed hydraulic diameter and the viscosity at the mean temperature.
        /// </summary>
        private Double CalculateReynoldsNumber(PIInputData data, AirStream stream)
        {
            try
            {
                Double airflow = stream.Equals(AirStream.Exhaust) ? data.E_Airflow : data.S_Airflow;
                Int32 temperature = stream.Equals(AirStream.Exhaust) ? data.E_Temperature : data.S_Temperature;
                Double relativeHumidity = stream.Equals(AirStream.Exhaust) ? data.E_RelativeHumidity : data.S_RelativeHumidity;

                Double velocity = this.CalculateChannelVelocity(airflow, relativeHumidity, temperature, data.SelectedDimension, data.Width);
                // The diameter comes back in mm and is divided by 1000 in the formula.
                Double hydraulicDiameter = this.GetHydraulicDiameter();
                Double viscosity = this.CalculateKinematicViscosity(data, stream);
                // The hydraulic diameter is in mm and converted to m here. 4.56 m/s * 0.0036 m /
                // 14.21e-6 ≈ 1155.
                Double reynolds = velocity * hydraulicDiameter / 1000 / viscosity;

                return reynolds;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// For Re 1155 and Pr 0.717: 336 + 28.6 * 1155 * 0.717 * 0.0144 ≈ 677, and its cube root is
        /// about 8.78.
        /// </summary>
        private Double CalculateLaminarNusselt(PIInputData data, AirStream stream)
        {
            try
            {
                Double prandtl = this.CalculatePrandtlNumber(data, stream);
                Double reynolds = this.CalculateReynoldsNumber(data, stream);
                Double hydraulicDiameter = this.GetHydraulicDiameter();
                // Laminar Nusselt number, using the same 250 as the plate area at 2085 together
                // with the hydraulic diameter.
                Double nusselt = Math.Pow(336 + 28.6 * reynolds * prandtl * (hydraulicDiameter / 250), 0.333333);

                return nusselt;
            }
            catch (Exception ex) 
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// For Re 1155 and Pr 0.717: 1155^0.86 ≈ 429.8, so 0.027 * 329.8 * 0.875 ≈ 7.80.
        /// </summary>
        private Double CalculateTurbulentNusselt(PIInputData data, AirStream stream)
        {
            try
            {
                Double reynolds = this.CalculateReynoldsNumber(data, stream);
                Double prandtl = this.CalculatePrandtlNumber(data, stream);
                // The turbulent term turns negative when Re^0.86 < 100 (Re below about 211).
                // Squaring it at 1981 hides the sign.
                Double nusselt = 0.027 * (Math.Pow(reynolds, 0.86) - 100) * Math.Pow(prandtl, 0.4);

                return nusselt;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        private Double CalculateShapeFactor()
        {
            try
            {
                // Fixed shape factor: sqrt(0.23333) ≈ 0.483.
                Double shapeFactor = Math.Pow(0.23333333333333334, 0.5);
                return shapeFactor;
            }
            catch (Exception) { throw; }
        }
        /// <summary>
        /// Wraps CalculateShapeFactor, whose catch rethrows. A failure is therefore reported here
        /// and the factor becomes 0.
        /// </summary>
        private Double GetShapeFactor()
        {
            try
            {
                Double shapeFactor = this.CalculateShapeFactor();
                return shapeFactor;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// With laminar 8.78 and turbulent 7.80, the blend is √(77.1 + 60.8) ≈ 11.74. The length
        /// term 1 + 0.0144^0.6666 ≈ 1.059 and the shape factor 0.483 then give about 6.0.
        /// </summary>
        private Double CalculateNusseltNumber(PIInputData data, AirStream stream)
        {
            try
            {
                Double hydraulicDiameter = this.GetHydraulicDiameter();
                Double shapeFactor = this.GetShapeFactor();
                Double laminarNusselt = this.CalculateLaminarNusselt(data, stream);
                Double turbulentNusselt = this.CalculateTurbulentNusselt(data, stream);
                Double sumOfSquares = Math.Pow(laminarNusselt, 2) + Math.Pow(turbulentNusselt, 2);
                // Laminar and turbulent values are blended as the square root of the sum of their
                // squares, then corrected for length and shape.
                Double nusselt = Math.Pow(sumOfSquares, 0.5) * (1 + Math.Pow(hydraulicDiameter / 250, 0.6666)) * shapeFactor;

                return nusselt;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        private Double CalculateMeanTemperature(PIInputData data, AirStream stream)
        {
            try
            {
                Int32 inletTemperature = stream.Equals(AirStream.Supply) ? data.S_Temperature : data.E_Temperature;
                // Both streams get the same arithmetic mean of the two inlets. Winter, supply -10
                // and exhaust 20: supply gives -10 + 0.5 * 30 = 5, and exhaust gives 20 - 0.5 * 30
                // = 5. The sign flips for the stream that starts warm in that season.
                Double direction = data.Season.Equals(Season.SUMMER) && stream.Equals(AirStream.Supply) || data.Season.Equals(Season.WINTER) && stream.Equals(AirStream.Exhaust) ? -0.5 : 0.5;
                Double meanTemperature = inletTemperature + direction * (data.E_Temperature - data.S_Temperature);

                return meanTemperature;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        private Double CalculateThermalConductivity(PIInputData data, AirStream stream)
        {
            try
            {
                Double meanTemperature = this.CalculateMeanTemperature(data, stream);
                // Thermal conductivity of air in W/(m·K), rounded to 6 places. At 5 °C: 0.024457.
                Double conductivity = (0.0748 * meanTemperature + 24.083) * Math.Pow(10, -3);
                return Math.Round(conductivity, 6);
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        private Double GetHydraulicDiameter()
        {
            try
            {
                // Fixed hydraulic diameter of the plate channels, in mm.
                return 3.6;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// With Nu ≈ 6.0 and k ≈ 0.024457 W/(m·K), h ≈ 6.0 * 0.024457 / 0.0036 ≈ 40.8 W/(m²·K).
        /// </summary>
        private Double CalculateHeatTransferCoefficient(PIInputData data, AirStream stream)
        {
            try
            {
                Double nusselt = this.CalculateNusseltNumber(data, stream);
                Double conductivity = this.CalculateThermalConductivity(data, stream);
                Double hydraulicDiameter = this.GetHydraulicDiameter();
                // h = Nu * k / d_h, with the diameter in m.
                Double coefficient = nusselt * conductivity / (hydraulicDiameter / 1000);

                return coefficient;
            }
            catch (Exception ex) 
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Two equal films of 40.8 W/(m²·K) give about 20.4 W/(m²·K). The fixed wall term is too
        /// small to change that at this precision.
        /// </summary>
        private Double CalculateOverallHeatTransferCoefficient(PIInputData data)
        {
            try
            {
                Double supplyCoefficient = this.CalculateHeatTransferCoefficient(data, AirStream.Supply);
                Double exhaustCoefficient = this.CalculateHeatTransferCoefficient(data, AirStream.Exhaust);
                // The two film resistances and a fixed wall resistance are added in series. The
                // same U is used for both streams.
                Double overallCoefficient = 1 / (1 / supplyCoefficient + 1 / exhaustCoefficient + 9.090909090909091E-07);

                return overallCoefficient;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// NTU for one stream. The deciding stream in each season derives it from the nominal
        /// efficiency, and the other stream from U, the plate area and its own capacity rate.
        /// </summary>
        private Double CalculateNtu(PIInputData data, AirStream stream)
        {
            try
            {
                if (data.Season.Equals(Season.WINTER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            Double supplyEfficiency = this.CalculateNominalEfficiency(data.S_Airflow, data.S_RelativeHumidity, data.S_Temperature, data.SelectedDimension, data.Width);
                            // Turns a nominal efficiency e into NTU = e / (1 - e), the inverse of
                            // ntu / (1 + ntu) in CalculateEffectiveness. For e = 0.8 this gives 4. If e reaches 1,
                            // the division gives infinity.
                            Double supplyNtu = 1 / (1 / supplyEfficiency - 1);
                            return supplyNtu;

                        case AirStream.Exhaust:
                            Double overallCoefficient = this.CalculateOverallHeatTransferCoefficient(data);
                            Double moduleCount = this.CalculateModuleCount(data.Width);
                            Double capacityRate = Math.Round(this.CalculateHeatCapacityRate(data.E_Airflow, data.E_RelativeHumidity, data.E_Temperature), 1);
                            // Plates per module: the module width less 22, halved, and rounded in
                            // the NTU. Width 1000 gives 2 modules, (500 - 22) / 2 = 239 plates each,
                            // and 250² / 1000² = 0.0625 m² per plate.
                            Double plateCount = (data.Width / moduleCount - 22) / 2;
                            // NTU = U * A / C, where A = modules * plates * 0.0625 m². The
                            // capacity rate is rounded to 0.1 W/K at 2083 before the division.
                            Double exhaustNtu = overallCoefficient * 1 * moduleCount * Math.Round(plateCount, 0) * (Math.Pow(250, 2) / Math.Pow(1000, 2)) / capacityRate;
                            return exhaustNtu;
                    }
                }
                else
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            Double overallCoefficient = this.CalculateOverallHeatTransferCoefficient(data);
                            Double moduleCount = this.CalculateModuleCount(data.Width);
                            Double capacityRate = Math.Round(this.CalculateHeatCapacityRate(data.S_Airflow, data.S_RelativeHumidity, data.S_Temperature), 1);
                            Double plateCount = (data.Width / moduleCount - 22) / 2;
                            Double supplyNtu = overallCoefficient * 1 * moduleCount * Math.Round(plateCount, 0) * (Math.Pow(250, 2) / Math.Pow(1000, 2)) / capacityRate;
                            return supplyNtu;

                        case AirStream.Exhaust:
                            Double exhaustEfficiency = this.CalculateNominalEfficiency(data.E_Airflow, data.E_RelativeHumidity, data.E_Temperature, data.SelectedDimension, data.Width);
                            Double exhaustNtu = 1 / (1 / exhaustEfficiency - 1);
                            return exhaustNtu;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Nominal efficiency as a fraction, falling with channel velocity. At 4.56 m/s: 4.56^-0.06
        /// ≈ 0.913, so 0.973 * 0.86 * 0.913 ≈ 0.764, which CalculateNtu turns into an NTU of about
        /// 3.24.
        /// </summary>
        private Double CalculateNominalEfficiency(Double airflow, Double relativeHumidity, Double temperature, Dimension dimension, Double width)
        {
            try
            {
                Double velocity = this.CalculateChannelVelocity(airflow, relativeHumidity, temperature, dimension, width);
                Double sizeFactor = dimension.TypeNumber < 25 ? 0.99 : 1;
                // Nominal efficiency falls slowly with channel velocity. At 2 m/s: 2^-0.06 ≈
                // 0.959, 86 * 0.959 / 100 ≈ 0.825, times 0.973 ≈ 0.803. Types below 25 lose a
                // further 1 %.
                Double efficiency = 0.973 * (86 * Math.Pow(velocity, -0.06) / 100 * sizeFactor);

                return efficiency;
            }
            catch (Exception ex)
            {
                RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Channel velocity in m/s at actual airflow. The frame allowance scales with the module
        /// count of the full width.
        /// </summary>
        private Double CalculateChannelVelocity(Double airflow, Double relativeHumidity, Double temperature, Dimension dimension, Double width)
        {
            try
            {
                Double actualAirflow = this.CalculateActualAirflow(airflow, relativeHumidity, temperature);
                Double moduleCount = this.CalculateModuleCount(width);
                // Frame allowance per module: 5 mm for types 80 and up, 10 mm for types below 25,
                // none in between.
                Double largeFrameWidth = dimension.TypeNumber < 80 ? 0 : 5 * moduleCount;
                // VUE18 at width 1000 has 2 modules, so 20 mm is removed and the channel area uses
                // 980 mm of width.
                Double smallFrameWidth = dimension.TypeNumber < 25 ? 10 * moduleCount : 0;
                // Velocity in the channels, in m/s. The area is 0.45 * B (in m) * width less the
                // frame allowances (in m). VUE30 (B = 271) at width 1000 and 2000 m³/h: 2000 /
                // (0.45 * 0.271 * 1.0) / 3600 ≈ 4.56 m/s.
                Double velocity = actualAirflow / (0.45 * (dimension.SectionB / 1000) * (width - largeFrameWidth - smallFrameWidth) / 1000) / 3600;
                
                return velocity;
            }
            catch (Exception ex)
            {
                RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Effectiveness of one stream. The deciding stream uses the counterflow relation with its
        /// own capacity ratio, and the other stream scales that value.
        /// </summary>
        private Double CalculateEffectiveness(PIInputData data, AirStream stream)
        {
            try
            {
                Double capacityRatio = this.CalculateCapacityRatio(data, stream);
                Double ntu = this.CalculateNtu(data, stream);

                if (data.Season.Equals(Season.WINTER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            if (capacityRatio == 1)
                            {
                                // Balanced exchanger (capacity ratio exactly 1): ε = NTU / (1 +
                                // NTU). NTU = 4 gives 0.8.
                                Double balancedEffectiveness = ntu / (1 + ntu);
                                return balancedEffectiveness;
                            }

                            Double numeratorExponent = Math.Exp(-(1 - capacityRatio) * ntu);
                            Double denominatorExponent = Math.Exp(-(1 - capacityRatio) * ntu);
                            // For a capacity ratio of 0.9 and NTU 4: e^-0.4 ≈ 0.6703, so (1 -
                            // 0.6703) / (1 - 0.9 * 0.6703) ≈ 0.3297 / 0.3967 ≈ 0.831.
                            Double effectiveness = (1 - numeratorExponent) / (1 - capacityRatio * denominatorExponent);

                            return effectiveness;

                        case AirStream.Exhaust:
                            Double supplyEffectiveness = this.CalculateEffectiveness(data, AirStream.Supply);
                            // The warm stream's effectiveness is the cold stream's times the
                            // capacity ratio, which keeps the heat flows on both sides equal.
                            Double exhaustEffectiveness = supplyEffectiveness * this.CalculateCapacityRatio(data, AirStream.Supply);

                            return exhaustEffectiveness;
                    }
                }
                else if (data.Season.Equals(Season.SUMMER))
                {
                    switch (stream)
                    {
                        case AirStream.Supply:
                            Double exhaustEffectiveness = this.CalculateEffectiveness(data, AirStream.Exhaust);
                            Double supplyEffectiveness = exhaustEffectiveness * this.CalculateCapacityRatio(data, AirStream.Exhaust);
                            return supplyEffectiveness;

                        case AirStream.Exhaust:
                            if (capacityRatio == 1)
                            {
                                Double balancedEffectiveness = ntu / (1 + ntu);
                                return balancedEffectiveness;
                            }

                            Double numeratorExponent = Math.Exp(-(1 - capacityRatio) * ntu);
                            Double denominatorExponent = Math.Exp(-(1 - capacityRatio) * ntu);
                            Double effectiveness = (1 - numeratorExponent) / (1 - capacityRatio * denominatorExponent);

                            return effectiveness;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Temperature ratio of a stream from its capacity ratio and effectiveness. Every dry
        /// outlet temperature and dry efficiency depends on it.
        /// </summary>
        private Double CalculateTemperatureRatio(PIInputData data, AirStream stream)
        {
            try
            {
                Double capacityRatio = this.CalculateCapacityRatio(data, stream);
                Double effectiveness = this.CalculateEffectiveness(data, stream);

                // An exactly balanced exchanger uses a fixed ratio of 0.9999, avoiding the
                // division by zero in the general formula below.
                if (capacityRatio == 1)
                {
                    return 0.9999;
                }

                // Converts effectiveness and capacity ratio into the temperature ratio used by
                // CalculateDryEfficiency and CalculateDryOutletTemperature.
                Double ratio = 1 - ((capacityRatio - 1) / (capacityRatio - Math.Pow((1 - capacityRatio * effectiveness) / (1 - effectiveness), 1)));
                return ratio;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Actual airflow is standard airflow * 1.2 / density, so multiplying by the same density
        /// gives standard airflow * 1.2 at any temperature. 2000 m³/h always becomes 2400 kg/h.
        /// </summary>
        private Double CalculateMassFlow(Double airflow, Double relativeHumidity, Double temperature)
        {
            try
            {
                Double actualAirflow = this.CalculateActualAirflow(airflow, relativeHumidity, temperature);
                Double density = this.CalculateAirDensity(airflow, temperature, relativeHumidity);
                Double massFlow = actualAirflow * density;

                return massFlow;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// With 2400 kg/h and W = 0.00726, the dry air is 2400 / 1.00726 ≈ 2382.7 kg/h.
        /// </summary>
        private Double CalculateDryAirMassFlow(Double airflow, Double relativeHumidity, Double temperature)
        {
            try
            {
                Double massFlow = this.CalculateMassFlow(airflow, relativeHumidity, temperature);
                Double humidityRatio = this.CalculateHumidityRatio(airflow, temperature, relativeHumidity);
                // The mass flow is divided by (1 + W) to remove the water vapour and leave dry air
                // only.
                Double dryAirMassFlow = massFlow / (1 + humidityRatio);
                return dryAirMassFlow;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Vapour mass flow is m * W / (1 + W). For the same 2400 kg/h and W = 0.00726 it is about
        /// 17.3 kg/h.
        /// </summary>
        private Double CalculateVaporMassFlow(Double airflow, Double relativeHumidity, Double temperature)
        {
            try
            {
                Double massFlow = this.CalculateMassFlow(airflow, relativeHumidity, temperature);
                Double dryAirMassFlow = this.CalculateDryAirMassFlow(airflow, relativeHumidity, temperature);
                Double vaporMassFlow = massFlow - dryAirMassFlow;

                return vaporMassFlow;
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// For W = 0.00726 the weights are about 0.9928 dry air and 0.0072 vapour, so cp ≈ 0.9987 +
        /// 0.0130 ≈ 1.0117 kJ/(kg·K).
        /// </summary>
        private Double CalculateSpecificHeat(Double airflow, Double relativeHumidity, Double temperature)
        {
            try
            {
                Double massFlow = this.CalculateMassFlow(airflow, relativeHumidity, temperature);
                Double dryAirMassFlow = this.CalculateDryAirMassFlow(airflow, relativeHumidity, temperature);
                Double vaporMassFlow = this.CalculateVaporMassFlow(airflow, relativeHumidity, temperature);
                // Specific heat is the mass-weighted average of 1.006 (dry air) and 1.8 (vapour),
                // in kJ/(kg·K).
                Double specificHeat = ((1.006 * dryAirMassFlow) + (1.8 * vaporMassFlow)) / (massFlow);

                return specificHeat;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// 2000 m³/h at 20 °C and 50 %: 2400 kg/h * 1.0117 / 3.6 ≈ 674.5 W/K. The density
        /// correction cancels in the mass flow, so only humidity changes the result for a given
        /// standard airflow.
        /// </summary>
        private Double CalculateHeatCapacityRate(Double airflow, Double relativeHumidity, Double temperature)
        {
            try
            {
                Double massFlow = this.CalculateMassFlow(airflow, relativeHumidity, temperature);
                Double specificHeat = this.CalculateSpecificHeat(airflow, relativeHumidity, temperature);
                // Mass flow in kg/h times kJ/(kg·K), divided by 3.6, gives the capacity rate in
                // W/K.
                Double capacityRate = (massFlow * specificHeat) / 3.6;

                return capacityRate;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// The ratio is always the requested stream's capacity rate over the other's, so the two
        /// results are reciprocals.
        /// </summary>
        private Double CalculateCapacityRatio(PIInputData data, AirStream stream)
        {
            try
            {
                Double supplyCapacityRate = this.CalculateHeatCapacityRate(data.S_Airflow, data.S_RelativeHumidity, data.S_Temperature);
                Double exhaustCapacityRate = this.CalculateHeatCapacityRate(data.E_Airflow, data.E_RelativeHumidity, data.E_Temperature);
                
                Double capacityRatio;

                // A supply of 2000 m³/h against an exhaust of 1800 m³/h at similar humidity gives
                // about 1.11 for the supply and 0.9 for the exhaust. Both come from standard
                // airflows.
                switch (stream)
                {
                    case AirStream.Supply:
                        capacityRatio = supplyCapacityRate / exhaustCapacityRate;
                        break;
                    case AirStream.Exhaust:
                        capacityRatio = exhaustCapacityRate / supplyCapacityRate;
                        break;

                    default: capacityRatio = 0; break;
                }

                return capacityRatio;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        private Double CalculateInletEnthalpy(Double airflow, Double temperature, Double relativeHumidity)
        {
            try
            {
                Double humidityRatio = CalculateHumidityRatio(airflow, temperature, relativeHumidity);
                // The humidity ratio is in kg/kg here, unlike CalculateEnthalpy. At 20 °C and
                // 0.00726: 20.12 + 0.00726 * 2537 ≈ 38.5 kJ/kg.
                Double enthalpy = 1.006 * temperature + humidityRatio * (2501 + 1.8 * temperature);

                return enthalpy;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        private Double CalculateAirDensity(Double airflow, Double temperature, Double relativeHumidity)
        {
            try
            {
                Double kelvin = ToKelvin(temperature);
                Double humidityRatio = CalculateHumidityRatio(airflow, temperature, relativeHumidity);
                // Moist-air density from the ideal gas law with R = 287.055 J/(kg·K) for dry air.
                // At 20 °C, dry air and 101325 Pa this gives about 1.204 kg/m³.
                Double density = barometricPressure * (1 + humidityRatio) / (1 + 1.6078 * humidityRatio) / (287.055 * kelvin);

                return density;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// The airflow argument is passed to CalculateSaturationPressure, which does not read it,
        /// so the ratio depends only on temperature, relative humidity and the stored pressure.
        /// </summary>
        private Double CalculateHumidityRatio(Double airflow, Double temperature, Double relativeHumidity)
        {
            try
            {
                Double saturationPressure = CalculateSaturationPressure(airflow, temperature);
                Double vaporPressure = saturationPressure * relativeHumidity / 100;
                // Example: 20 °C and 50 % gives p_s ≈ 2339 Pa and p_v ≈ 1169.5 Pa, so W = 0.62198
                // * 1169.5 / (101325 - 1169.5) ≈ 0.00726 kg/kg.
                Double humidityRatio = 0.62198 * (vaporPressure / (barometricPressure - vaporPressure));
                return humidityRatio;
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Saturation pressure in Pa at an inlet temperature. Exactly 0 °C takes the ice branch, as
        /// in the other three copies of the correlation.
        /// </summary>
        private Double CalculateSaturationPressure(Double airflow, Double temperature)
        {
            try
            {
                Double kelvin = ToKelvin(temperature);
                Double logKelvin = Math.Log10(kelvin);

                if (temperature > 0)
                {
                    Double powerE = Math.Pow(10, -kelvin / VaporPressureCoefficientE);
                    Double powerG = Math.Pow(10, -VaporPressureCoefficientG / kelvin);
                    Double exponent = VaporPressureCoefficientA - VaporPressureCoefficientB / kelvin - VaporPressureCoefficientC * logKelvin - VaporPressureCoefficientD * powerE + VaporPressureCoefficientF * powerG;
                    // The correlation gives saturation pressure as a fraction of the standard
                    // atmosphere, which is why the result is multiplied by it.
                    Double waterPressure = StandardPressure * Math.Pow(10, exponent);
                    return waterPressure;
                }
                else
                {
                    Double exponent = -VaporPressureCoefficientH - VaporPressureCoefficientI / kelvin + VaporPressureCoefficientJ * logKelvin - kelvin / VaporPressureCoefficientK;
                    Double icePressure = StandardPressure * Math.Pow(10, exponent);
                    return icePressure;
                }
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        private Double ToKelvin(Double temperature)
        {
            Double kelvin = temperature + 273.15;
            return kelvin;
        }
        public void Dispose()
        {
            // Dispose releases nothing of its own; it only requests a garbage collection.
            GC.Collect();
        }
        /// <summary>
        /// Finds the outlet temperature by walking down from the inlet state until moist-air
        /// enthalpy reaches targetEnthalpy. While unsaturated, each pass moves 1 % of the way
        /// toward the cold inlet temperature and toward the cold side's saturation humidity ratio.
        /// Once the air is saturated, it steps down the saturation line by 0.05 K per pass. The
        /// loop has no pass limit and ends only when enthalpy is at or below the target.
        /// </summary>
        public Double FindOutletTemperature(Double coldInletTemperature, Double inletTemperature, Double inletHumidityRatio, Double targetEnthalpy, Double pressure)
        {
            try
            {
                Double saturationHumidityRatio = this.CalculateHumidityRatioAt(inletTemperature, 100, pressure);
                // The air counts as saturated from the start when its humidity ratio is above the
                // 100 % value at the inlet temperature. In that case the first pass already
                // follows the saturation line.
                Boolean isSaturated = inletTemperature < 100 && inletHumidityRatio > saturationHumidityRatio;
                // step is the fraction of the way from the inlet state toward the cold end. The
                // first unsaturated pass uses 0, so it only re-evaluates the inlet state before
                // moving on.
                Double step = 0;
                // The humidity ratio is interpolated toward saturation at the cold inlet, not
                // toward the cold inlet's actual humidity.
                Double coldSaturationHumidityRatio = this.CalculateHumidityRatioAt(coldInletTemperature, 100, pressure);
                Double temperature = inletTemperature;
                Double humidityRatio = inletHumidityRatio;

                Double enthalpy = this.CalculateEnthalpyOfMoistAir(temperature, humidityRatio, pressure);
                // If the target enthalpy is at or above the inlet enthalpy, the loop never runs
                // and the inlet temperature is returned unchanged.
                while (enthalpy > targetEnthalpy)
                {
                    if (!isSaturated)
                    {
                        // Interpolation is always measured from the inlet values, not from the
                        // previous pass. With step = 0.5, inlet 20 and cold -10, the temperature
                        // is 20 - 0.5 * 30 = 5.
                        temperature = inletTemperature - step * (inletTemperature - coldInletTemperature);
                        humidityRatio = inletHumidityRatio - step * (inletHumidityRatio - coldSaturationHumidityRatio);
                        // At step 1 the state reaches the cold inlet temperature at saturation.
                        // Nothing stops the step there, so the walk can continue past the cold
                        // inlet.
                        step += 0.01;
                        // Saturation is checked again after every unsaturated step. Once it turns
                        // true, the remaining passes use the fixed 0.05 K decrement.
                        isSaturated = temperature < 100 && humidityRatio > CalculateHumidityRatioAt(temperature, 100, pressure);
                    }
                    else
                    {
                        // Each saturated pass lowers the temperature by 0.05 K and sets the
                        // humidity ratio to saturation at that temperature, so both terms of the
                        // enthalpy fall together.
                        temperature -= 0.05;
                        humidityRatio = CalculateHumidityRatioAt(temperature, 100, pressure);
                    }

                    enthalpy = this.CalculateEnthalpyOfMoistAir(temperature, humidityRatio, pressure);
                }

                // The first temperature at or below the target is returned. It can overshoot by up
                // to one step: 1 % of the inlet difference while unsaturated, or 0.05 K on the
                // saturation line.
                return temperature;
            }
            catch (Exception ex)
            {
                RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Relative humidity in % from temperature, humidity ratio and pressure. At 20 °C, 0.00726
        /// kg/kg and 101325 Pa it gives about 50.
        /// </summary>
        public Double CalculateRelativeHumidity(Double temperature, Double humidityRatio, Double pressure)
        {
            try
            {
                return 100 * (humidityRatio * pressure) / (0.62198 + humidityRatio) / this.CalculateSaturationPressureAt(temperature, pressure);
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Saturation pressure over water above 0 °C, and over ice otherwise. At -10 °C the ice
        /// branch gives about 259.7 Pa.
        /// </summary>
        public Double CalculateSaturationPressureAt(Double temperature, Double pressure)
        {
            try
            {
                Double kelvin = temperature + 273.15;

                // Exactly 0 °C uses the ice formula.
                if (temperature > 0)
                {
                    Double exponent = VaporPressureCoefficientA - VaporPressureCoefficientB / kelvin - VaporPressureCoefficientC * Math.Log10(kelvin) - Math.Pow(10, -(kelvin / VaporPressureCoefficientE)) * VaporPressureCoefficientD + Math.Pow(10, -(VaporPressureCoefficientG / kelvin)) * VaporPressureCoefficientF;
                    // The saturation pressure depends on the temperature alone; the correlation
                    // gives it as a fraction of the standard atmosphere.
                    return StandardPressure * Math.Pow(10, exponent);
                }
                else
                {
                    Double exponent = -VaporPressureCoefficientH - VaporPressureCoefficientI / kelvin + VaporPressureCoefficientJ * Math.Log10(kelvin) - kelvin / VaporPressureCoefficientK;
                    return StandardPressure * Math.Pow(10, exponent);
                }
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// At 5 °C, 100 % and 101325 Pa: 0.62198 * 872 / (101325 - 872) ≈ 0.0054 kg/kg.
        /// </summary>
        public Double CalculateHumidityRatioAt(Double temperature, Double relativeHumidity, Double pressure)
        {
            try
            {
                Double vaporPressure = relativeHumidity / 100 * this.CalculateSaturationPressureAt(temperature, pressure);
                // Humidity ratio at a given RH. At 100 % this is the saturation line that
                // FindOutletTemperature walks along.
                return 0.62198 * vaporPressure / (pressure - vaporPressure);
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
        /// <summary>
        /// Moist-air enthalpy in kJ/kg that also counts water beyond saturation, as liquid above 0
        /// °C and as ice below. FindOutletTemperature compares these values with its target.
        /// </summary>
        public Double CalculateEnthalpyOfMoistAir(Double temperature, Double humidityRatio, Double pressure)
        {
            try
            {
                Double saturationHumidityRatio = this.CalculateHumidityRatioAt(temperature, 100, pressure);
                // Unsaturated air (or 100 °C and above) uses the standard moist-air enthalpy with
                // the actual humidity ratio.
                if (temperature >= 100 || humidityRatio < saturationHumidityRatio)
                {
                   return 1.006 * temperature + humidityRatio * (2501 + 1.8 * temperature);
                }
                else if (temperature >= 0)
                {
                    // Saturated air at or above 0 °C uses the saturation humidity ratio for the
                    // vapour and adds 4.19 * t for each kg of liquid water beyond saturation.
                    return 1.006 * temperature + saturationHumidityRatio * (2501 + 1.8 * temperature) + (humidityRatio - saturationHumidityRatio) * 4.19 * temperature;
                }
                else
                {
                    // Below 0 °C each kg of water beyond saturation adds 2.05 t - 334, which is
                    // negative, so frost lowers the enthalpy.
                    return 1.006 * temperature + saturationHumidityRatio * (2501 + 1.8 * temperature) + (humidityRatio - saturationHumidityRatio) * (2.05 * temperature - 334);
                }
            }
            catch (Exception ex)
            {
                this.RaiseException(ex);
                return 0;
            }
        }
    }
}
