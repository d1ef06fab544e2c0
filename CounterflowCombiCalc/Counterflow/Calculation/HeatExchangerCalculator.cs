/*
 * Computes the steady performance of a counterflow air-to-air plate exchanger with a supply stream
 * and an extract stream, in winter or summer mode. Calculate converts the inputs to SI and
 * TryCalculate validates them and splits the width into blocks through GetBlockLayout.
 * TryCalculate then fills a ResultData from private psychrometric and heat-transfer helpers, which
 * pick a side and a season and often call the mirrored side; the result is then converted back and
 * announced. Every density, humidity and saturation formula reads the shared currentPressure,
 * which ChangeBarometricPressure sets, so the pressure must be set before calculating. Most
 * helpers catch their own exceptions, raise OnExceptionCatched and return 0 or false, so a failing
 * step shows up as zeros in the result rather than as an exception. Notices and errors go out as a
 * code event first and a text event second, and a code listener can mark the code processed to
 * suppress the text.
 */
using System;
using System.Collections.Generic;
using CounterflowCombiCalc.Abstracts;
using CounterflowCombiCalc.Entities;
using CounterflowCombiCalc.Entities.Internal;
using CounterflowCombiCalc.Enums;
using CounterflowCombiCalc.Handlers;
using CounterflowCombiCalc.Helper;
using CounterflowCombiCalc.Helper.Delegates;
using Calibration;
using PriceFileManagement;
using OperationMessages;
using NativeHelpers;

namespace Counterflow.Calculation {

    internal sealed partial class HeatExchangerCalculator : ICounterflowCanculator, IDisposable {

        /// <summary>
        /// Pressures are in pascals. The lower and upper limits are exclusive in
        /// ChangeBarometricPressure, so a value exactly equal to either one is rejected.
        /// </summary>
        internal const int DefaultPressure = 101325;
        /// <summary>
        /// Example: in SI, ChangeBarometricPressure(108257) fails the upper check and resets to
        /// standard pressure, while 108256 is stored as given.
        /// </summary>
        internal const int MaxPressure = 108257;
        internal const int MinPressure = 36930;
        /// <summary>
        /// TryCalculate compares the extract outlet temperature in °C against this -1 to decide
        /// whether to raise its alarm.
        /// </summary>
        internal const int InvalidIndex = -1;
        /// <summary>
        /// Smallest accepted airflow for either stream. It is checked in TryCalculate after
        /// conversion to SI and is formatted into the error text.
        /// </summary>
        internal const int UnitValue = 1;
        /// <summary>
        /// Inlet temperatures are in °C. TryCalculate rejects any supply or extract temperature
        /// outside -40..40.
        /// </summary>
        internal const int MinTemperature = -40;
        internal const int MaxTemperature = 40;
        /// <summary>
        /// Lower bound for both relative humidities in TryCalculate. A humidity of exactly 0 is
        /// accepted.
        /// </summary>
        internal const int ZeroValue = 0;
        /// <summary>
        /// Used by two checks. It is the upper bound for both relative humidities, where exactly
        /// 100 is accepted. It is also the minimum block width in GetBlockLayout, where 100 passes
        /// and 99 fails.
        /// </summary>
        internal const int MaxHumidity = 100;
        /// <summary>
        /// A to G feed the saturation pressure expression used on the above-zero branch, and H to K
        /// feed the other branch. Each result is scaled by the standard atmosphere in pascals.
        /// </summary>
        internal const double VaporPressureCoefA = 20.82648355;
        internal const double VaporPressureCoefB = 2948.997118;
        internal const double VaporPressureCoefC = 5.02808;
        internal const double VaporPressureCoefD = 29811.33781;
        internal const double VaporPressureCoefE = 32.923061;
        internal const double VaporPressureCoefF = 25.21934913;
        internal const double VaporPressureCoefG = 1302.8503;
        internal const double VaporPressureCoefH = 0.935424358;
        internal const double VaporPressureCoefI = 2484.919038;
        internal const double VaporPressureCoefJ = 3.56654;
        internal const double VaporPressureCoefK = 311.5359305;
        /// <summary>
        /// This value is subtracted, in percentage points, from both dry efficiencies in
        /// TryCalculate.
        /// </summary>
        internal const double ExchangerEfficiencyOffset = 1.08;
        internal const double ThresholdTemperature = 6.0;
        /// <summary>
        /// These mirror the internal coefficients one for one. The internal ones are the ones used
        /// in the calculations, so change both sets together.
        /// </summary>
        public const double PublicVaporPressureCoefA = 20.82648355;
        public const double PublicVaporPressureCoefB = 2948.997118;
        public const double PublicVaporPressureCoefC = 5.02808;
        public const double PublicVaporPressureCoefD = 29811.33781;
        public const double PublicVaporPressureCoefE = 32.923061;
        public const double PublicVaporPressureCoefF = 25.21934913;
        public const double PublicVaporPressureCoefG = 1302.8503;
        public const double PublicVaporPressureCoefH = 0.935424358;
        public const double PublicVaporPressureCoefI = 2484.919038;
        public const double PublicVaporPressureCoefJ = 3.56654;
        public const double PublicVaporPressureCoefK = 311.5359305;
        /// <summary>
        /// Converts between measurement systems. The pressure properties, ChangeBarometricPressure
        /// and the input and result conversions around a calculation use it.
        /// </summary>
        private readonly MeasurementConvertor convertor;
        /// <summary>
        /// Read by the pressure properties and by ChangeBarometricPressure. Calculate works from
        /// its own measurement argument instead.
        /// </summary>
        private MeasurementSystem measurementSystem;
        /// <summary>
        /// Every message raised here is looked up by MessageCode. The returned message supplies
        /// IsError, Code and the text, and some callers format the text with the limits that were
        /// broken.
        /// </summary>
        private readonly OperationMessageCatalog messageCatalog;
        /// <summary>
        /// Barometric pressure in pascals, always kept in SI. It starts at 101325,
        /// ChangeBarometricPressure replaces it, and it feeds air density, humidity ratios,
        /// relative humidity and the wet-point solver throughout a calculation.
        /// </summary>
        private int currentPressure;
        /// <summary>
        /// The exchanger catalogue built in the constructor.
        /// </summary>
        private readonly List<Dimension> types;
        /// <summary>
        /// Stays null until the PriceManager getter first runs. TryCalculate tests the field for
        /// null itself instead of calling the getter, so a calculation never creates a manager.
        /// </summary>
        private PriceFileManager priceManager;
        /// <summary>
        /// Backing fields for the five events below. Each add and remove accessor swaps its field
        /// atomically, and each Raise method reads it once into a local.
        /// </summary>
        private DCalculationComplited calculationComplited;
        private DExceptionCatched exceptionCatched;
        private DMessageListener messageListener;
        private DMessageCodeListener messageCodeListener;
        private DBarometricPressureEventHandler barometricPressureChanged;

        /// <summary>
        /// Setting this does not convert currentPressure, which stays in pascals. Only the values
        /// read and written through the pressure members change units.
        /// </summary>
        public MeasurementSystem Measurement {
            get { return measurementSystem; }
            set { measurementSystem = value; }
        }

        /// <summary>
        /// After a rejected ChangeBarometricPressure this reads the standard pressure, because the
        /// rejected value is not kept.
        /// </summary>
        public int BarometricPressure {
            // The current pressure is always held in SI. For other systems it is converted on read
            // and truncated to int.
            get { return Measurement.Equals(MeasurementSystem.SI) ? currentPressure : (int)convertor.Convert(MeasurementSystem.SI, Measurement, MeasurementType.PRESSURE, currentPressure); }
        }

        /// <summary>
        /// ChangeBarometricPressure compares the converted stored pressure with this value to set
        /// IsNotStandart, so both sides of that comparison go through the same conversion and
        /// truncation.
        /// </summary>
        public int StandartBarometricPressure {
            get { return Measurement.Equals(MeasurementSystem.SI) ? DefaultPressure : (int)convertor.Convert(MeasurementSystem.SI, Measurement, MeasurementType.PRESSURE, DefaultPressure); }
        }

        /// <summary>
        /// The range checks in ChangeBarometricPressure compare SI values with the internal
        /// constants, not with these converted and truncated figures.
        /// </summary>
        public int MaximumBarometricPressure {
            get { return Measurement.Equals(MeasurementSystem.SI) ? MaxPressure : (int)convertor.Convert(MeasurementSystem.SI, Measurement, MeasurementType.PRESSURE, MaxPressure); }
        }

        public int MinimumBarometricPressure {
            get { return Measurement.Equals(MeasurementSystem.SI) ? MinPressure : (int)convertor.Convert(MeasurementSystem.SI, Measurement, MeasurementType.PRESSURE, MinPressure); }
        }

        /// <summary>
        /// Returns a copy, so callers cannot add or remove types from the internal list.
        /// </summary>
        public Dimension[] Types {
            get { return types.ToArray(); }
        }

        /// <summary>
        /// Callers load prices through this property. A calculation only sees prices after the
        /// manager has been created here and reports a loaded file.
        /// </summary>
        public IPriceManager PriceManager {
            get {
                // The manager is created lazily on first access. TryCalculate reads the field
                // directly, so prices are only filled in after a caller has touched this property
                // and loaded a file.
                if(object.ReferenceEquals(priceManager, null)) {
                    priceManager = new PriceFileManager();
                }
                return priceManager;
            }
        }

        //Event
        public event DCalculationComplited OnCalculationComplited {
            // This is a lock-free subscribe. If another thread swapped the delegate between the
            // read and the CompareExchange, the loop retries against the new value, so no
            // subscription is lost.
            add {
                // Starts from a snapshot of the current delegate. Each pass builds a new combined
                // delegate from whichever value it last saw.
                DCalculationComplited oldHandler;
                DCalculationComplited currHandler = calculationComplited;
                do {
                    oldHandler = currHandler;
                    DCalculationComplited newHandler = (DCalculationComplited)Delegate.Combine(oldHandler, value);
                    // CompareExchange stores newHandler only if the field still equals oldHandler,
                    // and it returns the value it found either way. A mismatch means another
                    // thread changed the field, so the combine is done again.
                    currHandler = System.Threading.Interlocked.CompareExchange(ref calculationComplited, newHandler, oldHandler);
                } while(currHandler != oldHandler);
            }
            // This is a lock-free unsubscribe, using the same retry-on-race loop as add.
            remove {
                DCalculationComplited oldHandler;
                DCalculationComplited currHandler = calculationComplited;
                do {
                    oldHandler = currHandler;
                    // Delegate.Remove returns null when the last handler is removed. The field is
                    // then null and the Raise methods skip the call.
                    DCalculationComplited newHandler = (DCalculationComplited)Delegate.Remove(oldHandler, value);
                    currHandler = System.Threading.Interlocked.CompareExchange(ref calculationComplited, newHandler, oldHandler);
                } while(currHandler != oldHandler);
            }
        }

        /// <summary>
        /// Uses the same retry loop. RaiseException is called from the catch block of nearly every
        /// helper, so one failing input can fire this event many times during a single Calculate.
        /// </summary>
        public event DExceptionCatched OnExceptionCatched {
            add {
                DExceptionCatched oldHandler;
                DExceptionCatched currHandler = exceptionCatched;
                do {
                    oldHandler = currHandler;
                    DExceptionCatched newHandler = (DExceptionCatched)Delegate.Combine(oldHandler, value);
                    currHandler = System.Threading.Interlocked.CompareExchange(ref exceptionCatched, newHandler, oldHandler);
                } while(currHandler != oldHandler);
            }
            remove {
                DExceptionCatched oldHandler;
                DExceptionCatched currHandler = exceptionCatched;
                do {
                    oldHandler = currHandler;
                    DExceptionCatched newHandler = (DExceptionCatched)Delegate.Remove(oldHandler, value);
                    currHandler = System.Threading.Interlocked.CompareExchange(ref exceptionCatched, newHandler, oldHandler);
                } while(currHandler != oldHandler);
            }
        }

        /// <summary>
        /// Receives the text form of a message. It is raised only when no code listener has set
        /// IsProcessed.
        /// </summary>
        public event DMessageListener OnCalculationListener {
            add {
                DMessageListener oldHandler;
                DMessageListener currHandler = messageListener;
                do {
                    oldHandler = currHandler;
                    DMessageListener newHandler = (DMessageListener)Delegate.Combine(oldHandler, value);
                    currHandler = System.Threading.Interlocked.CompareExchange(ref messageListener, newHandler, oldHandler);
                } while(currHandler != oldHandler);
            }
            remove {
                DMessageListener oldHandler;
                DMessageListener currHandler = messageListener;
                do {
                    oldHandler = currHandler;
                    DMessageListener newHandler = (DMessageListener)Delegate.Remove(oldHandler, value);
                    currHandler = System.Threading.Interlocked.CompareExchange(ref messageListener, newHandler, oldHandler);
                } while(currHandler != oldHandler);
            }
        }

        /// <summary>
        /// Receives the message code first. Setting IsProcessed on the argument stops the matching
        /// text message from being raised.
        /// </summary>
        public event DMessageCodeListener OnMessageCodeListener {
            add {
                DMessageCodeListener oldHandler;
                DMessageCodeListener currHandler = messageCodeListener;
                do {
                    oldHandler = currHandler;
                    DMessageCodeListener newHandler = (DMessageCodeListener)Delegate.Combine(oldHandler, value);
                    currHandler = System.Threading.Interlocked.CompareExchange(ref messageCodeListener, newHandler, oldHandler);
                } while(currHandler != oldHandler);
            }
            remove {
                DMessageCodeListener oldHandler;
                DMessageCodeListener currHandler = messageCodeListener;
                do {
                    oldHandler = currHandler;
                    DMessageCodeListener newHandler = (DMessageCodeListener)Delegate.Remove(oldHandler, value);
                    currHandler = System.Threading.Interlocked.CompareExchange(ref messageCodeListener, newHandler, oldHandler);
                } while(currHandler != oldHandler);
            }
        }

        /// <summary>
        /// Raised at most once per ChangeBarometricPressure call, with the stored pressure
        /// expressed in the current measurement system.
        /// </summary>
        public event DBarometricPressureEventHandler OnBarometricPressureChanged {
            add {
                DBarometricPressureEventHandler oldHandler;
                DBarometricPressureEventHandler currHandler = barometricPressureChanged;
                do {
                    oldHandler = currHandler;
                    DBarometricPressureEventHandler newHandler = (DBarometricPressureEventHandler)Delegate.Combine(oldHandler, value);
                    currHandler = System.Threading.Interlocked.CompareExchange(ref barometricPressureChanged, newHandler, oldHandler);
                } while(currHandler != oldHandler);
            }
            remove {
                DBarometricPressureEventHandler oldHandler;
                DBarometricPressureEventHandler currHandler = barometricPressureChanged;
                do {
                    oldHandler = currHandler;
                    DBarometricPressureEventHandler newHandler = (DBarometricPressureEventHandler)Delegate.Remove(oldHandler, value);
                    currHandler = System.Threading.Interlocked.CompareExchange(ref barometricPressureChanged, newHandler, oldHandler);
                } while(currHandler != oldHandler);
            }
        }

        /// <summary>
        /// Handlers run synchronously on the calling thread. Callers read e.IsProcessed after this
        /// returns to decide whether the text message follows.
        /// </summary>
        private void RaiseMessageCode(MessageCodeEventHandler e) {
            // The handler is copied to a local first, so a concurrent unsubscribe cannot null it
            // between the check and the call.
            DMessageCodeListener handler = messageCodeListener;
            if(handler != null) {
                handler(this, e);
            }
        }

        /// <summary>
        /// Called only by Calculate, after a successful TryCalculate and any back conversion, so
        /// listeners see the result in the requested measurement system.
        /// </summary>
        private void RaiseCalculationComplited(ResultData e) {
            DCalculationComplited handler = calculationComplited;
            if(handler != null) {
                handler(this, e);
            }
        }

        /// <summary>
        /// Called from catch blocks. The exception goes to listeners and is not rethrown, so with
        /// no listener nothing more happens.
        /// </summary>
        private void RaiseException(Exception e) {
            DExceptionCatched handler = exceptionCatched;
            if(handler != null) {
                handler(this, e);
            }
        }

        /// <summary>
        /// Callers raise this only when the code event was not processed, which is why they always
        /// pass IsMessageCodeProcessed as false.
        /// </summary>
        private void RaiseMessage(MessageEventHandler e) {
            DMessageListener handler = messageListener;
            if(handler != null) {
                handler(this, e);
            }
        }

        /// <summary>
        /// ChangeBarometricPressure calls this for accepted values and also after a reset to
        /// standard pressure.
        /// </summary>
        private void RaiseBarometricPressureChanged(BarometricPressureEventArgs e) {
            DBarometricPressureEventHandler handler = barometricPressureChanged;
            if(handler != null) {
                handler(this, e);
            }
        }

        //Constructor
        internal HeatExchangerCalculator() {
            // This is the fixed catalogue of exchanger types. Its order is the order exposed
            // through Types.
            List<Dimension> d = new List<Dimension>();
            // Each catalogue entry sets the sizes read by the calculations. Depth is used for face
            // velocity, OuterHeight and TypeNumber for channel velocity, TypeNumber for the
            // efficiency factor, and KeyPrefix with TypeNumber for the description code.
            Dimension type = new Dimension(700) {
                OuterWidth = 619,
                OuterHeight = 394,
                Depth = 247,
                TypePrefix = NativeInterop.BNlXaJrNBq(4374),
                KeyPrefix = NativeInterop.BNlXaJrNBq(4396),
                TypeNumber = 45,
                InnerWidth = 795,
                InnerHeight = 1010
            };
            // Thickness scales every pressure drop in CalculatePressureDrop linearly.
            type.SetThickness(1.2276);
            // Clearance is the only type value used in CalculateWeightPerBlock.
            type.SetClearance(0.039);
            type.SetPitch(1);
            // Spacing multiplies only the winter pressure drops. This type's 1.1 raises them by 10
            // %, while the other catalogue types use 1.
            type.SetSpacing(1.1);
            d.Add(type);
            type = new Dimension(700) {
                OuterWidth = 758,
                OuterHeight = 533,
                Depth = 347,
                TypePrefix = NativeInterop.BNlXaJrNBq(4410),
                KeyPrefix = NativeInterop.BNlXaJrNBq(4432),
                TypeNumber = 62,
                InnerWidth = 1089,
                InnerHeight = 1314
            };
            type.SetThickness(1.43117);
            type.SetClearance(0.055);
            type.SetPitch(1.5);
            type.SetSpacing(1);
            d.Add(type);
            // From this entry on TypeNumber is 80 or more, so CalculateChannelVelocity deducts 5
            // mm of width per 500 mm section. The first two entries, numbered 45 and 62, get no
            // deduction, and no catalogue type is below 25.
            type = new Dimension(500) {
                OuterWidth = 899,
                OuterHeight = 674,
                Depth = 447,
                TypePrefix = NativeInterop.BNlXaJrNBq(4446),
                KeyPrefix = NativeInterop.BNlXaJrNBq(4468),
                TypeNumber = 80,
                InnerWidth = 1376,
                InnerHeight = 1600
            };
            type.SetThickness(1.68);
            type.SetClearance(0.078);
            type.SetPitch(1.9);
            type.SetSpacing(1);
            d.Add(type);
            type = new Dimension(500) {
                OuterWidth = 1040,
                OuterHeight = 815,
                Depth = 547,
                TypePrefix = NativeInterop.BNlXaJrNBq(4482),
                KeyPrefix = NativeInterop.BNlXaJrNBq(4504),
                TypeNumber = 95,
                InnerWidth = 1635,
                InnerHeight = 1860
            };
            type.SetThickness(1.6625);
            type.SetClearance(0.1);
            type.SetPitch(1.9);
            type.SetSpacing(1);
            d.Add(type);
            type = new Dimension(500) {
                OuterWidth = 1182,
                OuterHeight = 957,
                Depth = 647,
                TypePrefix = NativeInterop.BNlXaJrNBq(4518),
                KeyPrefix = NativeInterop.BNlXaJrNBq(4540),
                TypeNumber = 110,
                InnerWidth = 1930,
                InnerHeight = 2150
            };
            type.SetThickness(1.862);
            type.SetClearance(0.121);
            type.SetPitch(2.5);
            type.SetSpacing(1);
            d.Add(type);
            // The type list is assigned once here and never modified afterwards.
            types = d;
            // Getter values and ChangeBarometricPressure input are in pascals until a caller
            // changes Measurement.
            Measurement = MeasurementSystem.SI;
            // The calculator starts at standard pressure, so isInvBarometer in TryCalculate is
            // false until ChangeBarometricPressure stores a different value.
            currentPressure = DefaultPressure;
            // The catalogue, message catalogue and convertor are created for each instance, so
            // calculators share none of them.
            messageCatalog = new OperationMessageCatalog();
            convertor = new MeasurementConvertor();
        }

        //Barometric
        public bool ChangeBarometricPressure(int value) {
            // An exception raised before the assignment further down leaves currentPressure
            // unchanged. One raised after it, for example by a pressure listener, keeps the new
            // value but still makes the method return false.
            try {
                Int32 _value = value;
                // Input arrives in the caller's measurement system. It is converted to pascals and
                // truncated to int before the range checks.
                if(!Measurement.Equals(MeasurementSystem.SI)) {
                    // The truncation happens after conversion, so a non-SI value lands on whole
                    // pascals before it is range-checked.
                    _value = (Int32)convertor.Convert(Measurement, MeasurementSystem.SI, MeasurementType.PRESSURE, value);
                }

                // Starts true and turns false only on a range failure. It then chooses between the
                // new value and the standard one.
                Boolean res = true;
                // Both range checks can report independently. Either failure makes res false.
                if(_value <= MinPressure) {
                    // Example: 36930 Pa itself fails this check, because the limit is exclusive.
                    OperationMessage msg = messageCatalog.FindMessage(MessageCode.PI_CCL_ERROR_CODE_4);
                    MessageCodeEventHandler e = new MessageCodeEventHandler() { IsError = msg.IsError, Code = msg.Code.ToString(), IsProcessed = false };
                    this.RaiseMessageCode(e);
                    // A code listener can set IsProcessed to suppress the text message. When it
                    // does not, the text message is raised as well.
                    if(!e.IsProcessed) {
                        this.RaiseMessage(new MessageEventHandler() { IsMessageCodeProcessed = false, Message = msg.Message, IsError = msg.IsError });
                    }
                    // The upper check below still runs, but one value cannot fail both checks,
                    // because the minimum lies below the maximum.
                    res = false;
                }


                if(_value >= MaxPressure) {
                    OperationMessage msg = messageCatalog.FindMessage(MessageCode.PI_CCL_ERROR_CODE_5);
                    MessageCodeEventHandler e = new MessageCodeEventHandler() { IsError = msg.IsError, Code = msg.Code.ToString(), IsProcessed = false };
                    this.RaiseMessageCode(e);
                    if(!e.IsProcessed) {
                        this.RaiseMessage(new MessageEventHandler() { IsMessageCodeProcessed = false, Message = msg.Message, IsError = msg.IsError });
                    }
                    res = false;
                }


                // A rejected value resets the pressure to standard instead of keeping the previous
                // one. The method still returns true; false only comes from an exception.
                currentPressure = res ? _value : DefaultPressure;

                // Converted back for the event, so listeners get the stored value in display
                // units. After two truncations this can differ slightly from the value passed in.
                Int32 barometricPressure = currentPressure;
                if(!Measurement.Equals(MeasurementSystem.SI)) {
                    barometricPressure = (Int32)convertor.Convert(MeasurementSystem.SI, Measurement, MeasurementType.PRESSURE, currentPressure);
                }
                // The comparison is made in display units, against the standard pressure converted
                // the same way.
                this.RaiseBarometricPressureChanged(new BarometricPressureEventArgs(barometricPressure) { IsNotStandart = barometricPressure != StandartBarometricPressure });
                // A caller learns that a value was rejected only from the message events and from
                // the reset pressure in the pressure event, not from this result.
                return true;
            } catch(Exception ex) {
                // Exceptions caught here include conversion failures and anything thrown by an
                // event listener.
                this.RaiseException(ex);
                return false;
            }
        }

        //Calculate
        public ResultData Calculate(InputData inData) {
            // This overload treats its inputs as SI, and the result stays in SI.
            return Calculate(inData, MeasurementSystem.SI);
        }

        /// <summary>
        /// Returns null on invalid input or on any failure. Listeners then get error code 1,
        /// preceded by the specific validation message or by an exception event.
        /// </summary>
        public ResultData Calculate(InputData inData, MeasurementSystem measurement) {
            try {

                // Season and Measurement are stored before calculating, so TryCalculate and
                // ConvertResultFromSi work on an object that already carries them.
                ResultData resData = new ResultData() { Season = inData.Season, Measurement = measurement };
                // Inputs are converted to SI before any calculation. A successful result is
                // converted back afterwards.
                if(!measurement.Equals(MeasurementSystem.SI)) {
                    // ConvertInputToSi catches its own exceptions. A failed conversion is reported
                    // through OnExceptionCatched, and the calculation still runs on whatever the
                    // fields hold.
                    ConvertInputToSi(ref inData, measurement);
                }


                // On a validation failure TryCalculate sets resData to null and returns false. The
                // caller then gets null and an error code 1 message.
                bool res = TryCalculate(inData, ref resData);

                // Skipped when TryCalculate fails, because resData is then null after a validation
                // failure.
                if(res && !measurement.Equals(MeasurementSystem.SI)) {
                    ConvertResultFromSi(ref resData, measurement);
                }

                if(res) {
                    // The event and the return value carry the same ResultData object.
                    this.RaiseCalculationComplited(resData);
                    return resData;
                }

                // This code is raised after every failed TryCalculate, including when TryCalculate
                // itself caught an exception.
                OperationMessage msg = messageCatalog.FindMessage(MessageCode.PI_CCL_ERROR_CODE_1);
                MessageCodeEventHandler e = new MessageCodeEventHandler() { IsError = msg.IsError, Code = msg.Code.ToString(), IsProcessed = false };
                this.RaiseMessageCode(e);

                if(!e.IsProcessed) {
                    this.RaiseMessage(new MessageEventHandler() { IsMessageCodeProcessed = false, Message = msg.Message, IsError = msg.IsError });
                }
                return null;
            } catch(Exception ex) {
                // Exceptions reaching here come from outside TryCalculate's own handler, for
                // example a null inData or a handler of the completion event.
                this.RaiseException(ex);
                return null;
            }
        }


        //Convert values
        internal void ConvertInputToSi(ref InputData inData, MeasurementSystem measurement) {
            try {
                // Width, Season and Type are not converted, so the width is used as given in every
                // measurement system.
                inData.S_Airflow = convertor.Convert(measurement, MeasurementSystem.SI, MeasurementType.VOLUME, inData.S_Airflow);
                // The converted temperature is cast to int, so the fractional part of the
                // converted value is dropped.
                inData.S_Temperature = (int)convertor.Convert(measurement, MeasurementSystem.SI, MeasurementType.TEMPERATURE, inData.S_Temperature);
                // Relative humidity is a percentage in every system, so it is left unchanged.
                inData.S_RelativeHumidity = inData.S_RelativeHumidity;
                inData.E_Airflow = convertor.Convert(measurement, MeasurementSystem.SI, MeasurementType.VOLUME, inData.E_Airflow);
                inData.E_Temperature = (int)convertor.Convert(measurement, MeasurementSystem.SI, MeasurementType.TEMPERATURE, inData.E_Temperature);
                inData.E_RelativeHumidity = inData.E_RelativeHumidity;
            } catch(Exception ex) {
                // The exception is only reported. The method returns normally, with the fields
                // converted so far.
                this.RaiseException(ex);
            }
        }

        internal void ConvertResultFromSi(ref ResultData resData, MeasurementSystem measurement) {
            try {
                // Pressure is taken from the current SI pressure, not from the value already
                // stored in resData.
                resData.BarometricPressure = (int)convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.PRESSURE, currentPressure);
                // Each flow, temperature, enthalpy, speed, pressure, power, mass and weight field
                // gets its own MeasurementType. Percentages and counts are left as they are.
                resData.IS_StandardAirflow = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.VOLUME, resData.IS_StandardAirflow);
                resData.IE_StandardAirflow = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.VOLUME, resData.IE_StandardAirflow);
                resData.IS_TemperatureBeforeHeatExchanger = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.TEMPERATURE, resData.IS_TemperatureBeforeHeatExchanger);
                resData.IE_TemperatureBeforeHeatExchanger = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.TEMPERATURE, resData.IE_TemperatureBeforeHeatExchanger);
                // Relative humidity, and the efficiencies further down, are percentages and need
                // no conversion.
                resData.IS_RelativeHumidityBeforeExchanger = resData.IS_RelativeHumidityBeforeExchanger;
                resData.IE_RelativeHumidityBeforeExchanger = resData.IE_RelativeHumidityBeforeExchanger;
                resData.IS_ActualAirflow = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.VOLUME, resData.IS_ActualAirflow);
                resData.IE_ActualAirflow = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.VOLUME, resData.IE_ActualAirflow);
                // Water content arrives here in g/kg, so the HUMIDITY conversion starts from that
                // unit.
                resData.IS_WaterContentBeforeHeatExchanger = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.HUMIDITY, resData.IS_WaterContentBeforeHeatExchanger);
                resData.IE_WaterContentBeforeHeatExchanger = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.HUMIDITY, resData.IE_WaterContentBeforeHeatExchanger);
                resData.IS_EntalphyBeforeExchangers = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.ENERGY, resData.IS_EntalphyBeforeExchangers);
                resData.IE_EntalphyBeforeExchangers = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.ENERGY, resData.IE_EntalphyBeforeExchangers);
                resData.OS_ActualAirflow = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.VOLUME, resData.OS_ActualAirflow);
                resData.OE_ActualAirflow = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.VOLUME, resData.OE_ActualAirflow);
                resData.OS_TemperatureAfterHeatExchanger = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.TEMPERATURE, resData.OS_TemperatureAfterHeatExchanger);
                resData.OE_TemperatureAfterHeatExchanger = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.TEMPERATURE, resData.OE_TemperatureAfterHeatExchanger);
                resData.OS_WaterContentAfterHeatExchanger = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.HUMIDITY, resData.OS_WaterContentAfterHeatExchanger);
                resData.OE_WaterContentAfterHeatExchanger = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.HUMIDITY, resData.OE_WaterContentAfterHeatExchanger);
                resData.OS_RelativeHumidityAfterExchanger = resData.OS_RelativeHumidityAfterExchanger;
                resData.OE_RelativeHumidityAfterExchanger = resData.OE_RelativeHumidityAfterExchanger;
                resData.OS_EntalphyAfterExchangers = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.ENERGY, resData.OS_EntalphyAfterExchangers);
                resData.OE_EntalphyAfterExchangers = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.ENERGY, resData.OE_EntalphyAfterExchangers);
                resData.DS_VelocityFace = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.SPEED, resData.DS_VelocityFace);
                resData.DE_VelocityFace = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.SPEED, resData.DE_VelocityFace);
                resData.DS_PressureDrop = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.PRESSURE, resData.DS_PressureDrop);
                resData.DE_PressureDrop = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.PRESSURE, resData.DE_PressureDrop);
                resData.DS_ExchangersEfficiencyDry = resData.DS_ExchangersEfficiencyDry;
                resData.DE_ExchangersEfficiencyDry = resData.DE_ExchangersEfficiencyDry;
                resData.DS_ExchangersEfficiencyWet = resData.DS_ExchangersEfficiencyWet;
                resData.DE_ExchangersEfficiencyWet = resData.DE_ExchangersEfficiencyWet;
                // Heat recovery values are already in kW when they reach this conversion.
                // TryCalculate divides the dry values by 1000, and CalculateWetHeatRecovery
                // divides the wet ones.
                resData.DS_HeatRecoveryDry = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.POWER, resData.DS_HeatRecoveryDry);
                resData.DE_HeatRecoveryDry = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.POWER, resData.DE_HeatRecoveryDry);
                resData.DS_HeatRecoveryWet = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.POWER, resData.DS_HeatRecoveryWet);
                resData.DE_HeatRecoveryWet = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.POWER, resData.DE_HeatRecoveryWet);
                // Condensation arrives here already negated by TryCalculate, and the conversion
                // keeps that sign.
                resData.DS_Condansation = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.MASS_EFF, resData.DS_Condansation);
                resData.DE_Condansation = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.MASS_EFF, resData.DE_Condansation);
                // WidthOfSplit, InputWidth, BlocksCount, EqupmentsCount and PricePerBlock are left
                // as they are.
                resData.WeightPerBlock = convertor.Convert(MeasurementSystem.SI, measurement, MeasurementType.WEIGHT, resData.WeightPerBlock);
            } catch(Exception ex) {
                this.RaiseException(ex);
            }
        }

        //Parameters functions

        public int GetBlocksCount(int value, Dimension type) {
            // Notifications are switched off, so an invalid width simply yields 0 blocks.
            Dimensions r = GetBlockLayout(value, type, false);
            // A null layout means the width was below 100 or the layout threw.
            if(r == null) {
                return 0;
            }

            // The count is twice the number of width parts. Example: 2100 with a maximum of 1000
            // gives three parts of 700 and a count of 6.
            return r.GetCount();
        }

        /// <summary>
        /// Returns a layout whose count is twice the number of parts, whose width is the part width
        /// and whose height holds the unsplit input width. TryCalculate reads these back as
        /// BlocksCount, WidthOfSplit and InputWidth. Returns null when the width is too small or an
        /// exception occurs.
        /// </summary>
        internal Dimensions GetBlockLayout(int value, Dimension type, bool isNotify) {
            try {
                double variable;
                // Starts at one part, so a width within MaxWidth is used whole, with a count of 2.
                double split = 1;
                // Widths below 100 are rejected. The humidity limit constant is reused here as the
                // minimum width.
                if(value < MaxHumidity) {
                    // GetBlocksCount passes false here to stay silent. TryCalculate passes true,
                    // so the user sees the width error.
                    if(!isNotify) {
                        return null;
                    }
                    OperationMessage msg = messageCatalog.FindMessage(MessageCode.PI_CCL_ERROR_CODE_6);
                    MessageCodeEventHandler e = new MessageCodeEventHandler() { IsError = msg.IsError, Code = msg.Code.ToString(), IsProcessed = false };
                    this.RaiseMessageCode(e);
                    if(!e.IsProcessed) {
                        this.RaiseMessage(new MessageEventHandler() { IsMessageCodeProcessed = false, Message = msg.Message, IsError = msg.IsError });
                    }
                    return null;
                }

                // Finds the smallest number of splits so that each part is no wider than
                // type.MaxWidth and the parts add back up exactly to the width. For example, a
                // width of 2400 with a MaxWidth of 1000 gives split 3 and parts of 800.
                while(true) {
                    // value is an int and split a double, so this is floating-point division and
                    // the parts may be fractional. Example: 1001 with a maximum of 1000 gives
                    // split 2 and parts of 500.5.
                    variable = value / split;
                    // The exact-multiple check is done in floating point, so only splits whose
                    // quotient multiplies back exactly to the width are accepted.
                    if(variable <= type.MaxWidth && (variable * split) == value) {
                        break;
                    }
                    // The loop has no upper bound. It stops at the first split whose part is no
                    // wider than MaxWidth and multiplies back exactly to the width.
                    split = split + 1;
                }

                // An informational message is sent only when the width had to be split and
                // notifications are on.
                if(split > 1) {
                    // When split is 1 nothing is announced, whatever isNotify is.
                    if(isNotify) {
                        OperationMessage msg = messageCatalog.FindMessage(MessageCode.PI_CCL_MESSAGE_CODE_1);
                        MessageCodeEventHandler e = new MessageCodeEventHandler() { IsError = msg.IsError, Code = msg.Code.ToString(), IsProcessed = false };
                        this.RaiseMessageCode(e);
                        if(!e.IsProcessed) {
                            this.RaiseMessage(new MessageEventHandler() { IsMessageCodeProcessed = false, Message = msg.Message, IsError = msg.IsError });
                        }
                    }
                }


                Dimensions resInf = new Dimensions();
                // The block count is twice the number of splits. TryCalculate uses HalfCount for
                // the equipment count.
                resInf.SetCount((int)split * 2);
                // The part width may be fractional. TryCalculate uses it for the weight per block
                // and for the price lookup.
                resInf.SetWidth(variable);
                resInf.SetHeight(value);
                return resInf;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return null;
            }
        }

        /// <summary>
        /// Validates the SI input and fills resData in place, returning true. On a validation
        /// failure it sets resData to null and returns false. On an exception it reports it and
        /// returns false with resData partly filled. Order matters: the layout comes before the
        /// width is doubled, inlet states before outlet states, and water contents are scaled to
        /// g/kg before the enthalpies after the exchanger.
        /// </summary>
        private bool TryCalculate(InputData inData, ref ResultData resData) {
            try {
                #region Validations


                // Any pressure other than 101325 Pa counts as non-standard. It triggers a notice
                // and switches the airflow basis a few steps below.
                bool isInvBarometer = currentPressure != DefaultPressure;

                // msg is reused for every lookup in this method, and finally as the out parameter
                // of the price calls.
                OperationMessage msg = null;
                // This notice is informational and does not stop the calculation. It is raised
                // before validation, so it also appears for inputs that are then rejected.
                if(isInvBarometer) {
                    msg = messageCatalog.FindMessage(MessageCode.PI_CCL_MESSAGE_CODE_7);
                    MessageCodeEventHandler e = new MessageCodeEventHandler() { IsError = msg.IsError, Code = msg.Code.ToString(), IsProcessed = false };
                    this.RaiseMessageCode(e);
                    if(!e.IsProcessed) {
                        this.RaiseMessage(new MessageEventHandler() { IsMessageCodeProcessed = false, Message = msg.Message, IsError = msg.IsError });
                    }
                }


                // The limits are the °C constants, and the same numbers are formatted into the
                // message.
                if(inData.S_Temperature < MinTemperature || inData.E_Temperature < MinTemperature ||
                    inData.S_Temperature > MaxTemperature || inData.E_Temperature > MaxTemperature) {
                    // Temperatures given in another system were truncated toward zero when
                    // converted, so a converted -40.7 becomes -40 and passes this check.
                    msg = messageCatalog.FindMessage(MessageCode.PI_CCL_ERROR_CODE_8);
                    MessageCodeEventHandler e = new MessageCodeEventHandler() { IsError = msg.IsError, Code = msg.Code.ToString(), IsProcessed = false };
                    this.RaiseMessageCode(e);
                    if(!e.IsProcessed) {
                        this.RaiseMessage(new MessageEventHandler() { IsMessageCodeProcessed = false, Message = string.Format(msg.Message, MinTemperature, MaxTemperature), IsError = msg.IsError });
                    }
                    resData = null;
                    return false;
                }


                // Humidity is a percentage, so 0 and 100 both pass and 100.1 fails.
                if(inData.S_RelativeHumidity < ZeroValue || inData.E_RelativeHumidity < ZeroValue ||
                    inData.S_RelativeHumidity > MaxHumidity || inData.E_RelativeHumidity > MaxHumidity) {
                    msg = messageCatalog.FindMessage(MessageCode.PI_CCL_ERROR_CODE_9);
                    MessageCodeEventHandler e = new MessageCodeEventHandler() { IsError = msg.IsError, Code = msg.Code.ToString(), IsProcessed = false };
                    this.RaiseMessageCode(e);
                    if(!e.IsProcessed) {
                        this.RaiseMessage(new MessageEventHandler() { IsMessageCodeProcessed = false, Message = string.Format(msg.Message, ZeroValue, MaxHumidity), IsError = msg.IsError });
                    }
                    resData = null;
                    return false;
                }


                // Airflow must be at least 1 in SI volume units after conversion.
                if(inData.S_Airflow < UnitValue || inData.E_Airflow < UnitValue) {
                    // Airflow is compared after conversion to SI, so the threshold of 1 applies in
                    // SI volume units whatever system the caller used.
                    msg = messageCatalog.FindMessage(MessageCode.PI_CCL_ERROR_CODE_10);
                    MessageCodeEventHandler e = new MessageCodeEventHandler() { IsError = msg.IsError, Code = msg.Code.ToString(), IsProcessed = false };
                    this.RaiseMessageCode(e);

                    if(!e.IsProcessed) {
                        this.RaiseMessage(new MessageEventHandler() { IsMessageCodeProcessed = false, Message = string.Format(msg.Message, UnitValue), IsError = msg.IsError });
                    }
                    resData = null;
                    return false;
                }




                // The layout uses the width cast to int and not yet doubled. It must run before
                // the doubling below.
                Dimensions inf = GetBlockLayout((int)inData.Width, inData.Type, true);
                // GetBlockLayout has already raised error 6 for a width below 100, so a null
                // return is all that needs handling here. Calculate then adds error code 1.
                if(object.ReferenceEquals(inf, null)) {
                    resData = null;
                    return false;
                }





                // Stored in pascals. ConvertResultFromSi replaces it for other systems.
                resData.BarometricPressure = currentPressure;
                // Part width and unsplit input width, both in the caller's width units, since
                // Width is never converted.
                resData.WidthOfSplit = inf.GetWidth();
                resData.InputWidth = inf.GetHeight();

                // All flow, velocity and NTU calculations after this point use the doubled width.
                // Moving this line changes every derived value.
                inData.Width = inData.Width * 2;
                // Example: 1500 with a maximum of 1000 splits into two parts of 750, so 4 blocks.
                resData.BlocksCount = inf.GetCount();
                resData.EqupmentsCount = inf.HalfCount();
                #endregion



                // Inlet values are copied unchanged, in SI, as the standard airflow and the inlet
                // state.
                resData.IS_StandardAirflow = inData.S_Airflow;
                resData.IE_StandardAirflow = inData.E_Airflow;
                resData.IS_TemperatureBeforeHeatExchanger = inData.S_Temperature;
                resData.IE_TemperatureBeforeHeatExchanger = inData.E_Temperature;
                resData.IS_RelativeHumidityBeforeExchanger = inData.S_RelativeHumidity;
                resData.IE_RelativeHumidityBeforeExchanger = inData.E_RelativeHumidity;
                // Actual airflow rescales the standard flow to the inlet density, which depends on
                // temperature, humidity and currentPressure.
                resData.IS_ActualAirflow = CalculateActualAirflow(inData.S_Airflow, inData.S_RelativeHumidity, inData.S_Temperature);
                resData.IE_ActualAirflow = CalculateActualAirflow(inData.E_Airflow, inData.E_RelativeHumidity, inData.E_Temperature);


                // Below 6 °C supply temperature, or at a non-standard barometer, water content
                // and enthalpy use actual airflow instead of standard airflow.
                bool setAF = inData.S_Temperature < 6 ? true : isInvBarometer;

                double IS_af = setAF ? resData.IS_ActualAirflow : inData.S_Airflow;
                double IE_af = setAF ? resData.IE_ActualAirflow : inData.E_Airflow;
                // The humidity ratio comes back in kg/kg and is multiplied by 1000 to store g/kg.
                // Example: 0.00726 kg/kg is stored as 7.26.
                resData.IS_WaterContentBeforeHeatExchanger = CalculateHumidityRatio(IS_af, inData.S_Temperature, inData.S_RelativeHumidity) * 1000;
                // The extract inlet water content is scaled from kg/kg to g/kg in the same way as
                // the supply side above.
                resData.IE_WaterContentBeforeHeatExchanger = CalculateHumidityRatio(IE_af, inData.E_Temperature, inData.E_RelativeHumidity) * 1000;
                // Inlet enthalpies take the humidity ratio in kg/kg internally, while the outlet
                // enthalpies below take the stored g/kg values. The two enthalpy methods differ
                // only in that scaling.
                resData.IS_EntalphyBeforeExchangers = CalculateInletEnthalpy(IS_af, inData.S_Temperature, inData.S_RelativeHumidity);
                resData.IE_EntalphyBeforeExchangers = CalculateInletEnthalpy(IE_af, inData.E_Temperature, inData.E_RelativeHumidity);
                // Outlet airflow keeps the inlet humidity ratio and mass but uses the outlet
                // temperature, as worked out in CalculateOutletAirflow.
                resData.OS_ActualAirflow = CalculateOutletAirflow(inData, ExchangerSide.SUPPLY_AIR);
                resData.OE_ActualAirflow = CalculateOutletAirflow(inData, ExchangerSide.EXTRACT_AIR);
                // Each side chooses the wet or the dry temperature path through IsIcing and
                // IsSaturated. On the wet path the heated side, which is the winter supply or the
                // summer extract, takes the frost-limited efficiency.
                resData.OS_TemperatureAfterHeatExchanger = CalculateOutletTemperature(inData, ExchangerSide.SUPPLY_AIR);
                resData.OE_TemperatureAfterHeatExchanger = CalculateOutletTemperature(inData, ExchangerSide.EXTRACT_AIR);

                // Raises an alarm when the extract outlet temperature is at or below -1 °C. The
                // calculation still continues and succeeds.
                if(resData.OE_TemperatureAfterHeatExchanger <= InvalidIndex) {
                    // The alarm is raised only in this case. A low supply outlet temperature is
                    // not checked.
                    msg = messageCatalog.FindMessage(MessageCode.PI_CCL_ALARM_CODE_1);
                    MessageCodeEventHandler e = new MessageCodeEventHandler() { IsError = msg.IsError, Code = msg.Code.ToString(), IsProcessed = false };
                    this.RaiseMessageCode(e);
                    if(!e.IsProcessed) {
                        this.RaiseMessage(new MessageEventHandler() { IsMessageCodeProcessed = false, Message = msg.Message, IsError = msg.IsError });
                    }
                }

                // Water content after the exchanger is computed in kg/kg and stored in g/kg. A
                // side with no wet state keeps its inlet value.
                resData.OS_WaterContentAfterHeatExchanger = CalculateWaterContentAfterExchanger(inData, ExchangerSide.SUPPLY_AIR) * 1000;
                resData.OE_WaterContentAfterHeatExchanger = CalculateWaterContentAfterExchanger(inData, ExchangerSide.EXTRACT_AIR) * 1000;
                // Relative humidity after the exchanger takes its saturation pressure at the final
                // outlet temperature, whether that came from the wet or the dry path.
                resData.OS_RelativeHumidityAfterExchanger = CalculateRelativeHumidityAfterExchanger(inData, ExchangerSide.SUPPLY_AIR);
                resData.OE_RelativeHumidityAfterExchanger = CalculateRelativeHumidityAfterExchanger(inData, ExchangerSide.EXTRACT_AIR);
                // CalculateEnthalpy expects water content in g/kg, which matches the values
                // multiplied by 1000 above.
                resData.OS_EntalphyAfterExchangers = CalculateEnthalpy(resData.OS_TemperatureAfterHeatExchanger, resData.OS_WaterContentAfterHeatExchanger);
                resData.OE_EntalphyAfterExchangers = CalculateEnthalpy(resData.OE_TemperatureAfterHeatExchanger, resData.OE_WaterContentAfterHeatExchanger);
                // Face velocity uses the doubled width from above and the standard airflow.
                // CalculateFaceVelocity converts the standard airflow to actual airflow itself.
                resData.DS_VelocityFace = CalculateFaceVelocity(inData.S_Airflow, inData.S_RelativeHumidity, inData.S_Temperature, inData.Type, inData.Width);
                resData.DE_VelocityFace = CalculateFaceVelocity(inData.E_Airflow, inData.E_RelativeHumidity, inData.E_Temperature, inData.Type, inData.Width);
                // A fixed 15 is added to each calculated pressure drop.
                resData.DS_PressureDrop = CalculatePressureDrop(inData, ExchangerSide.SUPPLY_AIR) + 15;
                resData.DE_PressureDrop = CalculatePressureDrop(inData, ExchangerSide.EXTRACT_AIR) + 15;
                // Only the reported dry efficiencies carry the offset. Internal uses of
                // CalculateDryEfficiency, such as the frost factor, get the unadjusted value.
                // Example: 80.00 % is reported as 78.92 %.
                resData.DS_ExchangersEfficiencyDry = CalculateDryEfficiency(inData, ExchangerSide.SUPPLY_AIR) - ExchangerEfficiencyOffset;
                resData.DE_ExchangersEfficiencyDry = CalculateDryEfficiency(inData, ExchangerSide.EXTRACT_AIR) - ExchangerEfficiencyOffset;
                // Wet efficiency is 0 on a side that neither freezes nor saturates.
                resData.DS_ExchangersEfficiencyWet = CalculateWetEfficiency(inData, ExchangerSide.SUPPLY_AIR);
                resData.DE_ExchangersEfficiencyWet = CalculateWetEfficiency(inData, ExchangerSide.EXTRACT_AIR);
                // The dry heat recovery is in W. It is converted to kW here and rounded to two
                // decimals. The wet value is already divided by 1000 inside its own method.
                resData.DS_HeatRecoveryDry = Math.Round(CalculateDryHeatRecovery(inData, ExchangerSide.SUPPLY_AIR) / 1000, 2);
                resData.DE_HeatRecoveryDry = Math.Round(CalculateDryHeatRecovery(inData, ExchangerSide.EXTRACT_AIR) / 1000, 2);
                // Wet heat recovery comes back in kW and, unlike the dry values, is not rounded.
                resData.DS_HeatRecoveryWet = CalculateWetHeatRecovery(inData, ExchangerSide.SUPPLY_AIR);
                resData.DE_HeatRecoveryWet = CalculateWetHeatRecovery(inData, ExchangerSide.EXTRACT_AIR);
                // The condensate flow is negated before storing. The side without condensation in
                // a given season stays 0.
                resData.DS_Condansation = CalculateCondensation(inData, ExchangerSide.SUPPLY_AIR) * -1;
                // Example: a winter extract condensate flow of 0.8 kg/h is stored as -0.8, and the
                // supply value stays 0.
                resData.DE_Condansation = CalculateCondensation(inData, ExchangerSide.EXTRACT_AIR) * -1;
                resData.Type = inData.Type;
                // The description is formatted from the type key prefix, the type number and the
                // input width.
                resData.DescriptionCode = string.Format(NativeInterop.BNlXaJrNBq(4554), inData.Type.KeyPrefix, inData.Type.TypeNumber, resData.InputWidth);
                // The weight uses the part width from the layout, not the doubled input width.
                resData.WeightPerBlock = CalculateWeightPerBlock(inData.Type, inf.GetWidth());

                // Price and licence are filled in only when the manager exists and its file is
                // loaded. Otherwise PricePerBlock keeps its default.
                if(!object.ReferenceEquals(priceManager, null) && priceManager.IsFileLoaded) {
                    // The license is stored even if GetUnitPrice later reports a problem. The
                    // price call overwrites msg.
                    resData.License = priceManager.GetLicenseInformation(out msg);
                    // Prices are looked up by type name and part width, the same width that sets
                    // the weight.
                    double price = priceManager.GetUnitPrice(inData.Type.TypeName, inf.GetWidth(), out msg);
                    // A zero price with a message is reported, but the zero price is still stored.
                    if(price.Equals(0) && !object.ReferenceEquals(msg, null)) {
                        MessageCodeEventHandler e = new MessageCodeEventHandler() { IsError = msg.IsError, Code = msg.Code.ToString(), IsProcessed = false };
                        this.RaiseMessageCode(e);
                        if(!e.IsProcessed) {
                            this.RaiseMessage(new MessageEventHandler() { IsMessageCodeProcessed = false, Message = msg.Message, IsError = msg.IsError });
                        }
                    }
                    // The double price is cast to decimal, so PricePerBlock holds whatever the
                    // manager returned, including 0.
                    resData.PricePerBlock = (decimal)price;
                }

                // Reached with every field filled, even when individual helpers failed and
                // returned 0.
                return true;
            } catch(Exception ex) {
                // After an exception resData is not reset to null, but Calculate discards it and
                // returns null.
                this.RaiseException(ex);
                return false;
            }
        }

        //Additional Calculations
        double CalculateWeightPerBlock(Dimension type, double roundedWidth) {
            try {
                // Weight is clearance × block width × 2.1. Example: 0.055 × 600 × 2.1 = 69.3.
                return type.GetClearance() * roundedWidth * 2.1;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Only winter and summer produce condensate. In each of them the other side is fixed at 0
        /// without calling CalculateCondensateFlow.
        /// </summary>
        private double CalculateCondensation(InputData inData, ExchangerSide opn) {
            try {
                // In winter only the extract side condenses, and in summer only the supply side.
                // Any other season gives 0.
                if(inData.Season.Equals(Season.WINTER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            return 0;
                        case ExchangerSide.EXTRACT_AIR:
                            double cnd = CalculateCondensateFlow(inData, opn);
                            return cnd;
                    }
                } else
                    if(inData.Season.Equals(Season.SUMMER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            double cnd = CalculateCondensateFlow(inData, opn);
                            return cnd;
                        case ExchangerSide.EXTRACT_AIR:
                            return 0;
                    }
                }
                // Also returned for a side value that matches no case.
                return 0;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Both flags mirror the other side through IsIcing and IsSaturated, so the two sides of a
        /// season agree.
        /// </summary>
        private double CalculateWetHeatRecovery(InputData inData, ExchangerSide opn) {
            try {
                bool inIce = IsIcing(inData, opn);
                bool insideSP = IsSaturated(inData, opn);

                // Wet heat recovery exists only when the side freezes or saturates. Otherwise it
                // is 0.
                if(inIce || insideSP) {
                    // The heat flow is in W, and dividing by 1000 gives kW. The sign is that of
                    // CalculateWetHeatFlow: positive for the heated side, negative for the cooled
                    // one.
                    double wrDr = CalculateWetHeatFlow(inData, opn);
                    double whc = wrDr / 1000;
                    return whc;
                }

                return 0;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns W, positive for the side being heated and negative for the side being cooled. It
        /// uses the dry outlet temperature even when the side runs on the wet path.
        /// </summary>
        private double CalculateDryHeatRecovery(InputData inData, ExchangerSide opn) {
            try {
                var ar = (opn == ExchangerSide.EXTRACT_AIR) ? inData.E_Airflow : inData.S_Airflow;
                var t = (opn == ExchangerSide.EXTRACT_AIR) ? inData.E_Temperature : inData.S_Temperature;
                var rh = (opn == ExchangerSide.EXTRACT_AIR) ? inData.E_RelativeHumidity : inData.S_RelativeHumidity;

                // The heat capacity rate depends only on this side's airflow, humidity and
                // temperature.
                double rho = CalculateHeatCapacityRate(ar, rh, t);
                double h = CalculateDryOutletTemperature(inData, opn);


                // Result in W: heat capacity rate in W/K × temperature change. Example: 300 W/K ×
                // (14 - (-10)) = 7200 W.
                double psh = rho * (h - t);
                return psh;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the wet temperature efficiency in %. It is non-zero only on the condensing side
        /// in its season, and only when that side freezes or saturates. With equal inlet
        /// temperatures the division gives infinity or NaN instead of an exception.
        /// </summary>
        private double CalculateWetTemperatureEfficiency(InputData inData, ExchangerSide opn) {
            try {
                if(inData.Season.Equals(Season.WINTER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            return 0;
                        case ExchangerSide.EXTRACT_AIR:
                            bool inIce = IsIcing(inData, opn);
                            bool insideSP = IsSaturated(inData, opn);
                            if(inIce || insideSP) {
                                var ei_2 = CalculateWetOutletTemperature(inData, opn);
                                // Temperature drop of the extract air as a percentage of the inlet
                                // temperature difference. Example: E=20, S=-10 and a wet outlet of
                                // 5 give (20-5)/30×100 = 50.
                                var Di = (inData.E_Temperature - ei_2) / (inData.E_Temperature - inData.S_Temperature) * 100;
                                return Di;
                            }
                            return 0;
                    }
                } else if(inData.Season.Equals(Season.SUMMER)) {
                    switch(opn) {
                        case ExchangerSide.EXTRACT_AIR:
                            return 0;
                        case ExchangerSide.SUPPLY_AIR:
                            bool inIce = IsIcing(inData, opn);
                            bool insideSP = IsSaturated(inData, opn);
                            if(inIce || insideSP) {
                                var ei_2 = CalculateWetOutletTemperature(inData, opn);
                                // Summer example: S=30, E=20 and a wet outlet of 24 give
                                // (30-24)/10×100 = 60.
                                double D1 = (inData.S_Temperature - ei_2) / (inData.S_Temperature - inData.E_Temperature) * 100;
                                return D1;
                            }
                            return 0;

                    }
                }
                return 0;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns a percentage. Both sub-results are 0 unless the side freezes or saturates, so a
        /// dry exchanger reports a wet efficiency of 0 on both sides.
        /// </summary>
        private double CalculateWetEfficiency(InputData inData, ExchangerSide opn) {
            try {
                // The frost efficiency belongs to the side receiving heat, and the wet temperature
                // efficiency to the side that condenses. The roles swap between seasons.
                if(inData.Season.Equals(Season.WINTER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            double psp = CalculateFrostEfficiency(inData, opn);
                            return psp;
                        case ExchangerSide.EXTRACT_AIR:
                            double DP75 = CalculateWetTemperatureEfficiency(inData, opn);
                            return DP75;
                    }
                } else if(inData.Season.Equals(Season.SUMMER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            double DP75 = CalculateWetTemperatureEfficiency(inData, opn);
                            return DP75;
                        case ExchangerSide.EXTRACT_AIR:
                            double psp = CalculateFrostEfficiency(inData, opn);
                            return psp;
                    }
                }
                return 0;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Example: inlet 0.0080 kg/kg, outlet 0.0070 kg/kg and 1190 kg/h of dry air give 0.001 ×
        /// 1190 = 1.19 kg/h. A side whose outlet ratio equals its inlet ratio gives 0.
        /// </summary>
        private double CalculateCondensateFlow(InputData inData, ExchangerSide opn) {
            try {
                var ar = (opn == ExchangerSide.EXTRACT_AIR) ? inData.E_Airflow : inData.S_Airflow;
                var t = (opn == ExchangerSide.EXTRACT_AIR) ? inData.E_Temperature : inData.S_Temperature;
                var rh = (opn == ExchangerSide.EXTRACT_AIR) ? inData.E_RelativeHumidity : inData.S_RelativeHumidity;
                // Inlet humidity ratio minus outlet ratio, both in kg/kg, times the dry-air mass
                // flow in kg/h gives the water removed in kg/h.
                double d = CalculateHumidityRatio(ar, t, rh);
                double d2 = CalculateWaterContentAfterExchanger(inData, opn);
                double rho = CalculateDryAirMassFlow(ar, rh, t);
                double wc = (d - d2) * rho;
                return wc;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the pressure drop in Pa, before TryCalculate adds its fixed 15. The channel
        /// velocity uses the doubled width.
        /// </summary>
        private double CalculatePressureDrop(InputData inData, ExchangerSide opn) {
            try {
                if(inData.Season.Equals(Season.WINTER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            // The channel velocity is rounded to 0.1 m/s before the 1.4 power.
                            // Example: 2.0 m/s gives 2^1.4 ≈ 2.64, so the drop is 79.2 ×
                            // thickness.
                            double kbt = Math.Round(CalculateChannelVelocity(inData.S_Airflow, inData.S_RelativeHumidity, inData.S_Temperature, inData.Type, inData.Width), 1);
                            // Example with thickness 1.43117 and 2.0 m/s: 1.43117 × 30 × 2.64 ≈
                            // 113.3, times spacing 1, so the reported drop is about 128.3.
                            double DP = 1d * inData.Type.GetThickness() * 30 * Math.Pow(kbt, 1.4);
                            // Only the winter branches multiply by the type spacing. The summer
                            // branches do not.
                            double kbp = DP * inData.Type.GetSpacing();
                            return kbp;
                        case ExchangerSide.EXTRACT_AIR:
                            double kRx = 0;
                            kRx = Math.Round(CalculateChannelVelocity(inData.E_Airflow, inData.E_RelativeHumidity, inData.E_Temperature, inData.Type, inData.Width), 1);
                            // This flow is positive when water is removed. TryCalculate negates it
                            // only for the stored result.
                            double Wcn = CalculateCondensateFlow(inData, opn);
                            // The condensing side gets a 10 % increase whenever any condensate is
                            // calculated.
                            double kls = Wcn > 0 ? 1.1 : 1;
                            double kbcn = 1d * inData.Type.GetThickness() * 30 * Math.Pow(kRx, 1.4) * kls;
                            double kbpn = kbcn * inData.Type.GetSpacing();
                            return kbpn;
                    }
                } else if(inData.Season.Equals(Season.SUMMER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:

                            double kbn = Math.Round(CalculateChannelVelocity(inData.S_Airflow, inData.S_RelativeHumidity, inData.S_Temperature, inData.Type, inData.Width), 1);
                            double Wc = CalculateCondensateFlow(inData, opn);
                            // The summer supply side is the condensing side, so it carries the 10
                            // % factor but no spacing factor.
                            double kl = Wc > 0 ? 1.1 : 1;
                            double DPn = 1d * inData.Type.GetThickness() * 30 * Math.Pow(kbn, 1.4) * kl;
                            return DPn;
                        case ExchangerSide.EXTRACT_AIR:
                            double U = Math.Round(CalculateChannelVelocity(inData.E_Airflow, inData.E_RelativeHumidity, inData.E_Temperature, inData.Type, inData.Width), 1);
                            // The summer extract drop has neither the condensate factor nor the
                            // spacing factor.
                            double D = 1d * inData.Type.GetThickness() * 30 * Math.Pow(U, 1.4);
                            return D;
                    }
                }

                // Seasons other than winter and summer give a drop of 0, to which TryCalculate
                // still adds 15.
                return 0;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns m/s for the actual airflow through a face of width × type depth. The width has
        /// already been doubled by TryCalculate.
        /// </summary>
        private double CalculateFaceVelocity(double ar, double rh, double t, Dimension type, double width) {
            try {
                double rho = CalculateActualAirflow(ar, rh, t);
                // Actual airflow in m³/h ÷ face area in m² ÷ 3600 gives m/s. Width and depth are
                // in mm. Example: 3600 m³/h through 1 m × 0.5 m gives 2 m/s.
                double at = rho / (width / 1000 * type.Depth / 1000) / 3600;
                return at;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Example: 20 °C with 7.26 g/kg gives 20.12 + 0.00726 × 2537 ≈ 38.54 kJ/kg.
        /// </summary>
        private double CalculateEnthalpy(double t, double x) {
            try {
                // Result in kJ/kg with x in g/kg, so x is divided by 1000 here.
                // CalculateInletEnthalpy takes kg/kg instead.
                double h = 1.006 * t + (x / 1000) * (2501 + 1.8 * t);//h=1.006*t+(x/1000)*(2501+1.8*t)
                return h;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Unlike CalculateDrySaturationPressure, this uses the final outlet temperature, which
        /// comes from the wet path when the side freezes or saturates.
        /// </summary>
        private double CalculateSaturationPressureAfterExchanger(InputData inData, ExchangerSide opn) {
            try {
                // t in °C selects the formula branch, while T in kelvin feeds the formula itself.
                double t = CalculateOutletTemperature(inData, opn);
                double T = GetOutletAbsoluteTemperature(inData, opn);
                double psd;
                // The branch depends on the outlet temperature in °C. T is the same temperature in
                // kelvin.
                if(t > 0) {
                    psd = DefaultPressure *
                        Math.Pow(10.0, VaporPressureCoefA - VaporPressureCoefB / T - VaporPressureCoefC * Math.Log10(T) - VaporPressureCoefD *
                        Math.Pow(10.0, -T / VaporPressureCoefE) + VaporPressureCoefF * Math.Pow(10.0, -VaporPressureCoefG / T));
                    return psd;
                }

                double psn = DefaultPressure *
                            Math.Pow(10.0, -VaporPressureCoefH - VaporPressureCoefI / T + VaporPressureCoefJ * Math.Log10(T) - T / VaporPressureCoefK);
                return psn;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns % with no clamp, so it can exceed 100 if the outlet water content is above
        /// saturation.
        /// </summary>
        private double CalculateRelativeHumidityAfterExchanger(InputData inData, ExchangerSide opn) {
            try {
                // x is in kg/kg here, unlike the g/kg value TryCalculate stores.
                double x = CalculateWaterContentAfterExchanger(inData, opn);
                double psd = CalculateSaturationPressureAfterExchanger(inData, opn);
                // Relative humidity in % from the humidity ratio: partial vapour pressure
                // x·P/(x+0.62198) divided by saturation pressure. 0.62198 is the water-to-dry-air
                // molar mass ratio.
                double rh = 100 * (x * currentPressure / (x + 0.62198) / psd);//rh=100*(x*P/(x+0.62198)/psd
                return rh;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the saturation vapour pressure in Pa at the condensing side's wet outlet
        /// temperature. It returns 0 on the other side and when the side is dry.
        /// </summary>
        private double CalculateSaturationPressureAtWetPoint(InputData inData, ExchangerSide opn) {
            try {
                if(inData.Season.Equals(Season.WINTER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            return 0;
                        case ExchangerSide.EXTRACT_AIR:
                            bool inIce = IsIcing(inData, opn);
                            bool insideSP = IsSaturated(inData, opn);

                            if(inIce || insideSP) {
                                var ei2 = CalculateWetOutletTemperature(inData, opn);
                                // The pressure argument is currentPressure, in pascals.
                                double ps_ei2 = CalculateSaturatedVaporPressure(ei2, currentPressure);
                                return ps_ei2;
                            }
                            return 0;
                    }
                } else if(inData.Season.Equals(Season.SUMMER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:

                            bool inIce = IsIcing(inData, opn);
                            bool insideSP = IsSaturated(inData, opn);

                            if(inIce || insideSP) {
                                var ei_2 = CalculateWetOutletTemperature(inData, opn);
                                double ps_ei_2 = CalculateSaturatedVaporPressure(ei_2, currentPressure);
                                return ps_ei_2;
                            }
                            return 0;
                        case ExchangerSide.EXTRACT_AIR:
                            return 0;
                    }
                }

                return 0;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns kg/kg. CalculateWaterContentAfterExchanger calls this only on the condensing
        /// side, so the 0 returned for the other side never reaches its Math.Min.
        /// </summary>
        private double CalculateHumidityRatioAtWetPoint(InputData inData, ExchangerSide opn) {
            try {
                if(inData.Season.Equals(Season.WINTER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            return 0;
                        case ExchangerSide.EXTRACT_AIR:
                            bool inIce = IsIcing(inData, opn);
                            bool insideSP = IsSaturated(inData, opn);

                            if(inIce || insideSP) {
                                // Example: a saturation pressure of 872 Pa at 101325 Pa gives
                                // 0.62198 × 872 ÷ 100453 ≈ 0.0054 kg/kg.
                                double ps_ei2 = CalculateSaturationPressureAtWetPoint(inData, opn);
                                // Saturation humidity ratio in kg/kg at the wet outlet
                                // temperature. It is capped against the enthalpy-derived ratio in
                                // CalculateWaterContentAfterExchanger.
                                double x_ei_2 = (0.62198 * ps_ei2) / (currentPressure - ps_ei2);
                                return x_ei_2;
                            }
                            return 0;
                    }
                } else if(inData.Season.Equals(Season.SUMMER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:

                            bool inIce = IsIcing(inData, opn);
                            bool insideSP = IsSaturated(inData, opn);

                            if(inIce || insideSP) {
                                double ps_ei_2 = CalculateSaturationPressureAtWetPoint(inData, opn);
                                double x_ei_2 = (0.62198 * ps_ei_2) / (currentPressure - ps_ei_2);
                                return x_ei_2;
                            }
                            return 0;
                        case ExchangerSide.EXTRACT_AIR:
                            return 0;
                    }
                }

                return 0;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns W: positive on the side being heated, and the same value negated on the cooled
        /// side, so the two sides report equal and opposite flows.
        /// </summary>
        private double CalculateWetHeatFlow(InputData inData, ExchangerSide opn) {
            try {
                bool inIce = IsIcing(inData, opn);
                bool insideSP = IsSaturated(inData, opn);

                // Without freezing or saturation there is no wet heat flow, which keeps the
                // recursive mirror calls below from doing extra work.
                if(!inIce && !insideSP) return 0;

                if(inData.Season.Equals(Season.WINTER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            // On the winter supply side, the wet inlet temperature is the supply
                            // outlet temperature raised by the frost efficiency.
                            var tis = CalculateWetInletTemperature(inData, opn);
                            // Example: a 25.5 K rise with a heat capacity rate of 337 W/K gives
                            // about 8594 W.
                            var rho = CalculateHeatCapacityRate(inData.S_Airflow, inData.S_RelativeHumidity, inData.S_Temperature);
                            // Result in W: the temperature gain from the frost-limited efficiency
                            // × heat capacity rate.
                            return (tis - inData.S_Temperature) * rho;
                        case ExchangerSide.EXTRACT_AIR:
                            // The extract side carries the same heat with the opposite sign. In
                            // summer the roles are reversed.
                            return -CalculateWetHeatFlow(inData, ExchangerSide.SUPPLY_AIR);

                    }
                } else if(inData.Season.Equals(Season.SUMMER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            // Summer mirrors winter: the extract side is heated and the supply
                            // side reports its negation.
                            return -CalculateWetHeatFlow(inData, ExchangerSide.EXTRACT_AIR);

                        case ExchangerSide.EXTRACT_AIR:
                            var tis = CalculateWetInletTemperature(inData, opn);
                            var rho = CalculateHeatCapacityRate(inData.E_Airflow, inData.E_RelativeHumidity, inData.E_Temperature);
                            return (tis - inData.E_Temperature) * rho;
                    }
                }
                return 0;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the condensing side's enthalpy in kJ/kg after the exchanger, found from its
        /// inlet enthalpy and the heat it gives up. It is 0 on the other side and when the side is
        /// dry.
        /// </summary>
        private double CalculateWetEnthalpy(InputData inData, ExchangerSide opn) {
            try {
                if(inData.Season.Equals(Season.WINTER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            return 0;
                        case ExchangerSide.EXTRACT_AIR:
                            bool inIce = IsIcing(inData, opn);
                            bool insideSP = IsSaturated(inData, opn);

                            if(inIce || insideSP) {
                                // The inlet enthalpy is computed with the humidity ratio in kg/kg.
                                double hp_2 = CalculateInletEnthalpy(inData.E_Airflow, inData.E_Temperature, inData.E_RelativeHumidity);
                                double EJ19 = CalculateWetHeatFlow(inData, opn);
                                double rho_2 = CalculateDryAirMassFlow(inData.E_Airflow, inData.E_RelativeHumidity, inData.E_Temperature);
                                // The heat flow in W × 3.6 gives kJ/h. Dividing by the dry-air
                                // mass flow in kg/h turns that into a kJ/kg enthalpy change added
                                // to the inlet enthalpy.
                                double hi = hp_2 + (EJ19 * 3.6) / rho_2;
                                // Example: inlet 38.5 kJ/kg, a flow of -8594 W and 1190 kg/h of
                                // dry air give 38.5 - 30938 ÷ 1190 ≈ 12.5 kJ/kg.
                                return hi;
                            }
                            return 0;
                    }
                } else if(inData.Season.Equals(Season.SUMMER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            bool inIce = IsIcing(inData, opn);
                            bool insideSP = IsSaturated(inData, opn);

                            if(inIce || insideSP) {
                                double hp_1 = CalculateInletEnthalpy(inData.S_Airflow, inData.S_Temperature, inData.S_RelativeHumidity);
                                double EC19 = CalculateWetHeatFlow(inData, opn);
                                double rho_1 = CalculateDryAirMassFlow(inData.S_Airflow, inData.S_RelativeHumidity, inData.S_Temperature);
                                double hi = hp_1 + (EC19 * 3.6) / rho_1;
                                return hi;
                            }
                            return 0;
                        case ExchangerSide.EXTRACT_AIR:
                            return 0;
                    }
                }

                return 0;
            } catch(Exception) {
                // Unlike most helpers, this one rethrows. The caller's handler then reports the
                // exception and returns 0.
                throw;
            }
        }

        /// <summary>
        /// Returns °C for the condensing side, found by SolveWetBulbTemperature. It returns 0 on
        /// the other side and when no wet state applies.
        /// </summary>
        private double CalculateWetOutletTemperature(InputData inData, ExchangerSide opn) {
            try {
                if(inData.Season.Equals(Season.WINTER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            return 0;
                        case ExchangerSide.EXTRACT_AIR:
                            bool inIce = IsIcing(inData, opn);
                            bool insideSP = IsSaturated(inData, opn);

                            if(inIce || insideSP) {
                                // hpE is a humidity ratio in kg/kg, passed as the humidity ratio
                                // of the solver's starting state.
                                double hpE = CalculateHumidityRatio(inData.E_Airflow, inData.E_Temperature, inData.E_RelativeHumidity);
                                double EH19 = CalculateWetEnthalpy(inData, opn);
                                // Searches from the extract inlet temperature toward the supply
                                // temperature until the enthalpy drops to the wet-point value.
                                double ei2 = SolveWetBulbTemperature(inData.S_Temperature, inData.E_Temperature, hpE, EH19, currentPressure);
                                return ei2;
                            }
                            return 0;
                    }
                } else if(inData.Season.Equals(Season.SUMMER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            bool inIce = IsIcing(inData, opn);
                            bool insideSP = IsSaturated(inData, opn);

                            if(inIce || insideSP) {
                                double hpT = CalculateHumidityRatio(inData.S_Airflow, inData.S_Temperature, inData.S_RelativeHumidity);
                                double EI19 = CalculateWetEnthalpy(inData, opn);
                                // The summer call swaps the roles: the search starts at the supply
                                // temperature and moves toward the extract temperature.
                                double ei1 = SolveWetBulbTemperature(inData.E_Temperature, inData.S_Temperature, hpT, EI19, currentPressure);
                                return ei1;
                            }
                            return 0;
                        case ExchangerSide.EXTRACT_AIR:
                            return 0;
                    }
                }
                return 0;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns kg/kg after the exchanger. Sides that exchange only sensible heat keep their
        /// inlet humidity ratio. The condensing side, when wet, takes the smaller of the saturation
        /// ratio and the enthalpy-limited ratio.
        /// </summary>
        private double CalculateWaterContentAfterExchanger(InputData inData, ExchangerSide opn) {
            try {
                if(inData.Season.Equals(Season.WINTER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            // The winter supply side is heated with no moisture transfer, so its
                            // water content is unchanged.
                            return CalculateHumidityRatio(inData.S_Airflow, inData.S_Temperature, inData.S_RelativeHumidity);
                        case ExchangerSide.EXTRACT_AIR:
                            bool inIce = IsIcing(inData, opn);
                            bool insideSP = IsSaturated(inData, opn);

                            if(inIce || insideSP) {
                                // Example: 12.5 kJ/kg at 2 °C allows (12.5 - 2.012) ÷ 2504.6 ≈
                                // 0.00419 kg/kg, and the smaller of that and the saturation ratio
                                // is kept.
                                var EF19 = CalculateHumidityRatioAtWetPoint(inData, opn);
                                double EH19 = CalculateWetEnthalpy(inData, ExchangerSide.EXTRACT_AIR);
                                var ei2 = CalculateWetOutletTemperature(inData, ExchangerSide.EXTRACT_AIR);
                                // The ratio cannot exceed saturation at the outlet temperature. It
                                // also cannot exceed what the remaining enthalpy allows at that
                                // temperature.
                                double x_ei_2 = Math.Min(EF19,
                                    (EH19 - 1.006 * ei2) / (2501 + 1.8 * ei2));
                                return x_ei_2;
                            }
                            else
                                return CalculateHumidityRatio(inData.E_Airflow, inData.E_Temperature, inData.E_RelativeHumidity);
                    }
                } else if(inData.Season.Equals(Season.SUMMER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            bool inIce = IsIcing(inData, opn);
                            bool insideSP = IsSaturated(inData, opn);

                            if(inIce || insideSP) {
                                var EG19 = CalculateHumidityRatioAtWetPoint(inData, opn);
                                double EI19 = CalculateWetEnthalpy(inData, ExchangerSide.SUPPLY_AIR);
                                var ei2 = CalculateWetOutletTemperature(inData, ExchangerSide.SUPPLY_AIR);
                                // The same cap as in winter, applied to the summer supply side,
                                // which is the side that condenses.
                                double x_ei_2 = Math.Min(EG19,
                                    (EI19 - 1.006 * ei2) / (2501 + 1.8 * ei2));
                                return x_ei_2;
                            }
                            else
                                return CalculateHumidityRatio(inData.S_Airflow, inData.S_Temperature, inData.S_RelativeHumidity);
                        case ExchangerSide.EXTRACT_AIR:
                            // The summer extract side keeps its inlet humidity ratio.
                            return CalculateHumidityRatio(inData.E_Airflow, inData.E_Temperature, inData.E_RelativeHumidity);
                    }
                }
                return 0;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Example: 1000 gives 2 and 1001 gives 3. The width passed in from the NTU and channel
        /// calculations is the doubled width.
        /// </summary>
        private double GetSectionCount(double abD) {
            try {
                // Section count is the width divided into 500 mm pieces, rounded up. Example: 1200
                // gives 3.
                double c3 = Math.Ceiling(abD / 500.0D);
                return c3;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the flow at inlet conditions in the airflow's units. Example: 1000 m³/h at a
        /// density of 1.2 stays 1000.
        /// </summary>
        private double CalculateActualAirflow(double af, double rh, double t) {
            try {
                double d = CalculateAirDensity(af, t, rh);
                // Scales the standard flow by 1.2 ÷ actual density. Example: density 1.39 at -20
                // °C turns 1000 m³/h into about 863 m³/h.
                double rhoa = af * 1.2 / d;
                return rhoa;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the outlet volume flow: 1.2 × the standard flow, divided by the density at the
        /// outlet temperature and the inlet humidity ratio.
        /// </summary>
        private double CalculateOutletAirflow(InputData inData, ExchangerSide opn) {
            try {
                double af = (opn == ExchangerSide.EXTRACT_AIR) ? inData.E_Airflow : inData.S_Airflow;
                var t = (opn == ExchangerSide.EXTRACT_AIR) ? inData.E_Temperature : inData.S_Temperature;
                var rh = (opn == ExchangerSide.EXTRACT_AIR) ? inData.E_RelativeHumidity : inData.S_RelativeHumidity;


                // The inlet humidity ratio is reused for the outlet, so condensate removal does
                // not change this result.
                double x = CalculateHumidityRatio(af, t, rh);
                // Kelvin value of the final outlet temperature, wet or dry.
                double t1 = GetOutletAbsoluteTemperature(inData, opn);
                // The inlet humidity ratio is combined with the outlet temperature, so this
                // reflects thermal expansion or contraction without any change in water content.
                double p1 = af * 1.2 / ((currentPressure * (1 + x) / (1 + 1.6078 * x)) / (287.055 * t1));
                return p1;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Called by CalculateDrySaturationPressure, which needs the dry outlet temperature in
        /// kelvin.
        /// </summary>
        private double GetDryOutletAbsoluteTemperature(InputData inData, ExchangerSide opn) {
            try {
                var t_ = CalculateDryOutletTemperature(inData, opn);
                double t = 273.15 + t_; 
                return t;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Called by CalculateSaturationPressureAfterExchanger and CalculateOutletAirflow, both of
        /// which need the final outlet temperature in kelvin.
        /// </summary>
        private double GetOutletAbsoluteTemperature(InputData inData, ExchangerSide opn) {
            try {
                var t_ = CalculateOutletTemperature(inData, opn);
                var t = 273.15 + t_;
                return t;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns °C after the exchanger for the given side. When the side freezes or saturates,
        /// the heated side takes the frost-limited temperature and the cooled side the wet-bulb
        /// search result. Otherwise both sides use the dry efficiency.
        /// </summary>
        private double CalculateOutletTemperature(InputData inData, ExchangerSide opn) {
            try {
                // Both flags are computed before the season switch. Freezing or saturation selects
                // the wet temperature path.
                bool sp = IsIcing(inData, opn);
                bool sh = IsSaturated(inData, opn);


                if(inData.Season.Equals(Season.WINTER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            double ts = 0;
                            if(sp || sh) {
                                // On the wet path, the winter supply outlet comes from
                                // CalculateWetInletTemperature, which applies the frost
                                // efficiency.
                                ts = CalculateWetInletTemperature(inData, opn);
                                return ts;
                            }
                            ts = CalculateDryOutletTemperature(inData, opn);
                            return ts;
                        case ExchangerSide.EXTRACT_AIR:
                            double te = 0;
                            if(sp || sh) {
                                te = CalculateWetOutletTemperature(inData, opn);
                                return te;
                            }
                            te = CalculateDryOutletTemperature(inData, opn);
                            return te;
                    }
                } else if(inData.Season.Equals(Season.SUMMER)) {

                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            double ts = 0;
                            if(sp || sh) {
                                // In summer the supply side is the one being cooled, so it takes
                                // the wet outlet search.
                                ts = CalculateWetOutletTemperature(inData, opn);
                                return ts;
                            }
                            ts = CalculateDryOutletTemperature(inData, opn);
                            return ts;
                        case ExchangerSide.EXTRACT_AIR:
                            double te = 0;
                            if(sp || sh) {
                                // The summer extract side is the one being heated, so it takes the
                                // frost-limited temperature.
                                te = CalculateWetInletTemperature(inData, opn);
                                return te;
                            }
                            te = CalculateDryOutletTemperature(inData, opn);
                            return te;
                    }
                }
                return 0;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns % for the heated side and is non-zero only when a wet state applies. The limited
        /// factor is capped at 99 ÷ dry efficiency, so this product stays at or below 99.
        /// </summary>
        private double CalculateFrostEfficiency(InputData inData, ExchangerSide opn) {
            try {
                bool sp = IsIcing(inData, opn);
                bool sh = IsSaturated(inData, opn);

                if(inData.Season.Equals(Season.WINTER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:

                            if(sp || sh) {
                                // Example: a limited factor of 1.05 and a dry efficiency of 80
                                // give 84.
                                double epst = CalculateLimitedFrostFactor(inData, opn);
                                double CI19 = CalculateDryEfficiency(inData, opn);
                                return epst * CI19;
                            }
                            return 0;
                        case ExchangerSide.EXTRACT_AIR:
                            return 0;
                    }
                } else if(inData.Season.Equals(Season.SUMMER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            return 0;
                        case ExchangerSide.EXTRACT_AIR:
                            if(sp || sh) {
                                double epst = CalculateLimitedFrostFactor(inData, opn);
                                double CI19 = CalculateDryEfficiency(inData, opn);
                                return epst * CI19;
                            }
                            return 0;
                    }
                }

                return 0;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns a frost index from the condensing stream's humidity and the dew-point
        /// difference. Negative values are clamped later in CalculateLimitedFrostIndex. Example: φ
        /// = 50 and ΔT = 15 give 1.025 × 0.5 ÷ 24 × (15 - 7) ≈ 0.171.
        /// </summary>
        private double CalculateFrostIndex(InputData inData, ExchangerSide opn) {
            try {
                // Validated temperatures never exceed 40 °C, so the early return of 1 below is
                // never reached from Calculate.
                const double frost_needed_for_cycle_finish = 100;

                if(inData.Season.Equals(Season.WINTER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:

                            if(inData.E_Temperature >= frost_needed_for_cycle_finish) {
                                return 1;
                            }

                            // Example: φ = 40 and ΔT = 10 give 0.0175 × (10 - 10.08), a small
                            // negative value that the limiting step turns into 0.
                            var dewPointDifference = CalculateDewPointDifference(inData);
                            // Frost index from extract relative humidity and dew-point difference:
                            // (1.15 - 0.0025φ)·φ/100 · (1/24) · (ΔT - 0.0028(100-φ)²).
                            var t1 = (-0.0025 * inData.E_RelativeHumidity + 1.15) * inData.E_RelativeHumidity / 100 * ((double)1 / 24) * (dewPointDifference - 0.0028 * Math.Pow(100 - inData.E_RelativeHumidity, 2));
                            return t1;

                        case ExchangerSide.EXTRACT_AIR:
                            return 0;
                    }
                } else if(inData.Season.Equals(Season.SUMMER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            return 0;
                        case ExchangerSide.EXTRACT_AIR:
                            if(inData.E_Temperature >= frost_needed_for_cycle_finish) {
                                return 1;
                            }

                            var dewPointDifference = CalculateDewPointDifference(inData);
                            // The summer index uses the supply humidity, because supply air is the
                            // condensing stream in summer.
                            var t2 = (-0.0025 * inData.S_RelativeHumidity + 1.15) * inData.S_RelativeHumidity / 100 * ((double)1 / 24) * (dewPointDifference - 0.0028 * Math.Pow(100 - inData.S_RelativeHumidity, 2));
                            return t2;
                    }
                }
                return 0;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the frost index clamped to 0..0.25 for the heated side, and 0 for the other
        /// side.
        /// </summary>
        private double CalculateLimitedFrostIndex(InputData inData, ExchangerSide opn) {
            try {
                if(inData.Season.Equals(Season.WINTER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:

                            var t = CalculateFrostIndex(inData, opn);

                            // The index is clamped to 0..0.25. Example: -0.1 becomes 0 and 0.4
                            // becomes 0.25.
                            if(t < 0) {
                                return 0;
                            }
                            return t > 0.25 ? 0.25 : t;
                        case ExchangerSide.EXTRACT_AIR:
                            return 0;
                    }
                } else if(inData.Season.Equals(Season.SUMMER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            return 0;
                        case ExchangerSide.EXTRACT_AIR:

                            var t = CalculateFrostIndex(inData, opn);

                            if(t < 0) {
                                return 0;
                            }
                            return t > 0.25 ? 0.25 : t;
                    }
                }

                return 0;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns a factor on the heated side that is 1 when the limited index is 0. For
        /// efficiencies from 0 to 100 % it is at most 1.25, since the index stops at 0.25. The
        /// other side gets 0.
        /// </summary>
        private double CalculateFrostFactor(InputData inData, ExchangerSide opn) {
            try {
                if(inData.Season.Equals(Season.WINTER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            double CI19 = CalculateDryEfficiency(inData, opn);
                            double epst = CalculateLimitedFrostIndex(inData, opn);
                            // Factor = 1 + (1 - ε³)·index, with ε as a fraction. Example: ε = 0.8
                            // and index 0.25 give 1 + 0.488 × 0.25 = 1.122.
                            double diST = (1 - Math.Pow(CI19 / 100, 3)) * epst + 1;
                            return diST;
                        case ExchangerSide.EXTRACT_AIR:
                            return 0;
                    }
                } else if(inData.Season.Equals(Season.SUMMER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            return 0;
                        case ExchangerSide.EXTRACT_AIR:
                            double CH19 = CalculateDryEfficiency(inData, opn);
                            double eps = CalculateLimitedFrostIndex(inData, opn);
                            double dei = (1 - Math.Pow(CH19 / 100, 3)) * eps + 1;
                            return dei;
                    }
                }

                return 0;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns Pa: the saturation pressure at the condensing stream's inlet temperature, scaled
        /// by its relative humidity. Example: 2339 Pa at 50 % gives 1169.5 Pa.
        /// </summary>
        private double CalculatePartialVaporPressure(InputData inData) {
            try {
                // Winter uses the extract air state and summer the supply air state.
                var af = inData.Season.Equals(Season.WINTER) ? inData.E_Airflow : inData.S_Airflow;
                var f = inData.Season.Equals(Season.WINTER) ? inData.E_RelativeHumidity : inData.S_RelativeHumidity;
                var t = inData.Season.Equals(Season.WINTER) ? inData.E_Temperature : inData.S_Temperature;

                // rho holds a saturation pressure in Pa here.
                double rho = CalculateSaturationPressure(af, t);
                return rho * f / 100;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns °C for the condensing stream's inlet. The branch is chosen by the inlet
        /// temperature, not by the resulting dew point, so air above 0 °C always takes the water
        /// formula.
        /// </summary>
        private double CalculateDewPoint(InputData inData) {
            try {
                var ts = inData.Season.Equals(Season.WINTER) ? inData.E_Temperature : inData.S_Temperature;
                double psc = CalculatePartialVaporPressure(inData);
                // At 0 % humidity the partial pressure is 0 and Math.Log gives negative infinity,
                // so this branch then returns 37.58 - 273.15 = -235.57.
                if(ts > 0) {
                    // Above 0 °C: the inverse of a vapour pressure curve in pascals. Example: 1169
                    // Pa gives about 9.3 °C.
                    return 37.58 - 4042.9 / (Math.Log(psc) - 23.5771) - 273.15;
                }

                // At or below 0 °C the pressure is used in kPa inside the logarithms.
                double td = 6.09 + 12.608 * Math.Log(psc / 1000) + 0.4959 * Math.Pow(Math.Log(psc / 1000), 2);
                // Example: 400 Pa is 0.4 kPa, and ln 0.4 ≈ -0.916 gives 6.09 - 11.55 + 0.42 ≈ -5.0
                // °C.
                return td;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Example: a winter extract dew point of 9.3 and a supply temperature of -10 give 19.3, a
        /// large positive difference that raises the frost index.
        /// </summary>
        private double CalculateDewPointDifference(InputData inData) {
            try {
                // Dew point of one side minus the inlet temperature of the other side. A positive
                // value means the other side is colder than the dew point.
                var ts = inData.Season.Equals(Season.WINTER) ? inData.S_Temperature : inData.E_Temperature;
                double td = CalculateDewPoint(inData);
                return td - ts;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the dry efficiency in %, without the offset that TryCalculate subtracts for
        /// reporting.
        /// </summary>
        private double CalculateDryEfficiency(InputData inData, ExchangerSide opn) {
            try {
                double efs = CalculateEfficiency(inData, opn);
                return 100 * efs;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the frost factor, capped so that factor × dry efficiency stays at or below 99 %.
        /// The non-heated side gets 0.
        /// </summary>
        private double CalculateLimitedFrostFactor(InputData inData, ExchangerSide opn) {
            try {
                if(inData.Season.Equals(Season.WINTER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            double DIST19 = CalculateFrostFactor(inData, opn);
                            double CI19 = CalculateDryEfficiency(inData, opn);
                            // The factor is capped at 99 ÷ dry efficiency, so factor × efficiency
                            // never exceeds 99 %. Example: 90 % gives a cap of 1.1.
                            double UGST19 = 99 / CI19;

                            // With a dry efficiency of 0 the cap is positive infinity, so the
                            // uncapped factor is returned.
                            return (DIST19 >= UGST19) ? UGST19 : DIST19;
                        case ExchangerSide.EXTRACT_AIR:
                            return 0;
                    }
                } else if(inData.Season.Equals(Season.SUMMER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            return 0;
                        case ExchangerSide.EXTRACT_AIR:
                            double DEI19 = CalculateFrostFactor(inData, opn);
                            double CH19 = CalculateDryEfficiency(inData, opn);
                            double UGE19 = 99 / CH19;
                            return (DEI19 >= UGE19) ? UGE19 : DEI19;
                    }
                }

                return 0;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns °C for the heated side after the exchanger under frost limiting. It returns 0 on
        /// the other side and when the side is dry.
        /// </summary>
        private double CalculateWetInletTemperature(InputData inData, ExchangerSide opn) {
            try {
                if(inData.Season.Equals(Season.WINTER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            bool inIce = IsIcing(inData, opn);
                            bool insideSP = IsSaturated(inData, opn);
                            if(inIce || insideSP) {
                                double epts = CalculateFrostEfficiency(inData, opn);

                                // epts is a percentage, hence the division by 100. Example: S=-10,
                                // E=20, epts=85 gives -10 + 0.85 × 30 = 15.5.
                                double tis = inData.S_Temperature + epts * (inData.E_Temperature - inData.S_Temperature) / 100;
                                return tis;
                            }
                            return 0;
                        case ExchangerSide.EXTRACT_AIR:
                            return 0;
                    }
                } else if(inData.Season.Equals(Season.SUMMER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            return 0;
                        case ExchangerSide.EXTRACT_AIR:
                            bool inIce = IsIcing(inData, opn);
                            bool insideSP = IsSaturated(inData, opn);
                            if(inIce || insideSP) {
                                var epte = CalculateFrostEfficiency(inData, opn);
                                // Summer example: E=20, S=30 and epte=80 give 20 + 0.8 × 10 = 28.
                                double tie = inData.E_Temperature + epte * (inData.S_Temperature - inData.E_Temperature) / 100;
                                return tie;
                            }
                            return 0;
                    }
                }
                return 0;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Both sides follow the condensing side's result, and the condensing side does not call
        /// back, so the recursion ends after one hop.
        /// </summary>
        private bool IsSaturated(InputData inData, ExchangerSide opn) {
            try {
                if(inData.Season.Equals(Season.WINTER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            // The receiving side reports saturation whenever the condensing side
                            // does, so both sides switch to the wet path together.
                            return IsSaturated(inData, ExchangerSide.EXTRACT_AIR);
                        case ExchangerSide.EXTRACT_AIR:
                            // Example: 0.0073 kg/kg against a dry-outlet saturation pressure of
                            // 872 Pa at 101325 Pa gives about 135 %, so the side counts as
                            // saturated.
                            double phi_ei_2 = CalculateOutletRelativeHumidity(inData, opn);
                            // Saturated when relative humidity at the dry outlet temperature
                            // exceeds 100 %. Validated temperatures always pass the <200 check.
                            return phi_ei_2 > 100 && inData.E_Temperature < 200;
                    }
                } else if(inData.Season.Equals(Season.SUMMER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            double phi_ei_2 = CalculateOutletRelativeHumidity(inData, opn);
                            return phi_ei_2 > 100 && inData.S_Temperature < 200;
                        case ExchangerSide.EXTRACT_AIR:
                            return IsSaturated(inData, ExchangerSide.SUPPLY_AIR);
                    }
                }
                return false;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return false;
            }
        }

        /// <summary>
        /// Icing is decided on the heated side from the limited frost factor and then mirrored to
        /// the condensing side.
        /// </summary>
        private bool IsIcing(InputData inData, ExchangerSide opn) {
            try {
                if(inData.Season.Equals(Season.WINTER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            // The limited factor depends only on the dry efficiency and on a frost
                            // index built from inlet states, so the icing decision does not depend
                            // on the outcome of the wet path.
                            double psi19 = CalculateLimitedFrostFactor(inData, opn);
                            // Icing is detected when the limited frost factor exceeds 1. With a
                            // dry efficiency below 100 % that means a frost index above 0.
                            return psi19 > 1;
                        case ExchangerSide.EXTRACT_AIR:
                            // Mirrors the supply side's result, so both winter sides take the same
                            // path.
                            bool inIce = IsIcing(inData, ExchangerSide.SUPPLY_AIR);
                            return inIce;
                    }
                } else if(inData.Season.Equals(Season.SUMMER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            bool inIce = IsIcing(inData, ExchangerSide.EXTRACT_AIR);
                            return inIce;
                        case ExchangerSide.EXTRACT_AIR:
                            double psi19 = CalculateLimitedFrostFactor(inData, opn);
                            return psi19 > 1;
                    }
                }
                return false;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns % with no clamp. Values above 100 mark saturation.
        /// </summary>
        private double CalculateOutletRelativeHumidity(InputData inData, ExchangerSide opn) {
            try {
                double af = (opn == ExchangerSide.EXTRACT_AIR) ? inData.E_Airflow : inData.S_Airflow;
                var t = (opn == ExchangerSide.EXTRACT_AIR) ? inData.E_Temperature : inData.S_Temperature;
                var rh = (opn == ExchangerSide.EXTRACT_AIR) ? inData.E_RelativeHumidity : inData.S_RelativeHumidity;

                // Inlet humidity ratio of the requested side, in kg/kg.
                double x = CalculateHumidityRatio(af, t, rh);
                // The divisor below is the saturation pressure at the dry outlet temperature, and
                // the multiplier is the current barometric pressure.
                double T = CalculateDrySaturationPressure(inData, opn);
                double psd = currentPressure;
                // Inlet humidity ratio against saturation pressure at the dry outlet temperature.
                // The result can exceed 100, which is exactly what IsSaturated tests for.
                double phi = 100 * (x * psd / (x + 0.62198) / T);
                return phi;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns Pa at the dry outlet temperature, using the same two formulas as
        /// CalculateSaturationPressure. The branch follows the dry outlet temperature in °C.
        /// </summary>
        private double CalculateDrySaturationPressure(InputData inData, ExchangerSide opn) {
            try {
                var t = CalculateDryOutletTemperature(inData, opn);
                double T = GetDryOutletAbsoluteTemperature(inData, opn);
                if(t > 0) {
                    double t1 = -T / VaporPressureCoefE;
                    double t2 = -VaporPressureCoefG / T;
                    double psd = VaporPressureCoefA - VaporPressureCoefB / T - VaporPressureCoefC * Math.Log10(T)
                            - VaporPressureCoefD * Math.Pow(10.0, t1)
                            + VaporPressureCoefF * Math.Pow(10.0, t2);
                    return DefaultPressure * Math.Pow(10, psd);

                }

                double ps_sn = -VaporPressureCoefH - VaporPressureCoefI / T + VaporPressureCoefJ * Math.Log10(T) - T / VaporPressureCoefK;
                return DefaultPressure * Math.Pow(10, ps_sn);
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns °C assuming no condensation or frost. The efficiency is a fraction here, not a
        /// percentage.
        /// </summary>
        private double CalculateDryOutletTemperature(InputData inData, ExchangerSide opn) {
            try {
                var start = (opn == ExchangerSide.EXTRACT_AIR) ? inData.E_Temperature : inData.S_Temperature;
                var end = (opn == ExchangerSide.EXTRACT_AIR) ? inData.S_Temperature : inData.E_Temperature;

                // The efficiency is specific to the side, because the capacity ratio differs
                // between the two sides.
                double et = CalculateEfficiency(inData, opn);

                // The outlet temperature moves from the own inlet toward the other inlet by the
                // fractional efficiency. Example: S=-10, E=20, 0.8 gives a supply outlet of 14.
                double t = start + et * (end - start);
                return t;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the Prandtl number as a quadratic in the mean temperature in °C.
        /// </summary>
        private double CalculatePrandtlNumber(InputData inData, ExchangerSide opn) {
            try {
                double T = CalculateMeanTemperature(inData, opn);
                // Example: at 20 °C, 0.00028 - 0.004 + 0.718 = 0.714.
                double A = 0.0000007 * Math.Pow(T, 2) - 0.0002 * T + 0.718;
                return A;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// The mean temperature is in °C, not kelvin.
        /// </summary>
        private double CalculateKinematicViscosity(InputData inData, ExchangerSide opn) {
            try {
                var T = CalculateMeanTemperature(inData, opn);
                // Result in m²/s. Example: 20 °C gives (1.866 + 13.748)e-6 ≈ 15.6e-6.
                double ny = (0.0933 * T + 13.748) * Math.Pow(10, -6);
                return ny;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Uses the channel velocity of this side's actual airflow with the doubled width.
        /// </summary>
        private double CalculateReynoldsNumber(InputData inData, ExchangerSide opn) {
            try {
                double ar = (opn == ExchangerSide.EXTRACT_AIR) ? inData.E_Airflow : inData.S_Airflow;
                var t = (opn == ExchangerSide.EXTRACT_AIR) ? inData.E_Temperature : inData.S_Temperature;
                var rh = (opn == ExchangerSide.EXTRACT_AIR) ? inData.E_RelativeHumidity : inData.S_RelativeHumidity;

                // Velocity in m/s through the channel cross-section.
                double Ur = CalculateChannelVelocity(ar, rh, t, inData.Type, inData.Width);
                double k3600 = GetChannelHeight();
                double lambda = CalculateKinematicViscosity(inData, opn);
                // The channel height is in mm and is divided by 1000 to get metres. Example: 2 m/s
                // × 0.0036 ÷ 15.6e-6 ≈ 462.
                double dRe = Ur * k3600 / 1000 / lambda;
                return dRe;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the laminar Nusselt number.
        /// </summary>
        private double CalculateLaminarNusselt(InputData inData, ExchangerSide opn) {
            try {
                double Ai = CalculatePrandtlNumber(inData, opn);
                double Re = CalculateReynoldsNumber(inData, opn);
                double k3600 = GetChannelHeight();
                // 250 is used as the channel length scale, in the same mm as the 3.6 height.
                double Nui = Math.Pow(336 + (28.6 * Re * Ai * (k3600 / 250)), 0.333333);
                // Example: Re 462 and Pr 0.714 give 336 + 28.6 × 462 × 0.714 × 0.0144 ≈ 471.9,
                // whose cube root is about 7.78.
                return Nui;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the turbulent Nusselt number. It turns negative when Re^0.86 is below 100, that
        /// is below a Reynolds number of about 212, and the squaring in CalculateNusselt removes
        /// the sign.
        /// </summary>
        private double CalculateTurbulentNusselt(InputData inData, ExchangerSide opn) {
            try {
                double Re = CalculateReynoldsNumber(inData, opn);
                double A = CalculatePrandtlNumber(inData, opn);
                // Example: Re = 462 gives 462^0.86 ≈ 195, so 0.027 × 95 × 0.714^0.4 ≈ 2.24.
                double NuT = 0.027 * (Math.Pow(Re, 0.86) - 100) * Math.Pow(A, 0.4);
                return NuT;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns a fixed value that does not depend on any input.
        /// </summary>
        private double CalculateShapeFactor() {
            try {
                // The square root of 0.2333 is about 0.483. It is applied as a multiplier on the
                // combined Nusselt number.
                const double phi = 0.23333333333333334;
                double psi = Math.Pow(phi, (double)1 / 2);
                return psi;
            } catch(Exception) {

                throw;
            }
        }

        /// <summary>
        /// Wraps CalculateShapeFactor, which rethrows. This catch reports the exception and returns
        /// 0.
        /// </summary>
        private double GetShapeFactor() {
            try {
                double psi = CalculateShapeFactor();
                return psi;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the combined Nusselt number used for the film coefficient.
        /// </summary>
        private double CalculateNusselt(InputData inData, ExchangerSide opn) {
            try {
                double k3600 = GetChannelHeight();
                double psi = GetShapeFactor();
                double Nui = CalculateLaminarNusselt(inData, opn);
                double NuT = CalculateTurbulentNusselt(inData, opn);
                double x = Math.Pow(Nui, 2) + Math.Pow(NuT, 2);
                // The laminar and turbulent parts are combined as a root sum of squares, then
                // multiplied by the length-ratio term and the shape factor.
                double alpha = Math.Pow(x, 0.5) * (1 + Math.Pow((k3600 / 250), 0.6666)) * psi;
                // Example: 7.78 and 2.24 combine to about 8.09, which times 1.059 and 0.483 gives
                // about 4.14.
                return alpha;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns °C, and the same value for either side.
        /// </summary>
        private double CalculateMeanTemperature(InputData inData, ExchangerSide opn) {
            try {
                var start = (opn == ExchangerSide.EXTRACT_AIR) ? inData.E_Temperature : inData.S_Temperature;
                // Both sides get the mean of both inlets. Example: S=-10 and E=20 give 5 for
                // each.
                double Tm = start + ((opn == ExchangerSide.EXTRACT_AIR) ? -0.5 : 0.5) * (inData.E_Temperature - inData.S_Temperature);
                return Tm;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the thermal conductivity of air at the mean temperature.
        /// </summary>
        private double CalculateThermalConductivity(InputData inData, ExchangerSide opn) {
            try {
                double Tm = CalculateMeanTemperature(inData, opn);
                // Result in W/(m·K). Example: 20 °C gives 0.0256.
                return (0.0748 * Tm + 24.083) * Math.Pow(10, -3);
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// The try block only wraps a constant.
        /// </summary>
        private double GetChannelHeight() {
            try {
                // The channel height is 3.6 mm. It is used in the Reynolds, Nusselt and heat
                // transfer calculations.
                return 3.6;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the film coefficient in W/(m²·K). Example: 4.14 × 0.0256 ÷ 0.0036 ≈ 29.4.
        /// </summary>
        private double CalculateHeatTransferCoefficient(InputData inData, ExchangerSide opn) {
            try {
                double w1 = CalculateNusselt(inData, opn);
                double rhoCp = CalculateThermalConductivity(inData, opn);
                double k3600 = GetChannelHeight();
                // Result in W/(m²·K): Nusselt number × conductivity ÷ channel height in metres.
                double rY = w1 * rhoCp / (k3600 / 1000);
                return rY;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Both branches combine the supply and extract coefficients, so the result is the same
        /// whichever side is passed. Seasons other than winter and summer give 0.
        /// </summary>
        private double CalculateOverallHeatTransferCoefficient(InputData inData, ExchangerSide opn) {
            try {
                if(inData.Season.Equals(Season.WINTER)) {
                    double alpha_st = CalculateHeatTransferCoefficient(inData, ExchangerSide.SUPPLY_AIR);
                    double alpha_et = CalculateHeatTransferCoefficient(inData, ExchangerSide.EXTRACT_AIR);
                    // Overall coefficient from the two film coefficients in series plus a fixed
                    // wall resistance of about 9.09e-7 m²K/W.
                    double K = 1d / (1d / alpha_st + 1d / alpha_et + 0.00000090909090909090903);
                    return K;
                } else if(inData.Season.Equals(Season.SUMMER)) {
                    double alpha_st = CalculateHeatTransferCoefficient(inData, ExchangerSide.SUPPLY_AIR);
                    double alpha_et = CalculateHeatTransferCoefficient(inData, ExchangerSide.EXTRACT_AIR);
                    double K = 1 / (1 / alpha_st + 1 / alpha_et + 0.00000090909090909090903);
                    return K;
                }
                return 0;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }

        }

        /// <summary>
        /// Returns the number of transfer units for a side. In winter the supply side takes it from
        /// the empirical efficiency factor and the extract side from the overall coefficient and
        /// plate area. In other seasons the roles swap.
        /// </summary>
        private double CalculateNtu(InputData inData, ExchangerSide opn) {
            try {
                if(inData.Season.Equals(Season.WINTER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            // Example: a factor of 0.803 gives 1 ÷ (1.2453 - 1) ≈ 4.08.
                            double Ur0 = CalculateEfficiencyFactor(inData.S_Airflow, inData.S_RelativeHumidity, inData.S_Temperature, inData.Type, inData.Width);
                            // NTU = U/(1-U), taken from the efficiency factor. Example: U = 0.8
                            // gives 4. U must stay below 1.
                            double NTU = 1 / ((1 / Ur0) - 1);
                            return NTU;
                        case ExchangerSide.EXTRACT_AIR:
                            double K = CalculateOverallHeatTransferCoefficient(inData, opn);
                            // Sections are counted in 500 mm steps across the doubled width.
                            double k15 = GetSectionCount(inData.Width);
                            // The heat capacity rate is rounded to 0.1 W/K before it is used as
                            // the divisor.
                            double ar_rho = Math.Round(CalculateHeatCapacityRate(inData.E_Airflow, inData.E_RelativeHumidity, inData.E_Temperature), 1);
                            // Plate count per section in mm: half of the section width minus 22,
                            // rounded. Example: width 1000 with 2 sections gives 239.
                            double G = ((inData.Width / k15) - 22) / 2;
                            // K × sections × plates × 0.0625 m² (250 mm squared) ÷ the heat
                            // capacity rate rounded to 0.1 W/K.
                            double Ai = K * 1 * k15 * System.Math.Round(G) * (System.Math.Pow(250, 2) / System.Math.Pow(1000, 2)) / ar_rho;
                            // Example: K 14.7, 2 sections, 239 plates and 337 W/K give 14.7 × 2 ×
                            // 239 × 0.0625 ÷ 337 ≈ 1.30.
                            return Ai;
                    }
                } else {
                    // Every season other than winter lands here, not only summer.
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            double K = CalculateOverallHeatTransferCoefficient(inData, opn);
                            double k15 = GetSectionCount(inData.Width);
                            double ar_rho = Math.Round(CalculateHeatCapacityRate(inData.S_Airflow, inData.S_RelativeHumidity, inData.S_Temperature), 1);
                            double G = ((inData.Width / k15) - 22) / 2;
                            double Ai = K * 1 * k15 * System.Math.Round(G) * (System.Math.Pow(250, 2) / System.Math.Pow(1000, 2)) / ar_rho;
                            return Ai;

                        case ExchangerSide.EXTRACT_AIR:
                            double Ur1 = CalculateEfficiencyFactor(inData.E_Airflow, inData.E_RelativeHumidity, inData.E_Temperature, inData.Type, inData.Width);
                            double NTU = 1 / ((1 / Ur1) - 1);
                            return NTU;
                    }
                }
                return 0;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns a dimensionless factor that stays below 1 for channel velocities above about
        /// 0.05 m/s. At lower speeds it reaches 1, and the NTU expression in CalculateNtu then has
        /// a zero or negative denominator.
        /// </summary>
        private double CalculateEfficiencyFactor(double af, double phi, double t, Dimension type, double width) {
            try {
                double roc = CalculateChannelVelocity(af, phi, t, type, width);
                // No type in the constructor's catalogue is below 25, so delta15 is 1 for all of
                // them.
                double delta15 = (type.TypeNumber < 25) ? 0.99d : 1d;
                // Example: roc = 2 m/s gives 0.973 × 86 × 2^-0.06 / 100 ≈ 0.803.
                double U = 0.973 * (86 * Math.Pow(roc, -0.06) / 100 * delta15);
                return U;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns m/s in the channels, from the actual airflow, the type's outer height and the
        /// width less any per-section deductions.
        /// </summary>
        private double CalculateChannelVelocity(double af, double phi, double t, Dimension type, double width) {
            try {
                double rho = CalculateActualAirflow(af, phi, t);

                // Sections are counted on the width passed in, which TryCalculate has doubled.
                double k15 = GetSectionCount(width);

                // Types numbered 80 and up lose 5 mm of width per section, and types below 25 lose
                // 10 mm per section.
                double abq = (type.TypeNumber < 80) ? 0 : 5 * k15;

                double kb2 = (type.TypeNumber < 25) ? 10 * k15 : 0;

                // 0.45 of the outer height × usable width, both in mm converted to m, forms the
                // flow area. m³/h ÷ m² ÷ 3600 then gives m/s.
                double roc = rho / (0.45 * (type.OuterHeight / 1000) * (width - abq - kb2) / 1000) / 3600;

                return roc;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the counterflow effectiveness as a fraction. The winter supply side and the
        /// summer extract side use their own ratio and NTU in the formula. The other side scales
        /// that result.
        /// </summary>
        private double CalculateEffectiveness(InputData inData, ExchangerSide opn) {
            try {
                // Both values are computed before the season check, so they are evaluated even on
                // the side that only scales the mirrored result.
                double roa = CalculateCapacityRatio(inData, opn);
                double NTU = CalculateNtu(inData, opn);


                if(inData.Season.Equals(Season.WINTER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:

                            // At a capacity ratio of exactly 1 the general formula is 0/0, so the
                            // balanced-flow form NTU/(1+NTU) is used instead.
                            if(roa == 1) {
                                return NTU / (1 + NTU);
                            }

                            double t = System.Math.Exp(-(1 - roa) * NTU);
                            double t1 = System.Math.Exp(-(1 - roa) * NTU);

                            // Example: ratio 0.9 and NTU 4 give e^-0.4 ≈ 0.670, and (1 - 0.670) ÷
                            // (1 - 0.603) ≈ 0.831.
                            double ibt = (1 - t) / (1 - roa * t1);
                            return ibt;
                        case ExchangerSide.EXTRACT_AIR:
                            // Example: a supply effectiveness of 0.831 and an extract ratio of
                            // 1.111 give the extract side about 0.923.
                            double rouwbt = CalculateEffectiveness(inData, ExchangerSide.SUPPLY_AIR);
                            // The other side's effectiveness is scaled by the capacity ratio, as
                            // energy balance requires.
                            return rouwbt * roa;
                    }
                } else if(inData.Season.Equals(Season.SUMMER)) {
                    switch(opn) {
                        case ExchangerSide.SUPPLY_AIR:
                            double rouwbt = CalculateEffectiveness(inData, ExchangerSide.EXTRACT_AIR);
                            return rouwbt * roa;
                        case ExchangerSide.EXTRACT_AIR:
                            if(roa == 1) {
                                return NTU / (1 + NTU);
                            }
                            double t = System.Math.Exp(-(1 - roa) * NTU);
                            double t1 = System.Math.Exp(-(1 - roa) * NTU);

                            double ibc = (1 - t) / (1 - roa * t1);

                            return ibc;
                    }
                }
                // Seasons other than winter and summer give 0.
                return 0;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the dry temperature efficiency as a fraction. CalculateDryOutletTemperature uses
        /// it directly, and CalculateDryEfficiency multiplies it by 100.
        /// </summary>
        private double CalculateEfficiency(InputData inData, ExchangerSide opn) {
            try {
                double roa = CalculateCapacityRatio(inData, opn);
                double ibt = CalculateEffectiveness(inData, opn);

                // At a ratio of exactly 1 the formula below divides by zero, so a fixed 0.9999 is
                // returned.
                if(roa == 1) {
                    return 0.9999;
                }

                // Converts effectiveness and capacity ratio into the temperature efficiency used
                // by CalculateDryOutletTemperature. The power of 1 leaves the value unchanged.
                double eta = 1 - (roa - 1) / (roa - Math.Pow((1 - roa * ibt) / (1 - ibt), 1));
                // When the ratio is not 1 and ibt is not 1, this expression reduces algebraically
                // to ibt. Example: ratio 0.9 and ibt 0.831 give 1 - (-0.1) ÷ (0.9 - 1.492) ≈
                // 0.831.
                return eta;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns kg/h of moist air. The density cancels between the actual flow and the density,
        /// so the result is 1.2 × airflow up to rounding: 1000 m³/h gives 1200 kg/h.
        /// </summary>
        private double CalculateMassFlow(double af, double rh, double t) {
            try {
                double q_v = CalculateActualAirflow(af, rh, t);
                double c = CalculateAirDensity(af, t, rh);
                return q_v * c;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        private double CalculateDryAirMassFlow(double af, double rh, double t) {
            try {
                double m = CalculateMassFlow(af, rh, t);
                double x = CalculateHumidityRatio(af, t, rh);
                // Example: 1200 kg/h at 0.00726 kg/kg gives about 1191.4 kg/h of dry air.
                return m / (1 + x);
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the vapour part of the moist-air mass flow in kg/h. Exceptions are rethrown to
        /// the caller's handler.
        /// </summary>
        private double CalculateVaporMassFlow(double af, double rh, double t) {
            try {
                double m = CalculateMassFlow(af, rh, t);
                double mv = CalculateDryAirMassFlow(af, rh, t);
                // Example: 1200 - 1191.4 ≈ 8.6 kg/h.
                double ma = m - mv;
                return ma;
            } catch(Exception) {
                throw;
            }
        }

        /// <summary>
        /// Returns kJ/(kg·K), which works out to (1.006 + 1.8x) ÷ (1 + x). Example: 0.00726 kg/kg
        /// gives about 1.0117.
        /// </summary>
        private double CalculateSpecificHeat(double af, double rh, double t) {
            try {
                double rho = CalculateMassFlow(af, rh, t);
                double mv = CalculateDryAirMassFlow(af, rh, t);
                double ma = CalculateVaporMassFlow(af, rh, t);
                // Mass-weighted specific heat in kJ/(kg·K): 1.006 for dry air and 1.8 for vapour.
                return (1.006 * mv + 1.8 * ma) / rho;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns W/K for one stream.
        /// </summary>
        private double CalculateHeatCapacityRate(double af, double rh, double t) {
            try {
                double m = CalculateMassFlow(af, rh, t);
                double cp = CalculateSpecificHeat(af, rh, t);
                // kg/h × kJ/(kg·K) ÷ 3.6 gives W/K. Example: 1200 kg/h at 1.01 gives about 337
                // W/K.
                return m * cp / 3.6;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// With equal airflows the ratio differs from 1 only through the specific heats. Example:
        /// cp 1.0117 on supply and 1.010 on extract give about 1.0017 for the supply side.
        /// </summary>
        private double CalculateCapacityRatio(InputData inData, ExchangerSide opn) {
            try {
                double m_rouvs = CalculateHeatCapacityRate(inData.S_Airflow, inData.S_RelativeHumidity, inData.S_Temperature);
                double m_roev = CalculateHeatCapacityRate(inData.E_Airflow, inData.E_RelativeHumidity, inData.E_Temperature);
                // Supply over extract for the supply side, and the inverse for the extract side.
                return (opn == ExchangerSide.SUPPLY_AIR) ? m_rouvs / m_roev : m_roev / m_rouvs;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns kJ/kg for an inlet state.
        /// </summary>
        private double CalculateInletEnthalpy(double af, double t, double rh) {
            try {
                double x = CalculateHumidityRatio(af, t, rh);
                // Result in kJ/kg, with x in kg/kg.
                return 1.006 * t + x * (2501 + 1.8 * t);
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns kg/m³ at the inlet state and currentPressure.
        /// </summary>
        private double CalculateAirDensity(double af, double t, double rh) {
            try {
                double T = ToKelvin(t);
                double x = CalculateHumidityRatio(af, t, rh);
                // Moist-air density in kg/m³. 287.055 is the dry-air gas constant. Example: dry
                // air at 20 °C gives 101325 ÷ (287.055 × 293.15) ≈ 1.204.
                return currentPressure * (1 + x) / (1 + 1.6078 * x) / (287.055 * T);
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns kg/kg. The partial pressure is the saturation pressure scaled by the relative
        /// humidity in %.
        /// </summary>
        private double CalculateHumidityRatio(double af, double t, double rh) {
            try {
                double ps = CalculateSaturationPressure(af, t);
                // Example: 20 °C with ps ≈ 2339 Pa at 50 % gives 0.62198 × 1169.5 ÷ 100155.5 ≈
                // 0.00726 kg/kg.
                return 0.62198 * (ps * rh / 100 / (currentPressure - ps * rh / 100));
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns Pa. The branch follows the temperature in °C, so exactly 0 °C uses the ice
        /// formula.
        /// </summary>
        private double CalculateSaturationPressure(double af, double t) {
            try {
                double T = ToKelvin(t);
                var T_ = Math.Log10(T);
                // Above 0 °C the formula over water, else the one over ice.
                if(t > 0) {
                    double t1 = -T / VaporPressureCoefE;
                    double t2 = -VaporPressureCoefG / T;
                    double ps = (VaporPressureCoefA - VaporPressureCoefB / T - VaporPressureCoefC * T_
                                - VaporPressureCoefD * Math.Pow(10, t1)
                                + VaporPressureCoefF * Math.Pow(10, t2));
                    return DefaultPressure * Math.Pow(10, ps);
                }

                // This ice-branch expression is repeated in CalculateDrySaturationPressure,
                // CalculateSaturationPressureAfterExchanger and CalculateSaturatedVaporPressure,
                // so they all follow the same coefficients.
                var ps_1 = -VaporPressureCoefH - VaporPressureCoefI / T + VaporPressureCoefJ * T_ - T / VaporPressureCoefK;
                return DefaultPressure * Math.Pow(10, ps_1);
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Adds 273.15 with no range check.
        /// </summary>
        private double ToKelvin(double StandartTemperature) {
            return StandartTemperature + 273.15;
        }

        public void Dispose() {
            // This only requests a garbage collection. The instance keeps its state and can still
            // be used afterwards.
            GC.Collect();
        }

        /// <summary>
        /// Lowers the temperature until the enthalpy of the air reaches the target enthalpy
        /// </summary>
        /// <param name="startTemperature">Start air temperature</param>
        /// <param name="finalTemperature">Final air temperature</param>
        /// <param name="humidityRatio">Humidity ratio at the final air temperature</param>
        /// <param name="targetEnthalpy">Target enthalpy</param>
        /// <param name="pressure">Barometric pressure</param>
        /// <returns>Calculated temperature</returns>
        public double SolveWetBulbTemperature(double startTemperature, double finalTemperature, double humidityRatio, double targetEnthalpy, double pressure) {
            // Starts at finalTemperature with humidityRatio and moves toward lower enthalpy until
            // it reaches targetEnthalpy. The loop has no iteration limit and ends only when the
            // enthalpy reaches the target.
            try {

                // The start point counts as saturated when its humidity ratio already exceeds
                // saturation. Temperatures of 100 °C and above never count.
                double saturatedRatio = CalculateHumidityRatioAtSaturation(finalTemperature, 100, pressure);
                bool isSaturated = ((finalTemperature < 100) && (humidityRatio > saturatedRatio));

                // step is the fraction of the way from finalTemperature to startTemperature. It is
                // not capped at 1, so the unsaturated path can run past startTemperature.
                double step = 0;
                // The straight-line path ends at saturation at startTemperature, not at the
                // humidity of any given state at that temperature.
                double startSaturatedRatio = CalculateHumidityRatioAtSaturation(startTemperature, 100, pressure);
                double temperature = finalTemperature;
                double ratio = humidityRatio;
                // If the start enthalpy is already at or below the target, the loop is skipped and
                // finalTemperature is returned unchanged.
                double enthalpy = CalculateEnthalpyAtState(temperature, ratio, pressure);
                // If the target is at or above the start enthalpy, the loop body never runs.
                while(enthalpy > targetEnthalpy) {
                    if(!isSaturated) {
                        // While unsaturated, the state moves in 1 % steps along the straight line
                        // toward startTemperature and saturation at that temperature.
                        temperature = finalTemperature - step * (finalTemperature - startTemperature);
                        ratio = humidityRatio - step * (humidityRatio - startSaturatedRatio);
                        // Each pass moves 1 % of the distance, so 100 passes reach
                        // startTemperature.
                        step += 0.01;
                        isSaturated = ((temperature < 100) && (ratio > CalculateHumidityRatioAtSaturation(temperature, 100, pressure)));
                    } else {
                        // Once saturated, the state follows the saturation curve downward in 0.05
                        // K steps.
                        temperature -= 0.05;
                        // In the saturated branch the ratio is reset to saturation at each new
                        // temperature, so any excess water from the straight-line phase is
                        // dropped.
                        ratio = CalculateHumidityRatioAtSaturation(temperature, 100, pressure);
                    }
                    enthalpy = CalculateEnthalpyAtState(temperature, ratio, pressure);

                }
                // The result is the first temperature whose enthalpy is at or below the target, so
                // it can overshoot by up to one step.
                return temperature;
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns % with no clamp. Example: 0.0073 kg/kg at 20 °C, with 2339 Pa saturation
        /// pressure, gives about 50 %.
        /// </summary>
        public double CalculateRelativeHumidityFromRatio(double temperature, double humidityRatio, double pressure) {
            try {
                // Relative humidity in %, from the humidity ratio in kg/kg and pressure in Pa.
                return 100 * (humidityRatio * pressure) / (0.62198 + humidityRatio) / CalculateSaturatedVaporPressure(temperature, pressure);
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns Pa for a temperature in °C, using the water formula above 0 °C and the ice
        /// formula at or below it.
        /// </summary>
        public double CalculateSaturatedVaporPressure(double temperature, double pressure) {
            try {
                double G = temperature;
                double F = G + 273.15;
                if(G > 0) {
                    double variable = VaporPressureCoefA - VaporPressureCoefB / F - VaporPressureCoefC * Math.Log10(F) - VaporPressureCoefD * Math.Pow(10, -(F / VaporPressureCoefE)) + VaporPressureCoefF * Math.Pow(10, -(VaporPressureCoefG / F));
                    return DefaultPressure * Math.Pow(10, variable);
                } else {
                    double variable = (-VaporPressureCoefH - VaporPressureCoefI / F + VaporPressureCoefJ * Math.Log10(F) - F / VaporPressureCoefK);
                    return DefaultPressure * Math.Pow(10, variable);
                }

            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns kg/kg at the given relative humidity. Example: 100 % at 20 °C, with 2339 Pa and
        /// 101325 Pa, gives about 0.0147 kg/kg.
        /// </summary>
        public double CalculateHumidityRatioAtSaturation(double temperature, double relativeHumidity, double pressure) {
            try {
                double partialPressure = (relativeHumidity / 100) * CalculateSaturatedVaporPressure(temperature, pressure);
                // Humidity ratio in kg/kg at the given relative humidity. Callers pass 100 to get
                // the saturation ratio.
                return 0.62198 * partialPressure / (pressure - partialPressure);
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns kJ/kg. Water above saturation is counted as liquid at or above 0 °C and as ice
        /// below 0 °C.
        /// </summary>
        public double CalculateEnthalpyAtState(double temperature, double humidityRatio, double pressure) {
            try {
                double ratio = humidityRatio;
                // Saturation is found at the given pressure. A ratio exactly at saturation takes
                // the supersaturated branches, where the excess term is 0.
                double saturatedRatio = CalculateHumidityRatioAtSaturation(temperature, 100, pressure);
                // Unsaturated air, or anything at 100 °C and above, uses the ordinary moist-air
                // enthalpy.
                if((temperature >= 100) || (ratio < saturatedRatio)) {
                    return 1.006 * temperature + ratio * (2501 + 1.8 * temperature);
                }
                if(temperature >= 0) {
                    // 4.19 kJ/(kg·K) is the specific heat of liquid water, so the excess water
                    // adds only its sensible heat.
                    return 1.006 * temperature + saturatedRatio * (2501 + 1.8 * temperature) + (ratio - saturatedRatio) * 4.19 * temperature;
                }
                // 2.05 is the specific heat of ice and 334 kJ/kg the heat of fusion. Example: at
                // -5 °C, 0.0005 kg/kg of excess water adds 0.0005 × (-10.25 - 334) ≈ -0.172.
                return 1.006 * temperature + saturatedRatio * (2501 + 1.8 * temperature) + (ratio - saturatedRatio) * (2.05 * temperature - 334);
            } catch(Exception ex) {
                this.RaiseException(ex);
                return 0;
            }
        }
    }
}
