/*
 * Computes performance figures for a catalogue of counterflow plate heat-exchanger models from a
 * supply and an exhaust air state: outlet temperatures and humidity, efficiencies, pressure drops,
 * condensation, heat recovery, block layout, weight, price and licence. The public Calculate
 * overloads copy the input into an SI object by reflection, run Compute, then convert the result
 * back to the caller's units. Compute validates, sizes the bypass before the block layout and
 * converts airflow once. It then calls private formulas that recompute one another rather than
 * cache results. The stored barometric pressure is the shared state that every density and
 * humidity formula reads. Most formulas catch their own exceptions, raise OnExceptionCatched and
 * return 0 or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using DALBEBEX.Helper.Converter;
using DALBEBEX.Enums;
using DALBEBEX.Helper.Converter.Enums;
using DALBEBEX.Abstracts;
using HeatExchange;

namespace CounterflowCombi
{
    /// <summary>
    /// COM-visible calculator whose events are exposed through ICounterflowCombiCalculator. All
    /// calculations keep SI values internally and convert only at the public boundary.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(DALBEBEX.Abstracts.ICounterflowCombiCalculator))]
    [Guid("DA877729-5751-4523-82BF-2AB5D8E3CFFE")]
    sealed class CounterflowCombiCalculator : DALBEBEX.Abstracts.ICounterflowCombiCalculator, IDisposable
    {
        #region Field
        /// <summary>
        /// Resolves message codes to message objects for SendMessage. If a code has no entry,
        /// SendMessage returns null and raises no event, and Compute's validation steps hand that
        /// null straight back to Calculate.
        /// </summary>
        readonly MessageCatalog.MessageRegistry messageRegistry;
        /// <summary>
        /// Unit converter shared with every model, which receives it in the constructor. Get(type)
        /// yields the unit the user has currently chosen for a quantity and Get(type, SI) gives the
        /// SI unit. The public limit properties and both reflective copies in Calculate therefore
        /// read the current choice each time rather than a stored one.
        /// </summary>
        readonly DALBEBEX.Helper.Converter.PhysicalQuantitiesProvider quantitiesProvider;
        /// <summary>
        /// Held in pascal. Every humidity and density formula scales by it; the saturation pressure
        /// depends on the temperature alone.
        /// </summary>
        double barometricPressure;
        /// <summary>
        /// Catalogue built once in the constructor and not changed afterwards by this class.
        /// Compute finds a model by Number through the Models property, so each lookup copies the
        /// list into a new array; the array elements are the same model instances held here.
        /// </summary>
        readonly List<DALBEBEX.Entities.EvneTiaModel> models;
        /// <summary>
        /// Not readonly. The constructor assigns it, and the LicenseProvider property recreates it
        /// only when it is null. GetLicense and GetPricePerBlock use the field directly, so they
        /// see whatever instance the constructor or the property last stored.
        /// </summary>
        Licensing.CounterflowCombiLicenceProvider licenceProvider;
        /// <summary>
        /// Backing delegates of the four events. They are written only through the Interlocked
        /// loops in the add and remove accessors, and each Raise method reads one once into a
        /// local, so a handler list is never seen half-updated.
        /// </summary>
        DALBEBEX.Entities.CalculationCompletedEventHandler calculationCompleted;
        DALBEBEX.Entities.ExceptionCatchedEventHandler exceptionCatched;
        DALBEBEX.Entities.MessageSentEventHandler messageSent;
        DALBEBEX.Entities.BarometricPressureChangedEventHandler barometricPressureChanged;

        #endregion

        #region Properties
        /// <summary>
        /// Pressure limits in pascal: 101325 standard, 108257 maximum, 36930 minimum.
        /// ChangeBarometricPressure checks against the same figures.
        /// </summary>
        public PhysicalQuantity BarometricPressure
        {
            // Converts the stored pascal value to the user's current pressure unit on each read,
            // so the returned quantity follows a change of unit system even when the pressure
            // itself has not changed.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return quantitiesProvider.ConvertToPhysicalQuantity(quantitiesProvider.PASCAL, quantitiesProvider.Get(PhysicalQuantityType.PRESSURE), barometricPressure); }
        }
        /// <summary>
        /// ChangeBarometricPressure compares its newly stored quantity against this one to tell
        /// subscribers whether the standard 101325 Pa is in force.
        /// </summary>
        public PhysicalQuantity StandardBarometricPressure
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return quantitiesProvider.ConvertToPhysicalQuantity(quantitiesProvider.PASCAL, quantitiesProvider.Get(PhysicalQuantityType.PRESSURE), 101325); }
        }
        public PhysicalQuantity MaximumBarometricPressure
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return quantitiesProvider.ConvertToPhysicalQuantity(quantitiesProvider.PASCAL, quantitiesProvider.Get(PhysicalQuantityType.PRESSURE), 108257); }
        }
        public PhysicalQuantity MinimumBarometricPressure
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return quantitiesProvider.ConvertToPhysicalQuantity(quantitiesProvider.PASCAL, quantitiesProvider.Get(PhysicalQuantityType.PRESSURE), 36930); }
        }
        /// <summary>
        /// Compute checks the SI input against the literal figures -50 and 50 °C and builds these
        /// two quantities again for error code 8, so the limits exist both here and in Compute.
        /// </summary>
        public PhysicalQuantity MinimumTemperature
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return quantitiesProvider.ConvertToPhysicalQuantity(quantitiesProvider.CELSIUS, quantitiesProvider.Get(PhysicalQuantityType.TEMPERATURE), -50); }
        }
        public PhysicalQuantity MaximumTemperature
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return quantitiesProvider.ConvertToPhysicalQuantity(quantitiesProvider.CELSIUS, quantitiesProvider.Get(PhysicalQuantityType.TEMPERATURE), 50); }
        }
        /// <summary>
        /// Compute rejects either airflow below 1 m³/h in SI and formats this same figure with no
        /// decimals for error code 10.
        /// </summary>
        public PhysicalQuantity MinimumAirflow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return quantitiesProvider.ConvertToPhysicalQuantity(quantitiesProvider.CUBIC_METER_PER_HOUR, quantitiesProvider.Get(PhysicalQuantityType.AIRFLOW), 1); }
        }
        public PhysicalQuantity MaximumAirflow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return quantitiesProvider.ConvertToPhysicalQuantity(quantitiesProvider.CUBIC_METER_PER_HOUR, quantitiesProvider.Get(PhysicalQuantityType.AIRFLOW), 100000); }
        }
        /// <summary>
        /// Manual bypasses narrower than 110 mm only produce a warning message.
        /// </summary>
        public PhysicalQuantity MinimumBypassWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return quantitiesProvider.ConvertToPhysicalQuantity(quantitiesProvider.MILLIMETER, quantitiesProvider.Get(PhysicalQuantityType.LENGTH), 110); }
        }
        /// <summary>
        /// Returns a copy, so callers cannot change the catalogue.
        /// </summary>
        public DALBEBEX.Entities.EvneTiaModel[] Models
        {
            // Each read allocates a new array with the models in catalogue order, which is
            // ascending model number. The array is new, but its elements are the same model
            // instances the calculator itself uses.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return models.ToArray(); }
        }
        public DALBEBEX.Abstracts.ICounterflowCombiLicenceProvider LicenseProvider
        {
            // Created lazily, though the constructor also sets it.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return licenceProvider ?? (licenceProvider = new Licensing.CounterflowCombiLicenceProvider()); }
        }
        /// <summary>
        /// Returns the same instance as the quantitiesProvider field. ChangeBarometricPressure and
        /// ComputeSaturationVapourPressure reach the provider through this property, while the
        /// other methods use the field.
        /// </summary>
        public DALBEBEX.Abstracts.IPhysicalQuantitiesProvider PhysicalQuantitiesProvider
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return quantitiesProvider; }
        }
        #endregion

        #region Event
        /// <summary>
        /// Lock-free subscription: it retries Delegate.Combine until no other thread has swapped
        /// the field in between. The other three events use the same pattern.
        /// </summary>
        public event DALBEBEX.Entities.CalculationCompletedEventHandler OnCalculationCompleted
        {
            // Delegates are immutable, so each add builds a new combined delegate instead of
            // changing the old one. A Raise method that has already copied the old list keeps
            // invoking that list unchanged.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                DALBEBEX.Entities.CalculationCompletedEventHandler current = calculationCompleted;
                DALBEBEX.Entities.CalculationCompletedEventHandler previous;
                do
                {
                    previous = current;
                    // Delegate.Combine returns previous unchanged when value is null, and value
                    // alone when previous is null, so the first subscriber simply becomes the
                    // field's value.
                    DALBEBEX.Entities.CalculationCompletedEventHandler combined = (DALBEBEX.Entities.CalculationCompletedEventHandler)Delegate.Combine(previous, value);
                    // CompareExchange stores combined only if the field still holds previous, and
                    // returns what the field held. If another thread subscribed or unsubscribed in
                    // the meantime, current differs from previous and the loop rebuilds from that
                    // newer list.
                    current = Interlocked.CompareExchange(ref calculationCompleted, combined, previous);
                } while (current != previous);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                DALBEBEX.Entities.CalculationCompletedEventHandler current = calculationCompleted;
                DALBEBEX.Entities.CalculationCompletedEventHandler previous;
                do
                {
                    previous = current;
                    // Delegate.Remove drops the last occurrence of value from the invocation list
                    // and returns previous unchanged when value is not in it. Removing an unknown
                    // handler therefore ends after one successful exchange.
                    DALBEBEX.Entities.CalculationCompletedEventHandler reduced = (DALBEBEX.Entities.CalculationCompletedEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref calculationCompleted, reduced, previous);
                } while (current != previous);
            }
        }
        /// <summary>
        /// Raised from the catch blocks of nearly every calculation method just before it returns
        /// 0, false or null. A subscriber is the one place where the exception behind a zero result
        /// can be seen.
        /// </summary>
        public event DALBEBEX.Entities.ExceptionCatchedEventHandler OnExceptionCatched
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                DALBEBEX.Entities.ExceptionCatchedEventHandler current = exceptionCatched;
                DALBEBEX.Entities.ExceptionCatchedEventHandler previous;
                do
                {
                    previous = current;
                    DALBEBEX.Entities.ExceptionCatchedEventHandler combined = (DALBEBEX.Entities.ExceptionCatchedEventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref exceptionCatched, combined, previous);
                } while (current != previous);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                DALBEBEX.Entities.ExceptionCatchedEventHandler current = exceptionCatched;
                DALBEBEX.Entities.ExceptionCatchedEventHandler previous;
                do
                {
                    previous = current;
                    DALBEBEX.Entities.ExceptionCatchedEventHandler reduced = (DALBEBEX.Entities.ExceptionCatchedEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref exceptionCatched, reduced, previous);
                } while (current != previous);
            }
        }
        /// <summary>
        /// Raised by SendMessage for every message the registry resolves. This includes warnings
        /// that do not stop a calculation, such as a split into several blocks, a manual bypass
        /// under 110 or the exhaust alarm.
        /// </summary>
        public event DALBEBEX.Entities.MessageSentEventHandler OnMessageSent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                DALBEBEX.Entities.MessageSentEventHandler current = messageSent;
                DALBEBEX.Entities.MessageSentEventHandler previous;
                do
                {
                    previous = current;
                    DALBEBEX.Entities.MessageSentEventHandler combined = (DALBEBEX.Entities.MessageSentEventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref messageSent, combined, previous);
                } while (current != previous);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                DALBEBEX.Entities.MessageSentEventHandler current = messageSent;
                DALBEBEX.Entities.MessageSentEventHandler previous;
                do
                {
                    previous = current;
                    DALBEBEX.Entities.MessageSentEventHandler reduced = (DALBEBEX.Entities.MessageSentEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref messageSent, reduced, previous);
                } while (current != previous);
            }
        }
        /// <summary>
        /// Raised by every ChangeBarometricPressure call that gets past the initial conversion,
        /// including calls whose value is refused and replaced by the standard pressure.
        /// </summary>
        public event DALBEBEX.Entities.BarometricPressureChangedEventHandler OnBarometricPressureChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                DALBEBEX.Entities.BarometricPressureChangedEventHandler current = barometricPressureChanged;
                DALBEBEX.Entities.BarometricPressureChangedEventHandler previous;
                do
                {
                    previous = current;
                    DALBEBEX.Entities.BarometricPressureChangedEventHandler combined = (DALBEBEX.Entities.BarometricPressureChangedEventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref barometricPressureChanged, combined, previous);
                } while (current != previous);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                DALBEBEX.Entities.BarometricPressureChangedEventHandler current = barometricPressureChanged;
                DALBEBEX.Entities.BarometricPressureChangedEventHandler previous;
                do
                {
                    previous = current;
                    DALBEBEX.Entities.BarometricPressureChangedEventHandler reduced = (DALBEBEX.Entities.BarometricPressureChangedEventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref barometricPressureChanged, reduced, previous);
                } while (current != previous);
            }
        }
        /// <summary>
        /// The handler is copied to a local so that a concurrent unsubscribe cannot null it between
        /// the check and the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void RaiseCalculationCompleted(DALBEBEX.Entities.CalculationComplitedEventArgs e)
        {
            DALBEBEX.Entities.CalculationCompletedEventHandler handler = calculationCompleted;
            if (handler != null)
                handler(this, e);
        }
        /// <summary>
        /// Called only from catch blocks. A subscriber that throws here escapes that catch block,
        /// so its exception reaches the caller of the calculation method instead of ending as a 0
        /// result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void RaiseExceptionCatched(DALBEBEX.Entities.ExceptionCatchedEventArgs e)
        {
            DALBEBEX.Entities.ExceptionCatchedEventHandler handler = exceptionCatched;
            if (handler != null)
                handler(this, e);
        }
        /// <summary>
        /// Handlers run synchronously on the calculating thread. Inside Compute, a throwing handler
        /// lands in Compute's own catch, which turns the whole calculation into error code 1 for
        /// the Calculate caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void RaiseMessageSent(DALBEBEX.Entities.MessageSentEventArgs e)
        {
            DALBEBEX.Entities.MessageSentEventHandler handler = messageSent;
            if (handler != null)
                handler(this, e);
        }
        /// <summary>
        /// Called inside ChangeBarometricPressure's try block. An exception from a handler is
        /// caught there, and the call returns false even though the new pressure has already been
        /// stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void RaiseBarometricPressureChanged(DALBEBEX.Entities.BarometricPressureChangedEventArgs e)
        {
            DALBEBEX.Entities.BarometricPressureChangedEventHandler handler = barometricPressureChanged;
            if (handler != null)
                handler(this, e);
        }
        #endregion

        /// <summary>
        /// Starts at the 101325 Pa standard pressure. The model catalogue below is fixed and
        /// ordered by model number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal CounterflowCombiCalculator()
        {
            // Set first, so the limit, density and humidity formulas use 101325 Pa until
            // ChangeBarometricPressure is called.
            barometricPressure = 101325;
            messageRegistry = new MessageCatalog.MessageRegistry();
            // The provider must exist before the models below, because each model receives it as
            // its first constructor argument.
            quantitiesProvider = new DALBEBEX.Helper.Converter.PhysicalQuantitiesProvider();
            licenceProvider = new Licensing.CounterflowCombiLicenceProvider();

            // Constructor arguments and overrides are catalogue data for each model. Depth and
            // thickness overrides are added as percentages to the efficiency, and the width and
            // height overrides scale the pressure drop.
            DALBEBEX.Entities.EvneTiaModel model30 = new DALBEBEX.Entities.EvneTiaModel(quantitiesProvider, 496, 271, 792, 570, "용융아연도금", 30, 1000, new ExtendedFormulas.ExtendedWeightModel(28.9, 300, 1.6, 2.6, 50, 170, 50, 182, 0.86, 158.76, 60, 0.69, 0.32), 2.1, null);
            model30.SetDepthOverride(0);
            model30.SetThicknessOverride(3);
            model30.SetHeightOverride(1.05);
            model30.SetWidthOverride(1.0908);

            DALBEBEX.Entities.EvneTiaModel model35 = new DALBEBEX.Entities.EvneTiaModel(quantitiesProvider, 537, 312, 899, 674, "용융아연도금", 35, 1000, new ExtendedFormulas.ExtendedWeightModel(34.5, 360, 1.6, 2.6, 60, 200, 50, 212, 1.06, 176.4, 66, 1.06, 0.43), 2.1, null);
            model35.SetDepthOverride(0);
            model35.SetThicknessOverride(3);
            model35.SetHeightOverride(1);
            model35.SetWidthOverride(1.102);

            DALBEBEX.Entities.EvneTiaModel model45 = new DALBEBEX.Entities.EvneTiaModel(quantitiesProvider, 619, 394, 1040, 815, "용융아연도금", 45, 1000, new ExtendedFormulas.ExtendedWeightModel(48.2,490, 1.6, 2.6,70, 230,50, 241.5, 1.43,196, 84,1.43, 0.554), 2.1, null);
            model45.SetDepthOverride(0);
            model45.SetThicknessOverride(3);
            model45.SetHeightOverride(1.1);
            model45.SetWidthOverride(1.2276);

            DALBEBEX.Entities.EvneTiaModel model55 = new DALBEBEX.Entities.EvneTiaModel(quantitiesProvider, 659, 478, 1182, 959, "용융아연도금", 55, 1000, new ExtendedFormulas.ExtendedWeightModel(68,690, 1.6, 2.6,80, 320,50, 330, 2.37,215.6, 100,2.37, 0.681), 2.1, null);
            model55.SetDepthOverride(0);
            model55.SetThicknessOverride(3);
            model55.SetHeightOverride(1.1);
            model55.SetWidthOverride(1.3276);

            DALBEBEX.Entities.EvneTiaModel model62 = new DALBEBEX.Entities.EvneTiaModel(quantitiesProvider, 758, 534, 1314, 1089, "용융아연도금", 62, 1000, new ExtendedFormulas.ExtendedWeightModel(78.7, 770, 1.6, 2.6, 90, 335, 50 ,348, 2.42, 237.16, 117, 2.42, 0.74), 2.1, null);
            // Model 62 is the only entry with depth override 1.9. With thickness 3, its dry
            // efficiency gains 4.9 % of itself and its wet efficiency 1.9 %.
            model62.SetDepthOverride(1.9);
            model62.SetThicknessOverride(3);
            model62.SetHeightOverride(1);
            model62.SetWidthOverride(1.43117);

            // The larger models are constructed with a reference to a smaller model built above,
            // so construction order matters.
            DALBEBEX.Entities.EvneTiaModel model80 = new DALBEBEX.Entities.EvneTiaModel(quantitiesProvider, 899, 674, 1600, 1376, "용융아연도금", 80, 1000, new ExtendedFormulas.ExtendedWeightModel(113, 1710, 1.6, 2.6, 100, 440, 50, 452, 3.58, 260.88, 134, 3.58, 0.942), 2.1, model35);
            // Models 80, 95 and 110 share depth 1.5 and thickness 3, giving +4.5 % on dry and +1.5
            // % on wet efficiency. Because their numbers are 80 or more, ComputeChannelVelocity
            // also takes 5 mm of width per 500 mm section for them.
            model80.SetDepthOverride(1.5);
            model80.SetThicknessOverride(3);
            model80.SetHeightOverride(1);
            model80.SetWidthOverride(1.68);

            DALBEBEX.Entities.EvneTiaModel model95 = new DALBEBEX.Entities.EvneTiaModel(quantitiesProvider, 1040, 815, 1887, 1662, "용융아연도금", 95, 1000, new ExtendedFormulas.ExtendedWeightModel(149.5, 2260, 1.6, 2.6, 150, 503, 50, 515, 4.97, 286.96, 151, 4.97, 1.144), 2.1, model45);
            model95.SetDepthOverride(1.5);
            model95.SetThicknessOverride(3);
            model95.SetHeightOverride(1);
            model95.SetWidthOverride(1.6625);

            DALBEBEX.Entities.EvneTiaModel model110 = new DALBEBEX.Entities.EvneTiaModel(quantitiesProvider, 1182, 959, 2165, 1945, "용융아연도금", 110, 1000, new ExtendedFormulas.ExtendedWeightModel(197.7, 2950, 1.6, 2.6, 160, 603, 50, 615, 6.57, 315.66, 168, 6.57, 1.344), 2.1, model55);
            model110.SetDepthOverride(1.5);
            model110.SetThicknessOverride(3);
            model110.SetHeightOverride(1);
            model110.SetWidthOverride(1.862);

            // The list holds each model once, in ascending number order. Because the numbers are
            // distinct, a lookup by number in Compute finds at most one model.
            models = new List<DALBEBEX.Entities.EvneTiaModel>() { model30, model35, model45, model55, model62, model80, model95, model110, };
        }

        #region Function
        /// <summary>
        /// Converts the value from the user's unit to pascal and truncates it to whole pascals.
        /// Out-of-range values send a message and are refused: the standard pressure stands.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ChangeBarometricPressure(double value)
        {
            // If the conversion at the start throws, nothing has been stored yet; the catch
            // reports the exception and returns false with the previous pressure kept.
            try
            {
                // The cast to int truncates toward zero, so 101325.9 Pa is stored as 101325 Pa and
                // no fractional pascal value reaches the formulas.
                double pressure = (int)quantitiesProvider.Convert(PhysicalQuantitiesProvider.Get(PhysicalQuantityType.PRESSURE), PhysicalQuantitiesProvider.PASCAL, value);
                PhysicalQuantity rejectedPressure = (pressure < 36930 || pressure > 108257) ? quantitiesProvider.ConvertToPhysicalQuantity(PhysicalQuantitiesProvider.PASCAL, PhysicalQuantitiesProvider.Get(PhysicalQuantityType.PRESSURE), pressure) : null;
                // The messages carry the limit in the user's unit with two decimals, not the
                // refused value. In both out-of-range cases processing continues, and the event
                // below still fires.
                if (pressure < 36930)
                    SendMessage(MessageCode.CCEC_ERROR_CODE_4, MinimumBarometricPressure.ToString(2));
                else if (pressure > 108257)
                    SendMessage(MessageCode.CCEC_ERROR_CODE_5, MaximumBarometricPressure.ToString(2));
                bool isRejected = (rejectedPressure != null);
                // A refused value resets the pressure to 101325 Pa rather than keeping the
                // previous one. With 90000 Pa stored, a request for 120000 Pa leaves 101325 Pa in
                // force and returns false.
                barometricPressure = (isRejected) ? 101325 : pressure;
                PhysicalQuantity newPressure = quantitiesProvider.ConvertToPhysicalQuantity(PhysicalQuantitiesProvider.PASCAL, PhysicalQuantitiesProvider.Get(PhysicalQuantityType.PRESSURE), barometricPressure);
                // Compared against the 101325 Pa standard to flag a return to standard pressure.
                bool isStandard = (newPressure == StandardBarometricPressure);
                // Every call that reaches this point sends subscribers the pressure actually
                // stored, in the user's unit, whether the request was accepted or refused.
                RaiseBarometricPressureChanged(new DALBEBEX.Entities.BarometricPressureChangedEventArgs(newPressure, isStandard));
                return (!isRejected);
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return false;
            }
        }
        /// <summary>
        /// Convenience overload for callers that do not need the operation message. Any error still
        /// reaches subscribers through OnMessageSent when the registry knows its code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DALBEBEX.Entities.EvneTiaMResultData Calculate(DALBEBEX.Entities.EvneTiaInputData data)
        {
            DALBEBEX.Entities.EvneTiaOperationMessage response;
            return Calculate(data, out response);
        }
        /// <summary>
        /// Converts every input property that carries a PhysicalQuantityAttribute from the user's
        /// unit system to SI by matching property names. It computes, then converts every writable
        /// result property back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DALBEBEX.Entities.EvneTiaMResultData Calculate(DALBEBEX.Entities.EvneTiaInputData data, out DALBEBEX.Entities.EvneTiaOperationMessage response)
        {
            // Compute changes its input: it doubles and narrows the width, sets the season and
            // converts airflows. It works on this fresh copy, so the caller's object is left as it
            // was. Reference-typed properties such as ProjectInfo are copied as references.
            DALBEBEX.Entities.EvneTiaInputData siInput = new DALBEBEX.Entities.EvneTiaInputData();
            DALBEBEX.Entities.EvneTiaResultData siResult = null;
            // This overload has no try block. A null data argument, or any reflection or
            // conversion failure, throws straight to the caller instead of becoming a message.
            PropertyInfo[] sourceProperties = data.GetType().GetProperties();
            foreach (PropertyInfo targetProperty in siInput.GetType().GetProperties())
            {
                // Properties are matched by exact, case-sensitive name. Source properties with no
                // namesake on the input type are ignored, and target properties with no namesake
                // keep their defaults.
                PropertyInfo sourceProperty = sourceProperties.FirstOrDefault(property => property.Name.Equals(targetProperty.Name));
                if (sourceProperty != null)
                {
                    object value = sourceProperty.GetValue(data, null);
                    // The unit attribute is read from the SI input type's property, not from the
                    // source. A caller's derived type therefore cannot change which values are
                    // converted.
                    DALBEBEX.Entities.Attributes.PhysicalQuantityAttribute attribute = targetProperty.GetCustomAttributes(typeof(DALBEBEX.Entities.Attributes.PhysicalQuantityAttribute), false).Cast<DALBEBEX.Entities.Attributes.PhysicalQuantityAttribute>().FirstOrDefault();
                    if (attribute != null)
                    {
                        string siUnit = quantitiesProvider.Get(attribute.PhysicalQuantityType, DALBEBEX.Helper.Converter.Enums.PhysicalQuantitiesSystem.SI);
                        string userUnit = quantitiesProvider.Get(attribute.PhysicalQuantityType);
                        value = quantitiesProvider.Convert(userUnit, siUnit, value);
                    }
                    // This loop writes every public property found on the source, with no CanWrite
                    // filter. Each such property of the input type therefore needs a setter and a
                    // value of matching type.
                    targetProperty.SetValue(siInput, value, null);
                }
            }
            // Compute assigns siResult only after every step has succeeded, so siResult is still
            // null here whenever the calculation stopped early.
            DALBEBEX.Entities.EvneTiaOperationMessage operationMessage = Compute(siInput, ref siResult);
            // Compute returns null with a null result only after a caught exception, which is
            // mapped to error code 1. On success it also returns null, but the result has been
            // filled.
            if (operationMessage == null && siResult == null)
            {
                response = SendMessage(MessageCode.CCEC_ERROR_CODE_1);
                return null;
            }
            // Validation failures in Compute return the message SendMessage produced. If the
            // registry had no entry for such a code, Compute returned null with no result, and the
            // caller sees error code 1 through the branch above.
            if (operationMessage != null && operationMessage.IsError)
            {
                response = operationMessage;
                return null;
            }
            // The output type differs from the internal result type, and only its writable
            // properties are filled.
            DALBEBEX.Entities.EvneTiaMResultData result = new DALBEBEX.Entities.EvneTiaMResultData();
            PropertyInfo[] resultProperties = siResult.GetType().GetProperties();
            // Every writable property of the output type must exist on the SI result. A missing
            // one throws instead of being skipped.
            foreach (PropertyInfo targetProperty in result.GetType().GetProperties().Where(property => property.CanWrite))
            {
                PropertyInfo sourceProperty = resultProperties.FirstOrDefault(property => property.Name.Equals(targetProperty.Name));
                if (sourceProperty == null)
                    throw new Exception(String.Format("CCEC02.EXE - {0} Property does not exist.", targetProperty.Name));
                object value = sourceProperty.GetValue(siResult, null);
                DALBEBEX.Entities.Attributes.PhysicalQuantityAttribute attribute = targetProperty.GetCustomAttributes(typeof(DALBEBEX.Entities.Attributes.PhysicalQuantityAttribute), false).Cast<DALBEBEX.Entities.Attributes.PhysicalQuantityAttribute>().FirstOrDefault();
                if (attribute != null)
                {
                    string siUnit = quantitiesProvider.Get(attribute.PhysicalQuantityType, DALBEBEX.Helper.Converter.Enums.PhysicalQuantitiesSystem.SI);
                    string userUnit = quantitiesProvider.Get(attribute.PhysicalQuantityType);
                    // SI values go back to the user's current unit as physical quantities that
                    // carry their quantity type. Properties without the attribute, such as counts,
                    // codes, the model or the licence, are copied unchanged.
                    value = quantitiesProvider._ConvertToPhysicalQuantity(siUnit, userUnit, value, attribute.PhysicalQuantityType);
                }
                targetProperty.SetValue(result, value, null);
            }
            // The event receives the caller's original input, not the SI copy.
            RaiseCalculationCompleted(new DALBEBEX.Entities.CalculationComplitedEventArgs(data, result));
            // A successful calculation reports a null response. Non-error messages raised on the
            // way, such as the block split or the exhaust alarm, reached callers only through
            // OnMessageSent.
            response = null;
            return result;
        }
        /// <summary>
        /// Positional entry point for late-bound callers. Indices 0–9 map to supply flow,
        /// temperature and humidity, exhaust flow, temperature and humidity, season, model number,
        /// width and bypass. A null bypass becomes 0. An array shorter than 10 throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DALBEBEX.Entities.EvneTiaMResultData Calculate(dynamic[] data)
        {
            // A null array returns null with no message and no event.
            if (data == null)
                return null;
            // The dynamic binder converts each element to its property's type at run time, and an
            // element of an incompatible type throws here, uncaught. Properties not listed, such
            // as BypassType, MaterialType, UseStandardAirflow and ProjectInfo, keep the values a
            // new EvneTiaInputData gives them.
            DALBEBEX.Entities.EvneTiaInputData inputData = new DALBEBEX.Entities.EvneTiaInputData
            {
                S_Airflow = data[0],
                S_Temperature = data[1],
                S_RelativeHumidity = data[2],
                E_Airflow = data[3],
                E_Temperature = data[4],
                E_RelativeHumidity = data[5],
                Season = (DALBEBEX.Enums.Season)data[6],
                ModelNumber = data[7],
                Width = data[8],
                Bypass = Equals(data[9], null) ? 0 : data[9],
            };
            // Goes through the reflective overload, so these raw values are taken to be in the
            // user's current units and are converted to SI there.
            return Calculate(inputData);
        }
        /// <summary>
        /// Splits half of the doubled width, minus half an automatic bypass, into the fewest blocks
        /// no wider than the model maximum. With width 3000 and maximum 1200, three blocks of 1000
        /// result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DALBEBEX.Entities.EvneTiaOperationMessage ComputeBlockLayout(ref DALBEBEX.Entities.EvneTiaInputData inputData, ref DALBEBEX.Entities.EvneTiaResultData resultData)
        {
            try
            {
                // This relies on Compute's order: Width has already been doubled and, for an
                // automatic bypass, narrowed by ComputeBypass. For a caller half-width of 1500 and
                // an automatic bypass of 200, Width arrives as 2800 and the half-width below is
                // 1400 − 100 = 1300. A manual bypass would leave 1500.
                double blockWidth = 0;
                int blockCount = 1;
                bool isBypassFixed = inputData.BypassType.Equals(BypassType.MANUAL) || inputData.BypassType.Equals(BypassType.WITHOUT);
                // Manual and no-bypass widths are not reduced here. An automatic bypass has
                // already been taken off inputData.Width inside ComputeBypass.
                double width = inputData.Width / 2 - ((isBypassFixed) ? 0 : (resultData.Bypass / 2));
                // The minimum is 100 in the internal unit, while the message shows the model's
                // MinimumWidth.
                if (width < 100)
                    return SendMessage(MessageCode.CCEC_ERROR_CODE_6, inputData.GetModel().MinimumWidth.ToString(2));
                for (; ; )
                {
                    // Counts rise one at a time from 1, so the first count that passes both tests
                    // is the fewest blocks. With a half-width of 1300 and a model maximum of 1200,
                    // one block of 1300 fails and two blocks of 650 pass.
                    blockWidth = width / blockCount;
                    // The exact-equality test on width / count × count can fail on binary
                    // rounding, which adds extra blocks. A model maximum at or below zero would
                    // keep the loop running with no bound.
                    if (blockWidth <= inputData.GetModel().maximumWidthValue && blockWidth * blockCount == width)
                        break;
                    blockCount = blockCount + 1;
                }
                // A split into several blocks is only informational: the message's return value is
                // ignored and the layout still succeeds.
                if (blockCount > 1)
                    SendMessage(MessageCode.CCEC_MESSAGE_CODE_1);
                // The result keeps the half-width after the bypass. BuildDescriptionCode prints
                // this value, and ComputeWeight multiplies the block weight by the block count.
                resultData.EachBlockWidth = blockWidth;
                resultData.Width = width;
                resultData.NumberOfBlocks = blockCount;
                // Compute reads IsError on whatever this method returns, so the success path
                // returns an empty message rather than null.
                return DALBEBEX.Entities.EvneTiaOperationMessage.CreateEmpty();
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                // The exception is both reported through the event and wrapped into the returned
                // message, which Compute passes on when its IsError is set.
                return new DALBEBEX.Entities.EvneTiaOperationMessage(ex);
            }
        }
        /// <summary>
        /// Looks up a message by code and appends any arguments. If the catalogue has no entry for
        /// the code, it returns null and raises no event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        DALBEBEX.Entities.EvneTiaOperationMessage SendMessage(MessageCode code, params object[] args)
        {
            // The registry is queried with no arguments, and the caller's arguments are appended
            // afterwards in the order given. A call with none leaves the message's Arguments list
            // as the registry built it.
            DALBEBEX.Entities.EvneTiaOperationMessage message = messageRegistry.GetMessage(code, new object[0]);
            if (message == null)
                return null;
            if (args != null)
                if (!args.Length.Equals(0))
                    message.Arguments.AddRange(args);
            RaiseMessageSent(new DALBEBEX.Entities.MessageSentEventArgs(message));
            // The same message object is sent to subscribers and returned, so a subscriber that
            // alters it alters what the caller receives.
            return message;
        }
        /// <summary>
        /// Central calculation on SI input. It returns null both on success and after a caught
        /// exception; the two cases differ by whether resultData was replaced.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        DALBEBEX.Entities.EvneTiaOperationMessage Compute(DALBEBEX.Entities.EvneTiaInputData inputData, ref DALBEBEX.Entities.EvneTiaResultData resultData)
        {
            try
            {
                // HeightAboveSeaLevel comes from the provider's pascal-to-metre conversion of the
                // stored pressure. The result also records the pressure in force for this
                // calculation.
                DALBEBEX.Entities.EvneTiaResultData result = new DALBEBEX.Entities.EvneTiaResultData
                {
                    Season = inputData.Season,
                    BypassType = inputData.BypassType,
                    MaterialType = inputData.MaterialType,
                    BarometricPressure = barometricPressure,
                    HeightAboveSeaLevel = quantitiesProvider.Convert(quantitiesProvider.PASCAL, quantitiesProvider.METER, barometricPressure),
                };
                // Input width is per half, and internal formulas work on the full doubled width.
                inputData.Width *= 2;
                // The season follows the sign of the supply temperature. At exactly 0 °C the
                // caller's season is kept.
                if (inputData.S_Temperature > 0)
                    inputData.Season = Season.SUMMER;
                // The winter and summer branches below decide which stream is cooled and which
                // condenses. At exactly 0 °C the season passed in stays; if that season is neither
                // WINTER nor SUMMER, most season-branching methods fall through to their final
                // return of 0 or false.
                if (inputData.S_Temperature < 0)
                    inputData.Season = Season.WINTER;
                // A model already attached to the input is used as is. Otherwise the model is
                // looked up by number, and an unknown number stops the calculation with error code
                // 11.
                if (inputData.GetModel() == null)
                {
                    inputData.SetModel(Models.FirstOrDefault(model => model.Number.Equals(inputData.ModelNumber)));
                    if (inputData.GetModel() == null)
                        return SendMessage(MessageCode.CCEC_ERROR_CODE_11, new object[0]);
                }
                // ProjectInfo is passed through by reference for the caller, and no formula reads
                // it.
                if (inputData.ProjectInfo != null)
                    result.ProjectInfo = inputData.ProjectInfo;
                // The limits match MinimumTemperature and MaximumTemperature. The check runs after
                // the season is set but before any calculation.
                if (inputData.S_Temperature < -50 || inputData.E_Temperature < -50 || inputData.S_Temperature > 50 || inputData.E_Temperature > 50)
                {
                    PhysicalQuantity minimumTemperature = quantitiesProvider.ConvertToPhysicalQuantity(quantitiesProvider.CELSIUS, quantitiesProvider.Get(PhysicalQuantityType.TEMPERATURE), -50);
                    PhysicalQuantity maximumTemperature = quantitiesProvider.ConvertToPhysicalQuantity(quantitiesProvider.CELSIUS, quantitiesProvider.Get(PhysicalQuantityType.TEMPERATURE), 50);
                    return SendMessage(MessageCode.CCEC_ERROR_CODE_8, minimumTemperature.ToString(2), maximumTemperature.ToString(2));
                }
                // Humidity from 0 to 100 inclusive is accepted. The message arguments are the
                // plain numbers 0 and 100, not converted quantities.
                if (inputData.S_RelativeHumidity < 0 || inputData.E_RelativeHumidity < 0 || inputData.S_RelativeHumidity > 100 || inputData.E_RelativeHumidity > 100)
                    return SendMessage(MessageCode.CCEC_ERROR_CODE_9, 0, 100);
                // At this point airflow has only a lower bound of 1 m³/h, checked on each side
                // separately.
                if (inputData.S_Airflow < 1 || inputData.E_Airflow < 1)
                {
                    PhysicalQuantity minimumAirflow = quantitiesProvider.ConvertToPhysicalQuantity(quantitiesProvider.CUBIC_METER_PER_HOUR, quantitiesProvider.Get(PhysicalQuantityType.AIRFLOW), 1);
                    return SendMessage(MessageCode.CCEC_ERROR_CODE_10, minimumAirflow.ToString(0));
                }
                // The bypass must be sized first, because block layout subtracts it and
                // ComputeBypass narrows inputData.Width.
                ComputeBypass(ref inputData, ref result);
                // An error from the layout stops the calculation; a success message from it is
                // discarded.
                DALBEBEX.Entities.EvneTiaOperationMessage layoutMessage = ComputeBlockLayout(ref inputData, ref result);
                if (layoutMessage.IsError)
                    return layoutMessage;
                // The inlet values are recorded before humidity is nudged away from 0 and before
                // airflow is converted to actual conditions.
                result.IS_StandardAirflow = inputData.S_Airflow;
                result.IE_StandardAirflow = inputData.E_Airflow;
                result.IS_TemperatureBeforeHeatExchange = inputData.S_Temperature;
                result.IE_TemperatureBeforeHeatExchange = inputData.E_Temperature;
                result.IS_RelativeHumidityBeforeHeatExchange = inputData.S_RelativeHumidity;
                result.IE_RelativeHumidityBeforeHeatExchange = inputData.E_RelativeHumidity;
                // Zero humidity is raised to 0.0001 % so that later logarithms (such as the dew
                // point) and humidity ratios stay finite.
                if (inputData.S_RelativeHumidity.Equals(0))
                    inputData.S_RelativeHumidity = 0.0001;
                if (inputData.E_RelativeHumidity.Equals(0))
                    inputData.E_RelativeHumidity = 0.0001;
                // With UseStandardAirflow set, density is taken at 20 °C and 40 %, so the stored
                // figure is the input scaled by 1.2/ρ(20, 40). Otherwise the inlet state's own
                // density is used.
                result.IS_ActualAirflow = ConvertAirflow(inputData.S_Airflow, inputData.S_RelativeHumidity, inputData.S_Temperature, inputData.UseStandardAirflow);
                result.IE_ActualAirflow = ConvertAirflow(inputData.E_Airflow, inputData.E_RelativeHumidity, inputData.E_Temperature, inputData.UseStandardAirflow);
                // Humidity ratio in g/kg. If the inlet saturation pressure is 2339 Pa, 50 % gives
                // 0.62198 × 1169.5 / (101325 − 1169.5) ≈ 0.00726 kg/kg, which is stored as about
                // 7.26.
                result.IS_WaterContentBeforeHeatExchange = ComputeHumidityRatio(inputData.S_Temperature, inputData.S_RelativeHumidity) * 1000;
                result.IE_WaterContentBeforeHeatExchange = ComputeHumidityRatio(inputData.E_Temperature, inputData.E_RelativeHumidity) * 1000;
                // Inlet enthalpy uses 1.006 and 2501. At 20 °C with 0.00726 kg/kg it is 20.12 +
                // 0.00726 × 2537 ≈ 38.5 kJ/kg.
                result.IS_EnthalpyBeforeHeatExchange = ComputeInletEnthalpy(inputData.S_Temperature, inputData.S_RelativeHumidity);
                result.IE_EnthalpyBeforeHeatExchange = ComputeInletEnthalpy(inputData.E_Temperature, inputData.E_RelativeHumidity);
                // Computed from standard airflow before the airflow conversion below. Moving these
                // lines after that conversion changes the results.
                result.OS_ActualAirflow = ComputeOutletActualAirflow(inputData, AirSide.Supply);
                result.OE_ActualAirflow = ComputeOutletActualAirflow(inputData, AirSide.Exhaust);
                // This is the width the supply and exhaust air actually pass through. At this
                // point inputData.Width has already been narrowed for an automatic bypass.
                double exchangeWidth = inputData.Width - result.Bypass;
                // From here on, all S/E airflows are in the adjusted basis. Later steps rely on
                // this conversion having happened exactly once.
                inputData.S_Airflow = (inputData.UseStandardAirflow) ? inputData.S_Airflow : ConvertAirflow(inputData.S_Airflow, inputData.S_RelativeHumidity, inputData.S_Temperature, false);
                inputData.E_Airflow = (inputData.UseStandardAirflow) ? inputData.E_Airflow : ConvertAirflow(inputData.E_Airflow, inputData.E_RelativeHumidity, inputData.E_Temperature, false);
                // Outlet humidity ratios use the converted airflows. Like every later step, they
                // recompute the efficiency chain from scratch.
                result.OS_WaterContentAfterHeatExchange = ComputeOutletHumidityRatio(inputData, AirSide.Supply) * 1000;
                result.OE_WaterContentAfterHeatExchange = ComputeOutletHumidityRatio(inputData, AirSide.Exhaust) * 1000;
                // Face velocity reconverts the airflow to the 20 °C, 40 % density internally, as
                // channel velocity does.
                result.DS_VelocityFace = ComputeFaceVelocity(inputData.S_Airflow, inputData.S_RelativeHumidity, inputData.S_Temperature, inputData.GetModel(), exchangeWidth);
                result.DE_VelocityFace = ComputeFaceVelocity(inputData.E_Airflow, inputData.E_RelativeHumidity, inputData.E_Temperature, inputData.GetModel(), exchangeWidth);
                // Pressure drop reads inputData.Width, the doubled width already narrowed by an
                // automatic bypass, whereas face velocity above uses exchangeWidth.
                result.DS_PressureDrop = ComputePressureDrop(inputData, AirSide.Supply);
                result.DE_PressureDrop = ComputePressureDrop(inputData, AirSide.Exhaust);
                // Efficiencies are evaluated separately for each side. The stored values feed
                // nothing later, because each later method recomputes what it needs.
                result.DS_ExchangeEfficiencyDry = ComputeDryEfficiency(inputData, AirSide.Supply);
                result.DE_ExchangeEfficiencyDry = ComputeDryEfficiency(inputData, AirSide.Exhaust);
                result.DS_ExchangeEfficiencyWet = ComputeWetEfficiency(inputData, AirSide.Supply);
                result.DE_ExchangeEfficiencyWet = ComputeWetEfficiency(inputData, AirSide.Exhaust);
                // Outlet temperatures use the wet efficiency, which equals the dry efficiency when
                // no condensation or saturation is found.
                result.OS_TemperatureAfterHeatExchange = ComputeOutletTemperature(inputData, AirSide.Supply);
                result.OE_TemperatureAfterHeatExchange = ComputeOutletTemperature(inputData, AirSide.Exhaust);
                // Outlet enthalpy is rebuilt from the outlet temperature and the stored g/kg water
                // content, using ComputeEnthalpy's constants.
                result.OS_EnthalpyAfterHeatExchange = ComputeEnthalpy(result.OS_TemperatureAfterHeatExchange, result.OS_WaterContentAfterHeatExchange);
                result.OE_EnthalpyAfterHeatExchange = ComputeEnthalpy(result.OE_TemperatureAfterHeatExchange, result.OE_WaterContentAfterHeatExchange);
                // Dry heat recovery in kW is exactly opposite on the two sides, because the
                // exhaust value is the negated, already rounded supply value.
                result.DS_HeatRecoveryDry = ComputeHeatRecoveryDry(inputData, AirSide.Supply);
                result.DE_HeatRecoveryDry = ComputeHeatRecoveryDry(inputData, AirSide.Exhaust);
                result.DS_HeatRecoveryWet = ComputeHeatRecoveryWet(inputData, AirSide.Supply);
                result.DE_HeatRecoveryWet = ComputeHeatRecoveryWet(inputData, AirSide.Exhaust);
                // When neither side condenses, the dry heat recovery stands in for the wet values.
                if (result.DS_HeatRecoveryWet.Equals(0))
                    if (result.DE_HeatRecoveryWet.Equals(0))
                    {
                        result.DS_HeatRecoveryWet = result.DS_HeatRecoveryDry;
                        result.DE_HeatRecoveryWet = result.DE_HeatRecoveryDry;
                    }
                // Outlet relative humidity is clamped to 100 by its method, and the condensation
                // step below may still overwrite it.
                result.OS_RelativeHumidityAfterHeatExchange = ComputeOutletRelativeHumidity(inputData, AirSide.Supply);
                result.OE_RelativeHumidityAfterHeatExchange = ComputeOutletRelativeHumidity(inputData, AirSide.Exhaust);
                // Condensation is reported in kg of water per hour, negative on the side that
                // loses water and 0, possibly negative zero, on the other. Equals(0) below treats
                // negative zero as zero.
                result.DS_Condansation = ComputeCondensation(inputData, AirSide.Supply);
                result.DE_Condansation = ComputeCondensation(inputData, AirSide.Exhaust);
                // Any condensation means saturated outlet air, so the relative humidity is forced
                // to 100 regardless of the computed value.
                if (!result.DS_Condansation.Equals(0))
                    result.OS_RelativeHumidityAfterHeatExchange = 100;
                if (!result.DE_Condansation.Equals(0))
                    result.OE_RelativeHumidityAfterHeatExchange = 100;
                // Model is stored before ComputeWeight, which reads it from the result. Without
                // it, the weight step would fail into its own catch and leave both weights unset.
                result.Model = inputData.GetModel();
                // Alarm when the exhaust leaves at or below -1 °C.
                if (result.OE_TemperatureAfterHeatExchange <= -1)
                    SendMessage(MessageCode.CCEC_ALARM_CODE_1);
                // The description uses the layout's half-width after the bypass, not the caller's
                // width.
                result.DescriptionCode = BuildDescriptionCode(inputData.GetModel(), inputData.MaterialType, result.Width, result.Bypass);
                // ComputeWeight needs EachBlockWidth, NumberOfBlocks and Bypass from the bypass
                // and layout steps, and Model from above.
                ComputeWeight(ref result);
                DALBEBEX.Entities.EvneTiaOperationMessage message;
                // Price and licence errors abort the result. Non-error messages are ignored here.
                result.PricePerBlock = GetPricePerBlock(result.EachBlockWidth, inputData.GetModel().Name, inputData.MaterialType, out message);
                if (message != null && message.IsError)
                    return message;
                result.License = GetLicense(out message);
                if (message != null && message.IsError)
                    return message;
                // The result is assigned last, so every early return above leaves the caller's
                // reference untouched, which Calculate relies on to tell failure from success.
                resultData = result;
                return null;
            }
            catch (Exception ex)
            {
                // Any exception from the steps above, including one thrown by an event subscriber,
                // ends here with a null return and no result.
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return null;
            }
        }
        /// <summary>
        /// Any licence message is re-broadcast through OnMessageSent, including one that is not an
        /// error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        DALBEBEX.Entities.EvneTiaLicenseInfo GetLicense(out DALBEBEX.Entities.EvneTiaOperationMessage message)
        {
            DALBEBEX.Entities.EvneTiaOperationMessage licenceMessage;
            // Reads the field rather than the lazy LicenseProvider property.
            DALBEBEX.Entities.EvneTiaLicenseInfo licenseInfo = licenceProvider.Get(out licenceMessage);
            // SendMessage resolves the code again through the registry, so subscribers get the
            // catalogue's message for that code without the licence provider's arguments. The
            // caller gets the provider's own message object.
            if (licenceMessage != null) SendMessage(licenceMessage.Code);
            message = licenceMessage;
            return licenseInfo;
        }
        /// <summary>
        /// Price lookup by block width, model name and material. An error, or a missing price item,
        /// yields 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        decimal GetPricePerBlock(double width, string name, DALBEBEX.Enums.MaterialType material, out DALBEBEX.Entities.EvneTiaOperationMessage message)
        {
            DALBEBEX.Entities.EvneTiaOperationMessage priceMessage;
            ModelPriceMapping.PriceItem priceItem = licenceProvider.GetModelPrice(width, name, material, out priceMessage);
            // Only an error price message is re-broadcast, and a non-error one is handed back
            // without an event. The provider is read through the field, not the lazy property.
            if (priceMessage != null && priceMessage.IsError)
            {
                SendMessage(priceMessage.Code);
                message = priceMessage;
                return 0;
            }
            if (priceItem != null)
            {
                double price = 0;
                price = priceItem.GetPrice();
                message = priceMessage;
                // The double price is cast to decimal. NaN, infinity or a value beyond decimal's
                // range throws OverflowException, which this method does not catch, so Compute's
                // catch handles it.
                return (decimal)price;
            }
            message = priceMessage;
            return 0;
        }
        /// <summary>
        /// Format: prefix + model number + "-" + rounded width. If there is a bypass, "B-" +
        /// rounded bypass follows, and gold epoxy adds "(EP)". For example, prefix "X", model 80,
        /// width 1500 and bypass 120 give "X80-1500B-120".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        string BuildDescriptionCode(DALBEBEX.Entities.EvneTiaModel model, DALBEBEX.Enums.MaterialType material, double width, double bypass)
        {
            StringBuilder builder = new System.Text.StringBuilder();
            // Math.Round rounds halves to even by default, so a width of 1500.5 prints 1500 and
            // 1501.5 prints 1502. The bypass below is rounded the same way.
            builder.Append(String.Format("{0}{1}-{2}", model.Prefix, model.Number, Math.Round(width, 0)));
            if (!bypass.Equals(0))
                builder.Append(String.Format("B-{0}", Math.Round(bypass)));
            // Only GOLD_EPOXY adds a suffix, and every other material adds nothing. For that
            // material, "X80-1500B-120" becomes "X80-1500B-120(EP)".
            switch (material)
            {
                case DALBEBEX.Enums.MaterialType.GOLD_EPOXY:
                    builder.Append("(EP)");
                    break;
            }
            return builder.ToString();
        }
        /// <summary>
        /// Returns the airflow unchanged when it is already standard; otherwise it rescales the
        /// airflow to the stream's own density. Compute makes the same choice inline when it
        /// converts S_Airflow and E_Airflow.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double GetAirflow(double airflow, double humidity, double temperature, bool useStandardAirflow)
        {
            if (useStandardAirflow == false)
                return ConvertAirflow(airflow, humidity, temperature, false);
            return airflow;
        }
        /// <summary>
        /// Manual bypass takes the input width as given. A width under 110 mm only raises a message
        /// and is still used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ComputeBypass(ref DALBEBEX.Entities.EvneTiaInputData inputData, ref DALBEBEX.Entities.EvneTiaResultData resultData)
        {
            // Without a bypass, the result's Bypass keeps its initial value and Width is not
            // narrowed.
            if (inputData.BypassType.Equals(BypassType.WITHOUT))
                return;
            if (inputData.BypassType.Equals(BypassType.MANUAL))
            {
                // A manual bypass below 110 sends error code 13 with the 110 limit in the user's
                // unit. The message is not returned, so the calculation continues with the narrow
                // bypass.
                if (inputData.Bypass < 110)
                {
                    PhysicalQuantity minimumBypass = quantitiesProvider.ConvertToPhysicalQuantity(quantitiesProvider.MILLIMETER, quantitiesProvider.Get(PhysicalQuantityType.LENGTH), 110);
                    SendMessage(MessageCode.CCEC_ERROR_CODE_13, minimumBypass.ToString(2));
                }
                resultData.Bypass = inputData.Bypass;
                return;
            }
            // Automatic bypass: air density from the pressure with a correction term, then the
            // bypass is widened in 2 mm steps from 110 mm. It stops once the exchanger's supply
            // pressure drop reaches the bypass drop, 1.35 × ½ρv².
            double pressureHpa = barometricPressure / 100;
            double temperatureK = 273.15 + inputData.S_Temperature;
            // Density uses the supply inlet temperature. At 101325 Pa and 20 °C it is 101325 /
            // (287 × 293.15) × (1 − 274.0036 / 1013.25 / 100) ≈ 1.2043 × 0.9973 ≈ 1.201 kg/m³.
            double airDensity = pressureHpa * 100 / (287 * temperatureK) * (1 - 274.0036 / pressureHpa / 100);
            // Starting at 108 makes the first candidate 110 after the increment inside the loop,
            // the same 110 used as the manual minimum.
            double bypassWidth = 108;
            double bypassPressureDrop = 0;
            double originalWidth = inputData.Width;
            double pressureDrop = 0;
            // The exchanger width is shrunk by the candidate bypass before each pressure-drop
            // call. The do-while ends with inputData.Width reduced by the final bypass, so Width
            // leaves this method narrower.
            inputData.Width = (inputData.Width - bypassWidth);
            // Within each pass the pressure drop is taken at the width set on the previous pass,
            // so the first test pairs a 110 bypass with a width reduced by 108. The width is then
            // set for the candidate just tested.
            do
            {
                bypassWidth = bypassWidth + 2;
                // The supply pressure drop here uses the airflow before Compute converts it, and
                // the already narrowed Width. A wider bypass narrows the exchanger and raises this
                // drop.
                pressureDrop = ComputePressureDrop(inputData, AirSide.Supply);
                // Bypass velocity uses cornerDistanceB × bypass width, both converted from mm to
                // m, with airflow converted from m³/h to m³/s.
                double velocity = inputData.S_Airflow / 3600 / (inputData.GetModel().cornerDistanceB / 1000 * (bypassWidth / 1000));
                // The bypass drop falls as the bypass widens. With 3600 m³/h (1 m³/s),
                // cornerDistanceB 500 mm and a 200 mm bypass, the area is 0.1 m² and v is 10 m/s,
                // giving 100 × 1.2 / 2 × 1.35 = 81 Pa at 1.2 kg/m³.
                bypassPressureDrop = (velocity * velocity) * airDensity / 2 * 1.35;
                inputData.Width = (originalWidth - bypassWidth);
            }
            while (pressureDrop < bypassPressureDrop);
            new DALBEBEX.Entities.EvneTiaBypassParameter(quantitiesProvider, bypassWidth, bypassPressureDrop);
            // The loop has stopped at the first 2 mm candidate whose exchanger drop reaches the
            // bypass drop, and it has no iteration limit. Width leaves this method reduced by the
            // stored bypass, which ComputeBlockLayout's half-width formula builds on.
            resultData.Bypass = bypassWidth;
        }
        /// <summary>
        /// Total weight = per-block weight × number of blocks + the weight for the bypass width. A
        /// failure here is reported but leaves both weights unset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ComputeWeight(ref DALBEBEX.Entities.EvneTiaResultData resultData)
        {
            try
            {
                // Block weight comes from the model's formula for the block width. Bypass weight
                // comes from the same model for whatever Bypass holds, which for WITHOUT is its
                // initial value.
                double blockWeight = resultData.Model.CalculateBlockWeight(resultData.EachBlockWidth);
                double bypassWeight = resultData.Model.CalculateBypassWeight(resultData.Bypass);
                resultData.WeightPerBlock = blockWeight;
                // For example, 3 blocks of 100 plus a bypass weight of 20 give a total of 320. If
                // either model call throws, neither weight field is written.
                resultData.TotalWeight = (blockWeight * resultData.NumberOfBlocks) + bypassWeight;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
            }
        }
        /// <summary>
        /// Flips the sign so that condensed water is reported as a negative moisture change. Only
        /// WINTER and SUMMER produce a value; any other season gives 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeCondensation(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                double moistureRemoval = 0;
                // Both seasons call the same routine with the side passed in. On the cooled side
                // the outlet humidity ratio equals the inlet ratio, so that side gives 0.
                if (inputData.Season.Equals(Season.WINTER))
                    switch (control)
                    {
                        case AirSide.Supply:
                            moistureRemoval = ComputeMoistureRemoval(inputData, control);
                            break;
                        case AirSide.Exhaust:
                            moistureRemoval = ComputeMoistureRemoval(inputData, control);
                            break;
                    }
                if (inputData.Season.Equals(Season.SUMMER))
                    switch (control)
                    {
                        case AirSide.Supply:
                            moistureRemoval = ComputeMoistureRemoval(inputData, control);
                            break;
                        case AirSide.Exhaust:
                            moistureRemoval = ComputeMoistureRemoval(inputData, control);
                            break;
                    }
                // Multiplying 0 by -1 gives negative zero. Double.Equals treats negative zero as
                // equal to 0, so Compute's checks still see no condensation.
                return moistureRemoval * -1;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Wet heat recovery in kW. It is 0 without condensation or saturation; Compute then copies
        /// the dry values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeHeatRecoveryWet(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                // Both tests are decided on the cooling side and mirrored to the other, so supply
                // and exhaust give the same answer.
                bool isCondensing = IsCondensing(inputData, control);
                bool isSaturated = IsSaturated(inputData, control);
                if (isCondensing || isSaturated)
                {
                    double heatFlow = ComputeWetHeatFlow(inputData, control);
                    // The heat flow is in watts, kelvins times a heat capacity rate in W/K.
                    // Dividing by 1000 gives kW, the same unit as the dry recovery.
                    double heatRecovery = (heatFlow / 1000);
                    return heatRecovery;
                }
                return 0;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Dry heat recovery in kW, rounded to 2 decimals. Exhaust is the negated supply value, so
        /// the two sides always balance exactly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeHeatRecoveryDry(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                bool isExhaust = control.Equals(AirSide.Exhaust);
                // The exhaust value is the negated supply value. After this early return, the
                // selectors below always pick the supply side's airflow, temperature and humidity.
                if (isExhaust)
                    return (ComputeHeatRecoveryDry(inputData, AirSide.Supply) * -1);
                double airflow = isExhaust ? inputData.E_Airflow : inputData.S_Airflow;
                double temperature = isExhaust ? inputData.E_Temperature : inputData.S_Temperature;
                double humidity = isExhaust ? inputData.E_RelativeHumidity : inputData.S_RelativeHumidity;
                double heatCapacityRate = ComputeHeatCapacityRate(airflow, humidity, temperature);
                // The dry outlet temperature has no depth or thickness correction, unlike
                // DS_ExchangeEfficiencyDry. With a rate of 335 W/K, an inlet of -5 °C and an
                // outlet of 15 °C, recovery is 335 × 20 / 1000 = 6.70 kW.
                double outletTemperature = ComputeDryOutletTemperature(inputData, control);
                double heatRecovery = heatCapacityRate * ((outletTemperature - temperature)) / 1000;
                heatRecovery = Math.Round(heatRecovery, 2);
                return heatRecovery;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Efficiency of the warm side while condensing, taken from the outlet temperature solved
        /// through enthalpy. With equal S and E temperatures the division is by zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeCondensingEfficiency(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                // Only the warm, condensing side has a value: exhaust in winter, supply in summer.
                // The cooling side returns 0 here, and ComputeWetEfficiency sends that side to the
                // enhanced route instead.
                if (inputData.Season.Equals(Season.WINTER))
                {
                    switch (control)
                    {
                        case AirSide.Supply: return 0;
                        case AirSide.Exhaust:
                            {
                                bool isCondensing = IsCondensing(inputData, control);
                                bool isSaturated = IsSaturated(inputData, control);
                                if (isCondensing || isSaturated)
                                {
                                    double outletTemperature = ComputeCondensingOutletTemperature(inputData, control);
                                    // This is the exhaust stream's temperature change as a share
                                    // of the inlet difference. E 22, S -5 and a condensing outlet
                                    // of 4 °C give (22 − 4) / 27 × 100 ≈ 66.7 %.
                                    double efficiency = (inputData.E_Temperature - outletTemperature) / (inputData.E_Temperature - inputData.S_Temperature) * 100;
                                    return efficiency;
                                }
                                return 0;
                            }
                    }
                }
                if (inputData.Season.Equals(Season.SUMMER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                bool isCondensing = IsCondensing(inputData, control);
                                bool isSaturated = IsSaturated(inputData, control);
                                if (isCondensing || isSaturated)
                                {
                                    double outletTemperature = ComputeCondensingOutletTemperature(inputData, control);
                                    double efficiency = (inputData.S_Temperature - outletTemperature) / (inputData.S_Temperature - inputData.E_Temperature) * 100;
                                    return efficiency;
                                }
                                return 0;
                            }
                        case AirSide.Exhaust: return 0;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Picks the enhanced (condensing) efficiency on the cooling side and the condensing-side
        /// efficiency on the other. A result of exactly 0 means no condensation and falls back to
        /// the dry efficiency.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeWetEfficiency(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                double efficiency = 0;
                bool isWinter = inputData.Season.Equals(Season.WINTER);
                bool isSupply = control.Equals(AirSide.Supply);
                // Winter uses the enhanced route for supply and the condensing route for exhaust.
                // Any other season uses the condensing route for supply and the enhanced route for
                // exhaust; for seasons other than SUMMER, both routes return 0 and the dry value
                // is used.
                if (isWinter)
                    if (isSupply)
                        efficiency = ComputeEnhancedEfficiency(inputData, control);
                    else
                        efficiency = ComputeCondensingEfficiency(inputData, control);
                else
                    if (isSupply)
                    efficiency = ComputeCondensingEfficiency(inputData, control);
                else
                    efficiency = ComputeEnhancedEfficiency(inputData, control);
                if (efficiency.Equals(0))
                    return ComputeDryEfficiency(inputData, control);
                // The wet path adds only the depth override, while the dry path adds depth plus
                // thickness.
                double correction = efficiency * inputData.GetModel().GetDepthOverride() / 100;
                double correctedEfficiency = efficiency + correction;
                // With model 80's depth override of 1.5, a wet efficiency of 70 becomes 70 + 1.05
                // = 71.05. Anything above 100 after correction is cut to 100.
                return correctedEfficiency > 100 ? 100 : correctedEfficiency;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Moisture removed per hour: (inlet − outlet humidity ratio) × dry-air mass flow. It is
        /// positive when water condenses out.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeMoistureRemoval(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                // When Compute reaches this method, the airflow picked here has already been
                // converted. The result is in kg of water per hour because the dry-air mass flow
                // is per hour.
                double airflow = AirSide.Exhaust.Equals(control) ? inputData.E_Airflow : inputData.S_Airflow;
                double temperature = AirSide.Exhaust.Equals(control) ? inputData.E_Temperature : inputData.S_Temperature;
                double humidity = AirSide.Exhaust.Equals(control) ? inputData.E_RelativeHumidity : inputData.S_RelativeHumidity;
                double inletHumidityRatio = ComputeHumidityRatio(temperature, humidity);
                double outletHumidityRatio = ComputeOutletHumidityRatio(inputData, control);
                double dryAirMassFlow = ComputeDryAirMassFlow(airflow, humidity, temperature);
                // For example, 0.0099 kg/kg in and 0.0080 kg/kg out with 1190 kg/h of dry air
                // gives 0.0019 × 1190 ≈ 2.26 kg/h removed.
                double moistureRemoval = (inletHumidityRatio - outletHumidityRatio) * dryAirMassFlow;
                return moistureRemoval;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Pressure drop = width override × 30 × v^1.4 × height override, with v rounded to 3
        /// decimals. On the exhaust side it is raised 10 % when moisture is removed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputePressureDrop(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                // isDefault is always true, so only the first switch runs.
                bool isDefault = true;
                if (isDefault)
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                // Velocity is rounded to 3 decimals before the power is taken.
                                // With v = 2 m/s and model 80's overrides of 1.68 and 1, the drop
                                // is 1.68 × 30 × 2^1.4 ≈ 1.68 × 30 × 2.639 ≈ 133 Pa.
                                double velocity = Math.Round(ComputeChannelVelocity(inputData.S_Airflow, inputData.S_RelativeHumidity, inputData.S_Temperature, inputData.GetModel(), inputData.Width), 3);
                                double pressureDrop = (inputData.GetModel().GetWidthOverride() * 30 * Math.Pow(velocity, 1.4));
                                return (pressureDrop * inputData.GetModel().GetHeightOverride());
                            }
                        case AirSide.Exhaust:
                            {
                                double velocity = Math.Round(ComputeChannelVelocity(inputData.E_Airflow, inputData.E_RelativeHumidity, inputData.E_Temperature, inputData.GetModel(), inputData.Width), 3);
                                double moistureRemoval = ComputeMoistureRemoval(inputData, control);
                                // Any moisture removed on the exhaust side adds 10 %, so the
                                // example above becomes about 146 Pa. The supply branch has no wet
                                // factor.
                                double wetFactor = moistureRemoval > 0 ? 1.1 : 1;
                                double pressureDrop = (inputData.GetModel().GetWidthOverride() * 30 * Math.Pow(velocity, 1.4)) * wetFactor;
                                return (pressureDrop * inputData.GetModel().GetHeightOverride());
                            }
                    }
                switch (control)
                {
                    case AirSide.Supply:
                        {
                            double velocity = Math.Round(ComputeChannelVelocity(inputData.S_Airflow, inputData.S_RelativeHumidity, inputData.S_Temperature, inputData.GetModel(), inputData.Width), 3);
                            double moistureRemoval = ComputeMoistureRemoval(inputData, control);
                            double wetFactor = moistureRemoval > 0 ? 1.1 : 1;
                            double pressureDrop = (inputData.GetModel().GetWidthOverride() * 30 * Math.Pow(velocity, 1.4)) * wetFactor;
                            return (pressureDrop * inputData.GetModel().GetHeightOverride());
                        }
                    case AirSide.Exhaust:
                        {
                            double velocity = Math.Round(ComputeChannelVelocity(inputData.E_Airflow, inputData.E_RelativeHumidity, inputData.E_Temperature, inputData.GetModel(), inputData.Width), 3);
                            double pressureDrop = (inputData.GetModel().GetWidthOverride() * 30 * Math.Pow(velocity, 1.4));
                            return (pressureDrop * inputData.GetModel().GetHeightOverride());
                        }
                }
                return 0;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Face velocity in m/s over the exchange width (total width minus bypass) and
        /// cornerDistanceA, both in millimetres.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeFaceVelocity(double airflow, double humidity, double temperature, DALBEBEX.Entities.EvneTiaModel model, double width)
        {
            try
            {
                double standardAirflow = ConvertAirflow(airflow, humidity, temperature, true);
                // With 3600 m³/h, an exchange width of 1000 mm and cornerDistanceA 500 mm, the
                // face is 0.5 m² and the velocity is 3600 / 0.5 / 3600 = 2 m/s.
                double faceVelocity = standardAirflow / (width / 1000 * model.cornerDistanceA / 1000) / 3600;
                return faceVelocity;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Outlet enthalpy in kJ/kg, with W in g/kg (hence /1000). It uses 1.005 and 2257, whereas
        /// the inlet enthalpy uses 1.006 and 2501, so inlet and outlet values do not come from the
        /// same formula.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeEnthalpy(double temperature, double W)
        {
            try
            {
                // With 15 °C and 8 g/kg, the result is 15.075 + 0.008 × (2257 + 27.9) ≈ 33.35
                // kJ/kg.
                double enthalpy = 1.005 * temperature + W / 1000 * (2257 + 1.86 * temperature);
                return enthalpy;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Uses the final (possibly wet) outlet temperature, unlike
        /// ComputeDryOutletSaturationPressure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeOutletSaturationPressure(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                // The final outlet temperature is evaluated twice, here and inside the Kelvin
                // helper, and each evaluation repeats the whole efficiency chain.
                double outletTemperature = ComputeOutletTemperature(inputData, control);
                double temperatureK = ComputeOutletTemperatureKelvin(inputData, control);
                double saturationPressure;
                // The branch is chosen on the outlet temperature in °C, while both formulas take
                // Kelvin.
                if (outletTemperature > 0)
                {
                    saturationPressure = 101325 * (Math.Pow(10, 20.82648355 - (2948.997118) / temperatureK - 5.02808 * Math.Log10(temperatureK) - 29811.33781 * Math.Pow(10, -temperatureK / 32.923061) + 25.21934913 * Math.Pow(10, -1302.8503 / temperatureK)));
                    return saturationPressure;
                }
                saturationPressure = 101325 * (Math.Pow(10, -0.935424358 - (2484.919038) / temperatureK + 3.56654 * Math.Log10(temperatureK) - temperatureK / 311.5359305));
                return saturationPressure;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Relative humidity at the final outlet temperature, clamped to 100.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeOutletRelativeHumidity(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                // Uses the final outlet humidity ratio, so on the warm side the result reflects
                // the water removed by condensation.
                double humidityRatio = ComputeOutletHumidityRatio(inputData, control);
                double saturationPressure = ComputeOutletSaturationPressure(inputData, control);
                // RH = 100 · pv / psat, with pv = x·p / (x + 0.62198). At 101325 Pa, 0.00726 kg/kg
                // gives pv ≈ 1169 Pa, so a saturation pressure of 2339 Pa yields about 50 %.
                double relativeHumidity = 100 * (humidityRatio * barometricPressure / (humidityRatio + 0.62198) / saturationPressure);
                if (relativeHumidity > 100)
                    return 100;
                return relativeHumidity;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Saturation pressure at the condensing outlet temperature, on the warm side only; 0
        /// elsewhere.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeCondensingSaturationPressure(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                // Only the warm side, while condensing or saturated, gets a value.
                // ComputeSaturationPressure is called here without the 0.1 K rounding of
                // ComputeSaturationVapourPressure.
                if (inputData.Season.Equals(Season.WINTER))
                {
                    switch (control)
                    {
                        case AirSide.Supply: return 0;
                        case AirSide.Exhaust:
                            {
                                bool isCondensing = IsCondensing(inputData, control);
                                bool isSaturated = IsSaturated(inputData, control);
                                if (isCondensing || isSaturated)
                                {
                                    double outletTemperature = ComputeCondensingOutletTemperature(inputData, control);
                                    double saturationPressure = ComputeSaturationPressure(outletTemperature, barometricPressure);
                                    return saturationPressure;
                                }
                                return 0;
                            }
                    }
                }
                if (inputData.Season.Equals(Season.SUMMER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                bool isCondensing = IsCondensing(inputData, control);
                                bool isSaturated = IsSaturated(inputData, control);
                                if (isCondensing || isSaturated)
                                {
                                    double outletTemperature = ComputeCondensingOutletTemperature(inputData, control);
                                    double saturationPressure = ComputeSaturationPressure(outletTemperature, barometricPressure);
                                    return saturationPressure;
                                }
                                return 0;
                            }
                        case AirSide.Exhaust: return 0;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Saturation humidity ratio at the condensing outlet temperature, on the warm side only.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeCondensingSaturationHumidity(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                if (inputData.Season.Equals(Season.WINTER))
                {
                    switch (control)
                    {
                        case AirSide.Supply: return 0;
                        case AirSide.Exhaust:
                            {
                                bool isCondensing = IsCondensing(inputData, control);
                                bool isSaturated = IsSaturated(inputData, control);
                                if (isCondensing || isSaturated)
                                {
                                    double saturationPressure = ComputeCondensingSaturationPressure(inputData, control);
                                    // Saturation humidity ratio is 0.62198·psat / (p − psat). A
                                    // psat of 1228 Pa at 101325 Pa gives about 0.00763 kg/kg.
                                    double humidityRatio = 0.62198 * saturationPressure / (barometricPressure - saturationPressure);
                                    return humidityRatio;
                                }
                                return 0;
                            }
                    }
                }
                if (inputData.Season.Equals(Season.SUMMER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                bool isCondensing = IsCondensing(inputData, control);
                                bool isSaturated = IsSaturated(inputData, control);
                                if (isCondensing || isSaturated)
                                {
                                    double saturationPressure = ComputeCondensingSaturationPressure(inputData, control);
                                    double humidityRatio = 0.62198 * saturationPressure / (barometricPressure - saturationPressure);
                                    return humidityRatio;
                                }
                                return 0;
                            }
                        case AirSide.Exhaust: return 0;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Heat flow of the cooling side from its wet outlet temperature. The warm side takes the
        /// same value negated, so the two sides always balance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeWetHeatFlow(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                bool isCondensing = IsCondensing(inputData, control);
                bool isSaturated = IsSaturated(inputData, control);
                // With no condensation and no saturation the result is 0. ComputeHeatRecoveryWet
                // also makes this test itself before calling.
                if (!isCondensing && !isSaturated)
                    return 0;
                if (inputData.Season.Equals(Season.WINTER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                // The cooling side's wet outlet temperature uses the enhanced
                                // efficiency without ComputeWetEfficiency's depth correction. With
                                // a rate of 335 W/K, an inlet of -5 °C and a wet outlet of 17 °C,
                                // the heat flow is 22 × 335 = 7370 W.
                                double outletTemperature = ComputeWetOutletTemperature(inputData, control);
                                double heatCapacityRate = ComputeHeatCapacityRate(inputData.S_Airflow, inputData.S_RelativeHumidity, inputData.S_Temperature);
                                double heatFlow = (outletTemperature - inputData.S_Temperature) * heatCapacityRate;
                                return heatFlow;
                            }
                        case AirSide.Exhaust:
                            {
                                // The warm side takes the negated cooling-side flow, so energy
                                // balances by construction and ComputeOutletEnthalpyWet sees a
                                // negative flow on the warm side.
                                double heatFlow = -ComputeWetHeatFlow(inputData, AirSide.Supply);
                                return heatFlow;
                            }
                    }
                }
                if (inputData.Season.Equals(Season.SUMMER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                double heatFlow = -ComputeWetHeatFlow(inputData, AirSide.Exhaust);
                                return heatFlow;
                            }
                        case AirSide.Exhaust:
                            {
                                double outletTemperature = ComputeWetOutletTemperature(inputData, control);
                                double heatCapacityRate = ComputeHeatCapacityRate(inputData.E_Airflow, inputData.E_RelativeHumidity, inputData.E_Temperature);
                                double heatFlow = (outletTemperature - inputData.E_Temperature) * heatCapacityRate;
                                return heatFlow;
                            }
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Wet outlet enthalpy = inlet enthalpy + heat flow × 3.6 / dry-air mass flow. This
        /// converts the per-second heat flow back to the per-hour mass flow basis.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeOutletEnthalpyWet(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                if (inputData.Season.Equals(Season.WINTER))
                {
                    switch (control)
                    {
                        case AirSide.Supply: return 0;
                        case AirSide.Exhaust:
                            {
                                bool isCondensing = IsCondensing(inputData, control);
                                bool isSaturated = IsSaturated(inputData, control);
                                if (isCondensing || isSaturated)
                                {
                                    double inletEnthalpy = ComputeInletEnthalpy(inputData.E_Temperature, inputData.E_RelativeHumidity);
                                    double heatFlow = ComputeWetHeatFlow(inputData, control);
                                    double dryAirMassFlow = ComputeDryAirMassFlow(inputData.E_Airflow, inputData.E_RelativeHumidity, inputData.E_Temperature);
                                    // Heat flow in W times 3.6 gives kJ/h, and dividing by dry air
                                    // in kg/h gives kJ/kg. A flow of −7370 W with 1190 kg/h lowers
                                    // the enthalpy by about 22.3 kJ/kg.
                                    double outletEnthalpy = inletEnthalpy + heatFlow * 3.6 / dryAirMassFlow;
                                    return outletEnthalpy;
                                }
                                return 0;
                            }
                    }
                    return 0;
                }
                if (inputData.Season.Equals(Season.SUMMER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                bool isCondensing = IsCondensing(inputData, control);
                                bool isSaturated = IsSaturated(inputData, control);
                                if (isCondensing || isSaturated)
                                {
                                    double inletEnthalpy = ComputeInletEnthalpy(inputData.S_Temperature, inputData.S_RelativeHumidity);
                                    double heatFlow = ComputeWetHeatFlow(inputData, control);
                                    double dryAirMassFlow = ComputeDryAirMassFlow(inputData.S_Airflow, inputData.S_RelativeHumidity, inputData.S_Temperature);
                                    double outletEnthalpy = inletEnthalpy + heatFlow * 3.6 / dryAirMassFlow;
                                    return outletEnthalpy;
                                }
                                return 0;
                            }
                        case AirSide.Exhaust: return 0;
                    }
                }
                return 0;
            }
            catch (Exception)
            {
                // Unlike most methods here, this one rethrows its exceptions, so they reach the
                // caller's catch rather than being reported from this method.
                throw;
            }
        }
        /// <summary>
        /// Outlet temperature of the condensing warm stream, found by stepping
        /// SolveOutletTemperature down to the wet outlet enthalpy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeCondensingOutletTemperature(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                if (inputData.Season.Equals(Season.WINTER))
                {
                    switch (control)
                    {
                        case AirSide.Supply: return 0;
                        case AirSide.Exhaust:
                            {
                                bool isCondensing = IsCondensing(inputData, control);
                                bool isSaturated = IsSaturated(inputData, control);
                                if (isCondensing || isSaturated)
                                {
                                    double inletHumidityRatio = ComputeHumidityRatio(inputData.E_Temperature, inputData.E_RelativeHumidity);
                                    double outletEnthalpy = ComputeOutletEnthalpyWet(inputData, control);
                                    // The walk starts at the exhaust inlet temperature with its
                                    // humidity ratio and heads toward the supply temperature until
                                    // the enthalpy falls to the wet outlet value.
                                    double outletTemperature = SolveOutletTemperature(inputData.S_Temperature, inputData.E_Temperature, inletHumidityRatio, outletEnthalpy, barometricPressure);
                                    return outletTemperature;
                                }
                                return 0;
                            }
                    }
                    return 0;
                }
                if (inputData.Season.Equals(Season.SUMMER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                bool isCondensing = IsCondensing(inputData, control);
                                bool isSaturated = IsSaturated(inputData, control);
                                if (isCondensing || isSaturated)
                                {
                                    double inletHumidityRatio = ComputeHumidityRatio(inputData.S_Temperature, inputData.S_RelativeHumidity);
                                    double outletEnthalpy = ComputeOutletEnthalpyWet(inputData, control);
                                    // Summer mirrors the winter call: the walk starts at the
                                    // supply state and heads toward the exhaust temperature.
                                    double outletTemperature = SolveOutletTemperature(inputData.E_Temperature, inputData.S_Temperature, inletHumidityRatio, outletEnthalpy, barometricPressure);
                                    return outletTemperature;
                                }
                                return 0;
                            }
                        case AirSide.Exhaust: return 0;
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// On the warm side the outlet humidity ratio is capped at saturation at the condensing
        /// outlet temperature. The value in parentheses recovers x from h = 1.006t + x(2501 +
        /// 1.8t). A cold side never changes moisture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeOutletHumidityRatio(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                if (inputData.Season.Equals(Season.WINTER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                // The cooled stream neither gains nor loses water, so its outlet
                                // humidity ratio is its inlet ratio.
                                double humidityRatio = ComputeHumidityRatio(inputData.S_Temperature, inputData.S_RelativeHumidity);
                                return humidityRatio;
                            }
                        case AirSide.Exhaust:
                            {
                                bool isCondensing = IsCondensing(inputData, control);
                                bool isSaturated = IsSaturated(inputData, control);
                                if (isCondensing || isSaturated)
                                {
                                    double saturationHumidity = ComputeCondensingSaturationHumidity(inputData, control);
                                    double outletEnthalpy = ComputeOutletEnthalpyWet(inputData, control);
                                    double outletTemperature = ComputeCondensingOutletTemperature(inputData, control);
                                    // With an outlet enthalpy of 30 kJ/kg at 8 °C, the enthalpy
                                    // route gives (30 − 8.048) / 2515.4 ≈ 0.00873. If saturation
                                    // at 8 °C is 0.00666, the smaller value, 0.00666, is returned.
                                    double humidityRatio = Math.Min(saturationHumidity, (outletEnthalpy - 1.006 * outletTemperature) / (2501 + 1.8 * outletTemperature));
                                    return humidityRatio;
                                }
                                return ComputeHumidityRatio(inputData.E_Temperature, inputData.E_RelativeHumidity);
                            }
                    }
                }
                if (inputData.Season.Equals(Season.SUMMER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                bool isCondensing = IsCondensing(inputData, control);
                                bool isSaturated = IsSaturated(inputData, control);
                                if (isCondensing || isSaturated)
                                {
                                    double saturationHumidity = ComputeCondensingSaturationHumidity(inputData, control);
                                    double outletEnthalpy = ComputeOutletEnthalpyWet(inputData, control);
                                    double outletTemperature = ComputeCondensingOutletTemperature(inputData, control);
                                    double humidityRatio = Math.Min(saturationHumidity, (outletEnthalpy - 1.006 * outletTemperature) / (2501 + 1.8 * outletTemperature));
                                    return humidityRatio;
                                }
                                return ComputeHumidityRatio(inputData.S_Temperature, inputData.S_RelativeHumidity);
                            }
                        case AirSide.Exhaust:
                            {
                                // In summer the exhaust is the cooled stream, so it keeps its
                                // inlet humidity ratio.
                                double humidityRatio = ComputeHumidityRatio(inputData.E_Temperature, inputData.E_RelativeHumidity);
                                return humidityRatio;
                            }
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        #endregion

        #region Function.Math
        /// <summary>
        /// Divides by 250; a radius of 125 gives 0.5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeRadiusRatio(double radius)
        {
            try
            {
                return radius / 250;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// 250·√2 − 30 = 353.55 − 30 = 323.55, which rounds to 324.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeDiagonalLength()
        {
            try
            {
                return Math.Round(250 * Math.Sqrt(2) - 30, 0);
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Number of 500-wide sections, rounded up. A width of 1000 gives 2 and 1001 gives 3; any
        /// width above 0 up to 500 gives 1, and 0 gives 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeSectionCount(double width)
        {
            try
            {
                double sectionCount = Math.Ceiling(width / 500);
                return sectionCount;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Scales an airflow by 1.2 / density. With ignoreTemperature set, density is taken at 20
        /// °C and 40 % rather than at the given state. At a density of 1.2 kg/m³ the airflow is
        /// returned unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ConvertAirflow(double airflow, double humidity, double temperature, bool ignoreTemperature = false)
        {
            try
            {
                // At 101325 Pa the 20 °C, 40 % density is about 1.2, so the standard conversion
                // barely changes the airflow. At 90000 Pa that density is about 1.066, and 1000
                // m³/h becomes about 1126 m³/h.
                double density = (ignoreTemperature) ? ComputeAirDensity(20, 40) : ComputeAirDensity(temperature, humidity);
                double convertedAirflow = airflow * 1.2 / density;
                return convertedAirflow;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Density ratio relative to the 84134.05 divisor, with a correction term using the
        /// pressure in hPa. Only the outlet actual-airflow calculation uses it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeDensityRatio()
        {
            double pressureHpa = barometricPressure / 100;
            // Reads the stored pressure, so outlet actual airflow follows
            // ChangeBarometricPressure. At 101325 Pa the result is 1.20433 × (1 − 274.0036 /
            // 1013.25 / 1000) ≈ 1.2040; the divisor 84134.05 is the product ComputeBypass forms
            // for a 20 °C supply.
            double densityRatio = (barometricPressure / 84134.05) * (1 - 274.0036 / pressureHpa / 1000);
            return densityRatio;
        }
        /// <summary>
        /// Converts the inlet airflow to a volume at the outlet temperature. It calls the full
        /// efficiency chain through ComputeOutletTemperatureKelvin, so it depends on the season
        /// already being set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeOutletActualAirflow(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                bool isExhaust = AirSide.Exhaust.Equals(control);
                double airflow = isExhaust ? inputData.E_Airflow : inputData.S_Airflow;
                double temperature = isExhaust ? inputData.E_Temperature : inputData.S_Temperature;
                double humidity = isExhaust ? inputData.E_RelativeHumidity : inputData.S_RelativeHumidity;
                double humidityRatio = ComputeHumidityRatio(temperature, humidity);
                // The outlet temperature comes from the wet efficiency chain, which needs the
                // season and model set. Compute calls this method before converting the airflows.
                double outletTemperatureK = ComputeOutletTemperatureKelvin(inputData, control);
                double densityRatio = ComputeDensityRatio();
                // Volume times the density ratio gives a mass flow, and dividing by the moist-air
                // density at the outlet temperature and inlet humidity ratio turns it back into a
                // volume. For example, 1000 m³/h becomes 1204 kg/h; at 15 °C and 0.007 kg/kg the
                // density is about 1.22, giving about 987 m³/h.
                double massFlow = airflow * densityRatio;
                double actualAirflow = massFlow / (barometricPressure * (1 + humidityRatio) / (1 + 1.6078 * humidityRatio) / (287.055 * outletTemperatureK));
                return actualAirflow;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        #endregion

        #region Function.Math.Others
        /// <summary>
        /// Adds 273.15 to the dry outlet temperature, which is recomputed on every call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeDryOutletTemperatureKelvin(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                double outletTemperature = ComputeDryOutletTemperature(inputData, control);
                return 273.15 + outletTemperature;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeOutletTemperatureKelvin(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                double outletTemperature = ComputeOutletTemperature(inputData, control);
                double temperatureK = 273.15 + outletTemperature;
                return temperatureK;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Outlet temperature from the wet or dry efficiency in percent. Supply moves from S toward
        /// E, and exhaust moves from E toward S, by the same fraction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeOutletTemperature(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                double outletTemperature = 0;
                bool isSupply = control.Equals(AirSide.Supply);
                // Each side asks for its own wet efficiency, so the two sides can move by
                // different fractions. With S −5, E 22 and 75 % on both sides, the supply leaves
                // at 15.25 °C and the exhaust at 1.75 °C.
                double efficiency = ComputeWetEfficiency(inputData, control);
                if (isSupply)
                {
                    outletTemperature = ((inputData.E_Temperature - inputData.S_Temperature) * (efficiency / 100) + inputData.S_Temperature);
                }
                else
                {
                    outletTemperature = (inputData.E_Temperature - (efficiency / 100) * (inputData.E_Temperature - inputData.S_Temperature));
                }
                return outletTemperature;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Wet efficiency = limited enhancement ratio × dry efficiency, computed only on the
        /// cooling side. It is 0 when there is no condensation or saturation, which makes
        /// ComputeWetEfficiency fall back to the dry value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeEnhancedEfficiency(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                // Both flags are evaluated before the season check, so they are computed even on
                // the branches that return 0.
                bool isCondensing = IsCondensing(inputData, control);
                bool isSaturated = IsSaturated(inputData, control);
                if (inputData.Season.Equals(Season.WINTER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                if (isCondensing || isSaturated)
                                {
                                    double enhancementRatio = ComputeLimitedEnhancementRatio(inputData, control);
                                    double dryEfficiency = ComputeDryEfficiency(inputData, control);
                                    // The enhancement ratio multiplies the dry efficiency in
                                    // percent; a ratio of 1.09 applied to 70 % gives 76.3 %.
                                    double efficiency = enhancementRatio * dryEfficiency;
                                    return efficiency;
                                }
                                return 0;
                            }
                        case AirSide.Exhaust: return 0;
                    }
                }
                if (inputData.Season.Equals(Season.SUMMER))
                {
                    switch (control)
                    {
                        case AirSide.Supply: return 0;
                        case AirSide.Exhaust:
                            {
                                if (isCondensing || isSaturated)
                                {
                                    double enhancementRatio = ComputeLimitedEnhancementRatio(inputData, control);
                                    double dryEfficiency = ComputeDryEfficiency(inputData, control);
                                    double efficiency = enhancementRatio * dryEfficiency;
                                    return efficiency;
                                }
                                return 0;
                            }
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Empirical condensation factor from the warm stream's relative humidity and the dew-point
        /// margin. The margin is reduced by 0.0028·(100 − RH)², so dry air seldom yields a positive
        /// factor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeRawCondensationFactor(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                if (inputData.Season.Equals(Season.WINTER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                if (inputData.E_Temperature >= 100)
                                    return 1;
                                double dewPointMargin = ComputeDewPointMargin(inputData);
                                // With an exhaust RH of 60 and a dew-point margin of 10 K: (−0.15
                                // + 1.15) × 0.6 / 24 × (10 − 0.0028 × 1600) = 0.6 / 24 × 5.52 ≈
                                // 0.138. At RH 30 the same margin gives 10 − 13.72 < 0, so the
                                // factor is negative.
                                double factor = (-0.0025 * inputData.E_RelativeHumidity + 1.15) * inputData.E_RelativeHumidity / 100 * (1d / 24) * (dewPointMargin - 0.0028 * Math.Pow((100 - inputData.E_RelativeHumidity), 2));
                                return factor;
                            }
                        case AirSide.Exhaust: return 0;
                    }
                }
                if (inputData.Season.Equals(Season.SUMMER))
                {
                    switch (control)
                    {
                        case AirSide.Supply: return 0;
                        case AirSide.Exhaust:
                            {
                                if (inputData.E_Temperature >= 100)
                                    return 1;
                                double dewPointMargin = ComputeDewPointMargin(inputData);
                                // Summer uses the humidity of the supply stream, which is the one
                                // that condenses in summer, with the same empirical form as
                                // winter.
                                double factor = (-0.0025 * inputData.S_RelativeHumidity + 1.15) * inputData.S_RelativeHumidity / 100 * (1d / 24) * (dewPointMargin - 0.0028 * Math.Pow((100 - inputData.S_RelativeHumidity), 2));
                                return factor;
                            }
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Clamps the raw condensation factor to the range 0 to 0.25.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeCondensationFactor(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                if (inputData.Season.Equals(Season.WINTER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                double factor = ComputeRawCondensationFactor(inputData, control);
                                // The winter example factor of 0.138 passes unchanged. A raw 0.4
                                // is cut to 0.25, and a negative one to 0, which later makes the
                                // enhancement ratio exactly 1.
                                if (factor < 0)
                                    return 0;
                                if (factor > 0.25)
                                    return 0.25;
                                return factor;
                            }
                        case AirSide.Exhaust: return 0;
                    }
                }
                if (inputData.Season.Equals(Season.SUMMER))
                {
                    switch (control)
                    {
                        case AirSide.Supply: return 0;
                        case AirSide.Exhaust:
                            {
                                double factor = ComputeRawCondensationFactor(inputData, control);
                                if (factor < 0)
                                    return 0;
                                if (factor > 0.25)
                                    return 0.25;
                                return factor;
                            }
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Enhancement ratio = 1 + (1 − η³) · condensation factor. The less efficient the dry
        /// exchanger, the more condensation can add. A factor of 0 gives exactly 1, which reads as
        /// no condensation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeEnhancementRatio(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                if (inputData.Season.Equals(Season.WINTER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                double dryEfficiency = ComputeDryEfficiency(inputData, control);
                                double condensationFactor = ComputeCondensationFactor(inputData, control);
                                // With a dry efficiency of 70 % and a factor of 0.138: (1 − 0.343)
                                // × 0.138 + 1 ≈ 1.091. At the 0.25 cap and a dry efficiency of 98
                                // %: (1 − 0.941) × 0.25 + 1 ≈ 1.015.
                                double enhancementRatio = (1 - Math.Pow(dryEfficiency / 100, 3)) * condensationFactor + 1;
                                return enhancementRatio;
                            }
                        case AirSide.Exhaust: return 0;
                    }
                }
                if (inputData.Season.Equals(Season.SUMMER))
                {
                    switch (control)
                    {
                        case AirSide.Supply: return 0;
                        case AirSide.Exhaust:
                            {
                                double dryEfficiency = ComputeDryEfficiency(inputData, control);
                                double condensationFactor = ComputeCondensationFactor(inputData, control);
                                double enhancementRatio = (1 - Math.Pow(dryEfficiency / 100, 3)) * condensationFactor + 1;
                                return enhancementRatio;
                            }
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Vapour pressure of the stream whose dew point matters: exhaust in winter, supply in
        /// summer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeVapourPressure(DALBEBEX.Entities.EvneTiaInputData inputData)
        {
            try
            {
                // Uses the rounded saturation pressure of ComputeSaturationVapourPressure, as the
                // humidity ratio does.
                double humidity = inputData.Season.Equals(Season.WINTER) ? inputData.E_RelativeHumidity : inputData.S_RelativeHumidity;
                double temperature = inputData.Season.Equals(Season.WINTER) ? inputData.E_Temperature : inputData.S_Temperature;
                double saturationPressure = ComputeSaturationVapourPressure(temperature);
                double vapourPressure = saturationPressure * humidity / 100;
                return vapourPressure;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Uses the exhaust air in winter and the supply air in summer. Above 0 °C it applies a
        /// dew-point fit on the vapour pressure; otherwise a frost-point fit on kPa. A vapour
        /// pressure of 0 makes Math.Log return negative infinity.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeDewPoint(DALBEBEX.Entities.EvneTiaInputData inputData)
        {
            try
            {
                double temperature = inputData.Season.Equals(Season.WINTER) ? inputData.E_Temperature : inputData.S_Temperature;
                double vapourPressure = ComputeVapourPressure(inputData);
                // The branch is chosen on the stream's inlet temperature, not on the dew point
                // itself. For pv 1169 Pa: ln 1169 ≈ 7.064 and 4042.9 / (7.064 − 23.5771) ≈ −244.8,
                // so the dew point is 37.58 + 244.8 − 273.15 ≈ 9.3 °C.
                if (temperature > 0)
                {
                    double dewPoint = 37.58 - (4042.9) / (Math.Log(vapourPressure) - 23.5771) - 273.15;
                    return dewPoint;
                }
                // The frost branch works in kPa. A pv of 300 Pa gives ln 0.3 ≈ −1.204, so the
                // result is 6.09 − 15.18 + 0.72 ≈ −8.4 °C.
                double frostPoint = 6.09 + 12.608 * Math.Log(vapourPressure / 1000) + 0.4959 * Math.Pow(Math.Log(vapourPressure / 1000), 2);
                return frostPoint;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Dew point of the warm, humid stream minus the inlet temperature of the cold stream.
        /// Positive values mean the cold plate is below the dew point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeDewPointMargin(DALBEBEX.Entities.EvneTiaInputData inputData)
        {
            try
            {
                double temperature = inputData.Season.Equals(Season.WINTER) ? inputData.S_Temperature : inputData.E_Temperature;
                double dewPoint = ComputeDewPoint(inputData);
                // In winter this is the exhaust dew point minus the supply inlet temperature, for
                // example 9.3 − (−5) = 14.3 K.
                return dewPoint - temperature;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Dry efficiency in percent, raised by (depth + thickness override) percent of itself and
        /// clamped to 100. For example, 70 % with overrides 1.5 and 3 gives 70 × 1.045 = 73.15.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeDryEfficiency(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                double efficiency = 0, correction = 0;
                double temperatureEfficiency = ComputeTemperatureEfficiency(inputData, control);
                efficiency = temperatureEfficiency * 100;
                correction = efficiency * ((inputData.GetModel().GetDepthOverride() + inputData.GetModel().GetThicknessOverride()) / 100);
                double correctedEfficiency = efficiency + correction;
                return (correctedEfficiency > 100) ? 100 : correctedEfficiency;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Caps the enhancement ratio so that ratio × dry efficiency never exceeds 99 %. With a dry
        /// efficiency of 0, the limit is infinite.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeLimitedEnhancementRatio(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                if (inputData.Season.Equals(Season.WINTER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                double enhancementRatio = ComputeEnhancementRatio(inputData, control);
                                double dryEfficiency = ComputeDryEfficiency(inputData, control);
                                // With a dry efficiency of 70 % the cap is 99 / 70 ≈ 1.414, far
                                // above typical ratios. At 98 % the cap is 1.0102, so the ratio of
                                // 1.015 from the 0.25 cap is cut to 1.0102 and the wet efficiency
                                // stops at 99 %.
                                double limit = 99 / dryEfficiency;
                                if (enhancementRatio >= limit)
                                    return limit;
                                return enhancementRatio;
                            }
                        case AirSide.Exhaust: return 0;
                    }
                }
                if (inputData.Season.Equals(Season.SUMMER))
                {
                    switch (control)
                    {
                        case AirSide.Supply: return 0;
                        case AirSide.Exhaust:
                            {
                                double enhancementRatio = ComputeEnhancementRatio(inputData, control);
                                double dryEfficiency = ComputeDryEfficiency(inputData, control);
                                double limit = 99 / dryEfficiency;
                                if (enhancementRatio >= limit)
                                    return limit;
                                return enhancementRatio;
                            }
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Winter supply and summer exhaust are the only sides with a wet outlet temperature. Every
        /// other case, and the dry case, returns 0 rather than a temperature.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeWetOutletTemperature(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                if (inputData.Season.Equals(Season.WINTER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                bool isCondensing = IsCondensing(inputData, control);
                                bool isSaturated = IsSaturated(inputData, control);
                                if (isCondensing || isSaturated)
                                {
                                    double efficiency = ComputeEnhancedEfficiency(inputData, control);
                                    // Winter supply moves from S toward E by the enhanced
                                    // fraction: S −5, E 22 and 80 % give −5 + 21.6 = 16.6 °C.
                                    double outletTemperature = inputData.S_Temperature + efficiency * (inputData.E_Temperature - inputData.S_Temperature) / 100;
                                    return outletTemperature;
                                }
                                return 0;
                            }
                        case AirSide.Exhaust: return 0;
                    }
                }
                if (inputData.Season.Equals(Season.SUMMER))
                {
                    switch (control)
                    {
                        case AirSide.Supply: return 0;
                        case AirSide.Exhaust:
                            {
                                bool isCondensing = IsCondensing(inputData, control);
                                bool isSaturated = IsSaturated(inputData, control);
                                if (isCondensing || isSaturated)
                                {
                                    double efficiency = ComputeEnhancedEfficiency(inputData, control);
                                    double outletTemperature = inputData.E_Temperature + efficiency * (inputData.S_Temperature - inputData.E_Temperature) / 100;
                                    return outletTemperature;
                                }
                                return 0;
                            }
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        #endregion

        #region Function.Humidity
        /// <summary>
        /// Saturation is decided on the side that is cooled (exhaust in winter, supply in summer).
        /// The opposite side returns the same answer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool IsSaturated(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                if (inputData.Season.Equals(Season.WINTER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                // Winter supply defers to the exhaust test, so both sides report
                                // whether the cooled exhaust saturates.
                                bool isSaturated = IsSaturated(inputData, AirSide.Exhaust);
                                return isSaturated;
                            }
                        case AirSide.Exhaust:
                            {
                                // Saturation is tested with the exhaust's inlet moisture at its
                                // dry outlet temperature; a value over 100 % means the cooled air
                                // cannot hold that water.
                                double relativeHumidity = ComputeDryOutletRelativeHumidity(inputData, control);
                                // The 200 °C bound never limits anything here, because Compute
                                // rejects temperatures above 50.
                                bool isSaturated = relativeHumidity > 100 && inputData.E_Temperature < 200;
                                return isSaturated;
                            }
                    }
                }
                if (inputData.Season.Equals(Season.SUMMER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                double relativeHumidity = ComputeDryOutletRelativeHumidity(inputData, control);
                                bool isSaturated = relativeHumidity > 100 && inputData.S_Temperature < 200;
                                return isSaturated;
                            }
                        case AirSide.Exhaust:
                            {
                                bool isSaturated = IsSaturated(inputData, AirSide.Supply);
                                return isSaturated;
                            }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return false;
            }
        }
        /// <summary>
        /// Condensation is decided on the cooling side only (supply in winter, exhaust in summer)
        /// by an enhancement ratio above 1. The other side mirrors that answer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool IsCondensing(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                if (inputData.Season.Equals(Season.WINTER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                double enhancementRatio = ComputeLimitedEnhancementRatio(inputData, control);
                                // The ratio must be strictly above 1. A condensation factor
                                // clamped to 0 gives exactly 1, which means no condensation.
                                bool isCondensing = enhancementRatio > 1;
                                return isCondensing;
                            }
                        case AirSide.Exhaust:
                            {
                                bool isCondensing = IsCondensing(inputData, AirSide.Supply);
                                return isCondensing;
                            }
                    }
                }
                if (inputData.Season.Equals(Season.SUMMER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                // Summer supply defers to the exhaust decision, so both sides
                                // agree on whether condensation occurs.
                                bool isCondensing = IsCondensing(inputData, AirSide.Exhaust);
                                return isCondensing;
                            }
                        case AirSide.Exhaust:
                            {
                                double enhancementRatio = ComputeLimitedEnhancementRatio(inputData, control);
                                bool isCondensing = enhancementRatio > 1;
                                return isCondensing;
                            }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return false;
            }
        }
        /// <summary>
        /// Relative humidity the inlet moisture would have at the dry outlet temperature. This is
        /// not clamped, so values above 100 signal saturation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeDryOutletRelativeHumidity(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                bool isExhaust = AirSide.Exhaust.Equals(control);
                double temperature = isExhaust ? inputData.E_Temperature : inputData.S_Temperature;
                double humidity = isExhaust ? inputData.E_RelativeHumidity : inputData.S_RelativeHumidity;
                double humidityRatio = ComputeHumidityRatio(temperature, humidity);
                double saturationPressure = ComputeDryOutletSaturationPressure(inputData, control);
                // This uses the same relation as the clamped outlet humidity. A ratio of 0.00995
                // kg/kg gives pv ≈ 1595 Pa, so at a dry outlet where psat is 705 Pa the value is
                // about 226 %, well past saturation.
                double relativeHumidity = 100 * (humidityRatio * barometricPressure / (humidityRatio + 0.62198) / saturationPressure);
                return relativeHumidity;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Saturation pressure at the dry outlet temperature. It switches formula strictly above 0
        /// °C, the same split as the other saturation routines.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeDryOutletSaturationPressure(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                // The dry outlet temperature is computed twice, once here for the branch test and
                // again inside the Kelvin helper.
                double outletTemperature = ComputeDryOutletTemperature(inputData, control);
                double temperatureK = ComputeDryOutletTemperatureKelvin(inputData, control);
                if (outletTemperature > 0)
                {
                    double firstExponent = (-temperatureK / 32.923061);
                    double secondExponent = (-1302.8503 / temperatureK);
                    double exponent = (20.82648355 - (2948.997118) / temperatureK - 5.02808 * Math.Log10(temperatureK) - 29811.33781 * Math.Pow(10, firstExponent) + 25.21934913 * Math.Pow(10, secondExponent));
                    double saturationPressure = 101325 * (Math.Pow(10, exponent));
                    return saturationPressure;
                }
                double iceExponent = (-0.935424358 - (2484.919038) / temperatureK + 3.56654 * Math.Log10(temperatureK) - temperatureK / 311.5359305);
                double iceSaturationPressure = 101325 * (Math.Pow(10, iceExponent));
                return iceSaturationPressure;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Outlet temperature from the temperature efficiency alone, with no depth or thickness
        /// correction and no condensation effect. Saturation and condensation tests are built on
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeDryOutletTemperature(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                bool isExhaust = AirSide.Exhaust.Equals(control);
                double temperature = isExhaust ? inputData.E_Temperature : inputData.S_Temperature;
                double otherTemperature = isExhaust ? inputData.S_Temperature : inputData.E_Temperature;
                double temperatureEfficiency = ComputeTemperatureEfficiency(inputData, control);
                // Temperature efficiency is on a 0–1 scale here. With S −5, E 22 and 0.7 on both
                // sides, the supply outlet is 13.9 °C and the exhaust outlet 3.1 °C.
                double outletTemperature = temperature + temperatureEfficiency * (otherTemperature - temperature);
                return outletTemperature;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Quadratic fit for the air Prandtl number, which is close to 0.718 near 0 °C.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputePrandtlNumber(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                double meanTemperature = ComputeMeanTemperature(inputData, control);
                // At a mean of 8.5 °C: 0.0000506 − 0.0017 + 0.718 ≈ 0.7164.
                double prandtlNumber = 0.0000007 * Math.Pow(meanTemperature, 2) - 0.0002 * meanTemperature + 0.718;
                return prandtlNumber;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Kinematic viscosity in m²/s. For example, 20 °C gives (1.866 + 13.748) × 1e-6, which is
        /// about 15.6e-6.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeKinematicViscosity(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                double meanTemperature = ComputeMeanTemperature(inputData, control);
                double scale = Math.Pow(10, -6);
                double viscosity = (0.0933 * meanTemperature + 13.748) * scale;
                return viscosity;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Reynolds number with Dh converted to metres. It uses the channel velocity at the doubled
        /// inputData.Width.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeReynoldsNumber(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                bool isExhaust = AirSide.Exhaust.Equals(control);
                double airflow = isExhaust ? inputData.E_Airflow : inputData.S_Airflow;
                double temperature = isExhaust ? inputData.E_Temperature : inputData.S_Temperature;
                double humidity = isExhaust ? inputData.E_RelativeHumidity : inputData.S_RelativeHumidity;
                double velocity = ComputeChannelVelocity(airflow, humidity, temperature, inputData.GetModel(), inputData.Width);
                double hydraulicDiameter = GetHydraulicDiameter();
                double viscosity = ComputeKinematicViscosity(inputData, control);
                // The hydraulic diameter of 3.6 becomes 0.0036 m, so 2 m/s × 0.0036 / 15.6e-6 ≈
                // 461.
                double reynoldsNumber = velocity * hydraulicDiameter / 1000 / viscosity;
                return reynoldsNumber;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// The 250 in Dh/250 is the plate length in millimetres used throughout (see the 250 × 250
        /// plate area).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeLaminarNusselt(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                double prandtlNumber = ComputePrandtlNumber(inputData, control);
                double reynoldsNumber = ComputeReynoldsNumber(inputData, control);
                double hydraulicDiameter = GetHydraulicDiameter();
                // With Re 461, Pr 0.716 and Dh/250 = 0.0144: 336 + 28.6 × 461 × 0.716 × 0.0144 ≈
                // 472, and its cube root through the exponent 0.333333 is about 7.78.
                double nusselt = Math.Pow(336 + 28.6 * reynoldsNumber * prandtlNumber * (hydraulicDiameter / 250), 0.333333);
                return nusselt;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Below about Re^0.86 = 100 the turbulent term turns negative. It only enters squared, so
        /// its sign is lost.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeTurbulentNusselt(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                double reynoldsNumber = ComputeReynoldsNumber(inputData, control);
                double prandtlNumber = ComputePrandtlNumber(inputData, control);
                // With Re 461: 461^0.86 ≈ 195, minus 100 leaves 95, and 95 × 0.027 × 0.716^0.4 ≈
                // 2.25.
                double nusselt = 0.027 * (Math.Pow(reynoldsNumber, 0.86) - 100) * Math.Pow(prandtlNumber, 0.4);
                return nusselt;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// The constant equals sqrt(0.07/0.3), about 0.483.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeRawShapeFactor()
        {
            try
            {
                return Math.Pow(0.07 / 0.3, 0.5);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Wraps the constant shape factor. ComputeRawShapeFactor rethrows, and this wrapper
        /// reports any exception and returns 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeShapeFactor()
        {
            try
            {
                double shapeFactor = ComputeRawShapeFactor();
                return shapeFactor;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Combines the laminar and turbulent Nusselt numbers as a root-sum-square, then applies a
        /// (1 + (Dh/250)^0.6666) entrance factor and the constant shape factor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeNusseltNumber(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                double hydraulicDiameter = GetHydraulicDiameter();
                double shapeFactor = ComputeShapeFactor();
                double laminarNusselt = ComputeLaminarNusselt(inputData, control);
                double turbulentNusselt = ComputeTurbulentNusselt(inputData, control);
                double squareSum = (Math.Pow(laminarNusselt, 2) + Math.Pow(turbulentNusselt, 2));
                // From the examples above: √(7.78² + 2.25²) ≈ 8.10, multiplied by (1 +
                // 0.0144^0.6666 ≈ 1.059) and by 0.483, gives about 4.14.
                double nusselt = Math.Pow(squareSum, 0.5) * (1 + Math.Pow(hydraulicDiameter / 250, 0.6666)) * shapeFactor;
                return nusselt;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Mean air temperature for property lookups: halfway between inlet and outlet, assuming
        /// the stream moves halfway toward the other one, so both sides get the mean of the two
        /// inlets in either season.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeMeanTemperature(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                double temperature = AirSide.Supply.Equals(control) ? inputData.S_Temperature : inputData.E_Temperature;
                double factor = AirSide.Exhaust.Equals(control) ? -0.5 : 0.5;
                // With S −5 and E 22, both sides get 8.5 °C.
                double meanTemperature = temperature + factor * (inputData.E_Temperature - inputData.S_Temperature);
                return meanTemperature;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Air conductivity in W/(m·K), linear in mean temperature and rounded to 6 decimal places.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeThermalConductivity(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                double meanTemperature = ComputeMeanTemperature(inputData, control);
                // At 8.5 °C: (0.6358 + 24.083) × 10⁻³ = 0.0247188, rounded to 0.024719.
                double conductivity = (0.0748 * meanTemperature + 24.083) * Math.Pow(10, -3);
                return Math.Round(conductivity, 6);
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Hydraulic diameter in millimetres. Every Reynolds, Nusselt and h calculation divides or
        /// scales by it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double GetHydraulicDiameter()
        {
            try
            {
                // The value is fixed at 3.6 and the method takes no model, so the Reynolds,
                // Nusselt and film coefficient results do not vary with the model through this
                // term.
                return 3.6;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Film coefficient h = Nu · k / Dh, with Dh converted from mm to m.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeHeatTransferCoefficient(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                double nusselt = ComputeNusseltNumber(inputData, control);
                double conductivity = ComputeThermalConductivity(inputData, control);
                double hydraulicDiameter = GetHydraulicDiameter();
                // Nu 4.14, k 0.024719 and Dh 0.0036 m give about 28.4 W/(m²·K).
                return ((nusselt * conductivity) / (hydraulicDiameter / 1000));
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Series resistances: supply film, exhaust film and a fixed 1/1100000 term for the plate
        /// wall.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeOverallHeatTransferCoefficient(DALBEBEX.Entities.EvneTiaInputData inputData)
        {
            try
            {
                double supplyCoefficient = ComputeHeatTransferCoefficient(inputData, AirSide.Supply);
                double exhaustCoefficient = ComputeHeatTransferCoefficient(inputData, AirSide.Exhaust);
                // Equal film coefficients of 28.4 on both sides give about 14.2, and the wall term
                // of 1/1100000 barely changes that.
                double overallCoefficient = (1 / ((1 / supplyCoefficient) + (1 / exhaustCoefficient) + (1 / 1100000.0)));
                return overallCoefficient;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// NTU comes from two different routes. The side that also computes effectiveness directly
        /// inverts a velocity-based base efficiency (NTU = 1/(1/ε − 1)). The other side builds NTU
        /// from the overall U value, the plate area and the heat capacity rate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeNtu(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                if (inputData.Season.Equals(Season.WINTER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                // In winter the supply side's base efficiency of 0.8027 at 2 m/s
                                // becomes NTU = 1 / (1/0.8027 − 1) ≈ 4.07, the same as ε / (1 −
                                // ε).
                                double baseEfficiency = ComputeBaseEfficiency(inputData.S_Airflow, inputData.S_RelativeHumidity, inputData.S_Temperature, inputData.GetModel(), inputData.Width);
                                double ntu = 1 / ((1 / baseEfficiency) - 1);
                                return ntu;
                            }
                        case AirSide.Exhaust:
                            {
                                double overallCoefficient = ComputeOverallHeatTransferCoefficient(inputData);
                                double sectionCount = ComputeSectionCount(inputData.Width);
                                // With Width 1000 there are 2 sections of 239 plates each, for an
                                // area of 2 × 239 × 0.0625 = 29.875 m². U 14.2 and a rate of 335.3
                                // W/K then give NTU ≈ 1.27. The rate is rounded to one decimal
                                // before the division.
                                double heatCapacityRate = Math.Round(ComputeHeatCapacityRate(inputData.E_Airflow, inputData.E_RelativeHumidity, inputData.E_Temperature), 1);
                                // Plate count per 500 mm section: (section width − 22) / 2. For
                                // example, a width of 1000 gives 2 sections and (500 − 22)/2 =
                                // 239.
                                double plateCount = (inputData.Width / sectionCount - 22) / 2;
                                // Each plate contributes 250 × 250 mm, which is 0.0625 m² of
                                // transfer area.
                                double ntu = (overallCoefficient * 1 * sectionCount * Math.Round(plateCount) * (Math.Pow(250, 2) / Math.Pow(1000, 2)) / heatCapacityRate);
                                return ntu;
                            }
                    }
                }
                // Summer, and any season other than WINTER, takes this switch: supply uses the U
                // value and area, exhaust the base efficiency.
                switch (control)
                {
                    case AirSide.Supply:
                        {
                            double overallCoefficient = ComputeOverallHeatTransferCoefficient(inputData);
                            double sectionCount = ComputeSectionCount(inputData.Width);
                            double heatCapacityRate = Math.Round(ComputeHeatCapacityRate(inputData.S_Airflow, inputData.S_RelativeHumidity, inputData.S_Temperature), 1);
                            double plateCount = (inputData.Width / sectionCount - 22) / 2;
                            double ntu = (overallCoefficient * 1 * sectionCount * Math.Round(plateCount) * (Math.Pow(250, 2) / Math.Pow(1000, 2)) / heatCapacityRate);
                            return ntu;
                        }
                    case AirSide.Exhaust:
                        {
                            double baseEfficiency = ComputeBaseEfficiency(inputData.E_Airflow, inputData.E_RelativeHumidity, inputData.E_Temperature, inputData.GetModel(), inputData.Width);
                            double ntu = 1 / ((1 / baseEfficiency) - 1);
                            return ntu;
                        }
                }
                return 0;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Empirical base efficiency, which falls slowly with channel velocity (v^-0.06). Models
        /// numbered below 25 get a 0.99 factor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeBaseEfficiency(double airflow, double humidity, double temperature, DALBEBEX.Entities.EvneTiaModel model, double width)
        {
            try
            {
                double velocity = ComputeChannelVelocity(airflow, humidity, temperature, model, width);
                // At 2 m/s, 2^−0.06 ≈ 0.959, so the efficiency is 0.973 × 0.86 × 0.959 ≈ 0.803 on
                // a 0–1 scale.
                double sizeFactor = (model.Number < 25) ? 0.99 : 1;
                double efficiency = 0.973 * (86 * Math.Pow(velocity, -0.06) / 100 * sizeFactor);
                return efficiency;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Air speed in the plate channels in m/s, using standard airflow. Models 80 and up lose 5
        /// mm of width per 500 mm section, and models below 25 lose 10 mm. With width 1000 and
        /// model 80, the effective width is 990 mm.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeChannelVelocity(double airflow, double humidity, double temperature, DALBEBEX.Entities.EvneTiaModel model, double width)
        {
            try
            {
                double standardAirflow = ConvertAirflow(airflow, humidity, temperature, true);
                double sectionCount = ComputeSectionCount(width);
                // Model 80 with width 1000 loses 10 mm over 2 sections, for an effective width of
                // 990 mm. With sizeB 500, 3600 m³/h through 0.45 × 0.5 m × 0.99 m gives about 4.49
                // m/s.
                double largeModelLoss = (model.Number < 80) ? 0 : (5 * sectionCount);
                double smallModelLoss = (model.Number < 25) ? (10 * sectionCount) : 0;
                // The 0.45 factor scales the gross face area (sizeB × effective width) down to the
                // open channel area. If the losses eat the whole width, the divisor becomes zero.
                double velocity = standardAirflow / (0.45 * (model.sizeB / 1000d) * (width - largeModelLoss - smallModelLoss) / 1000) / 3600;
                return velocity;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Effectiveness is computed directly only on one side per season: supply in winter,
        /// exhaust in summer. The other side is derived as that value times the computed side's
        /// capacity ratio.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeEffectiveness(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                double capacityRatio = ComputeCapacityRatio(inputData, control);
                double ntu = ComputeNtu(inputData, control);
                if (inputData.Season.Equals(Season.WINTER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                // With a capacity ratio of 1 the exponential form divides by zero,
                                // so the balanced-flow limit NTU/(1+NTU) is used. For example, NTU
                                // 3 gives 0.75.
                                if (capacityRatio == 1)
                                    return (ntu / (1 + ntu));
                                double numeratorExp = Math.Exp(-(1 - capacityRatio) * ntu);
                                double denominatorExp = Math.Exp(-(1 - capacityRatio) * ntu);
                                // Counterflow form with Cr 0.9 and NTU 1.27: e^(−0.127) ≈ 0.881,
                                // giving (1 − 0.881) / (1 − 0.9 × 0.881) ≈ 0.119 / 0.207 ≈ 0.575.
                                double effectiveness = (1 - numeratorExp) / (1 - capacityRatio * denominatorExp);
                                return effectiveness;
                            }
                        case AirSide.Exhaust:
                            {
                                double supplyEffectiveness = ComputeEffectiveness(inputData, AirSide.Supply);
                                // The winter exhaust gets 0.575 times the supply's ratio of 0.9,
                                // about 0.518.
                                return (supplyEffectiveness * ComputeCapacityRatio(inputData, AirSide.Supply));
                            }
                    }
                }
                if (inputData.Season.Equals(Season.SUMMER))
                {
                    switch (control)
                    {
                        case AirSide.Supply:
                            {
                                double exhaustEffectiveness = ComputeEffectiveness(inputData, AirSide.Exhaust);
                                return (exhaustEffectiveness * ComputeCapacityRatio(inputData, AirSide.Exhaust));
                            }
                        case AirSide.Exhaust:
                            {
                                if (capacityRatio == 1)
                                    return (ntu / (1 + ntu));
                                double numeratorExp = Math.Exp(-(1 - capacityRatio) * ntu);
                                double denominatorExp = Math.Exp(-(1 - capacityRatio) * ntu);
                                double effectiveness = (1 - numeratorExp) / (1 - capacityRatio * denominatorExp);
                                return effectiveness;
                            }
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Converts effectiveness to a temperature efficiency on a 0–1 scale. Balanced flow
        /// (capacity ratio exactly 1) returns 0.9999 instead of evaluating a formula whose terms
        /// become 0/0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeTemperatureEfficiency(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                // Both inputs are recomputed here, and the effectiveness call computes the
                // capacity ratio yet again.
                double capacityRatio = ComputeCapacityRatio(inputData, control);
                double effectiveness = ComputeEffectiveness(inputData, control);
                if (capacityRatio == 1)
                    return 0.9999;
                // For Cr ≠ 1 and ε ≠ 1 the expression reduces algebraically to ε itself. With Cr
                // 0.9 and ε 0.575: (1 − 0.5175) / 0.425 ≈ 1.135, 0.9 − 1.135 = −0.235, and 1 −
                // (−0.1 / −0.235) ≈ 0.575.
                double efficiency = 1 - (capacityRatio - 1) / (capacityRatio - Math.Pow(((1 - capacityRatio * effectiveness) / (1 - effectiveness)), 1));
                return efficiency;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Mass flow per hour: the airflow converted to actual conditions, times the density at
        /// those same conditions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeMassFlow(double airflow, double humidity, double temperature)
        {
            try
            {
                // Scaling by 1.2/ρ and then multiplying by ρ at the same state cancels, so the
                // mass flow comes out as 1.2 × airflow. For example, 1000 m³/h gives 1200 kg/h at
                // any temperature.
                double actualAirflow = ConvertAirflow(airflow, humidity, temperature, false);
                double density = ComputeAirDensity(temperature, humidity);
                return actualAirflow * density;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeDryAirMassFlow(double airflow, double humidity, double temperature)
        {
            try
            {
                double massFlow = ComputeMassFlow(airflow, humidity, temperature);
                double humidityRatio = ComputeHumidityRatio(temperature, humidity);
                // At 0.00726 kg/kg, 1200 kg/h of moist air holds 1200 / 1.00726 ≈ 1191.4 kg/h of
                // dry air.
                return (massFlow / (1 + humidityRatio));
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Difference of the two mass flows, about 8.6 kg/h in the example above. Exceptions are
        /// rethrown to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeVapourMassFlow(double airflow, double humidity, double temperature)
        {
            try
            {
                double massFlow = ComputeMassFlow(airflow, humidity, temperature);
                double dryAirMassFlow = ComputeDryAirMassFlow(airflow, humidity, temperature);
                return massFlow - dryAirMassFlow;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Mass-weighted specific heat of the mixture, using 1.006 for dry air and 1.8 for vapour,
        /// in kJ/(kg·K).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeSpecificHeat(double airflow, double humidity, double temperature)
        {
            try
            {
                double massFlow = ComputeMassFlow(airflow, humidity, temperature);
                double dryAirMassFlow = ComputeDryAirMassFlow(airflow, humidity, temperature);
                double vapourMassFlow = ComputeVapourMassFlow(airflow, humidity, temperature);
                // Works out to (1.006 + 1.8x) / (1 + x), so 0.00726 kg/kg gives about 1.0117
                // kJ/(kg·K).
                return (1.006 * dryAirMassFlow + 1.8 * vapourMassFlow) / massFlow;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Heat capacity rate: mass flow times specific heat, divided by 3.6 to turn per-hour mass
        /// flow into kJ/s-based units.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeHeatCapacityRate(double airflow, double humidity, double temperature)
        {
            try
            {
                double massFlow = ComputeMassFlow(airflow, humidity, temperature);
                double specificHeat = ComputeSpecificHeat(airflow, humidity, temperature);
                // kJ/h per kelvin divided by 3.6 is W/K, so 1200 × 1.0117 / 3.6 ≈ 337 W/K.
                return massFlow * specificHeat / 3.6;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Ratio of this side's heat capacity rate to the other side's. A value of exactly 1 means
        /// balanced flow, and the effectiveness and efficiency formulas branch on that exact
        /// equality.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeCapacityRatio(DALBEBEX.Entities.EvneTiaInputData inputData, AirSide control)
        {
            try
            {
                bool isSupply = control.Equals(AirSide.Supply);
                double capacityRatio = 0;
                double supplyRate = ComputeHeatCapacityRate(inputData.S_Airflow, inputData.S_RelativeHumidity, inputData.S_Temperature);
                double exhaustRate = ComputeHeatCapacityRate(inputData.E_Airflow, inputData.E_RelativeHumidity, inputData.E_Temperature);
                // Because mass flow reduces to 1.2 × airflow, the ratio depends only on the
                // airflows and the humidity ratios. At equal humidity ratios, 1000 against 900
                // m³/h gives 1.111 for supply and 0.9 for exhaust. Exactly 1 needs equal airflows
                // and identical humidity ratios.
                if (isSupply)
                    capacityRatio = supplyRate / exhaustRate;
                else
                    capacityRatio = exhaustRate / supplyRate;
                return capacityRatio;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Inlet enthalpy is 1.006·t + x(2501 + 1.8·t) kJ/kg, with x taken from the rounded
        /// saturation pressure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeInletEnthalpy(double temperature, double humidity)
        {
            try
            {
                double humidityRatio = ComputeHumidityRatio(temperature, humidity);
                return 1.006 * temperature + humidityRatio * (2501 + 1.8 * temperature);
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Moist-air density in kg/m³ from the current barometric pressure. The (1+x)/(1+1.6078x)
        /// factor accounts for the lighter water vapour.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeAirDensity(double temperature, double humidity)
        {
            try
            {
                double temperatureK = 273.15 + temperature;
                double humidityRatio = ComputeHumidityRatio(temperature, humidity);
                // At 20 °C, 0.00726 kg/kg and 101325 Pa: 101325 / (287.055 × 293.15) ≈ 1.2041, and
                // × 1.00726 / 1.01167 gives ≈ 1.199 kg/m³.
                return barometricPressure * (1 + humidityRatio) / (1 + 1.6078 * humidityRatio) / (287.055 * temperatureK);
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Humidity ratio in kg water per kg dry air, from temperature in °C and relative humidity
        /// in percent. Callers multiply by 1000 for g/kg.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeHumidityRatio(double pTemperature, double pHumidity)
        {
            try
            {
                double saturationPressure = ComputeSaturationVapourPressure(pTemperature);
                return 0.62198 * (saturationPressure * pHumidity / 100 / (barometricPressure - saturationPressure * pHumidity / 100));
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Same saturation formula as ComputeSaturationPressure, but the Kelvin value is first
        /// rounded to 0.1 K (midpoint away from zero). The exponent yields a fraction of the
        /// 101325 Pa standard atmosphere, whatever the barometric pressure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        double ComputeSaturationVapourPressure(double temp)
        {
            try
            {
                // The Kelvin value is rounded before either formula uses it: 21.37 °C becomes
                // 294.52 K and then 294.5 K. Temperatures that round to the same tenth therefore
                // give the same result.
                double temperatureK = Math.Round(PhysicalQuantitiesProvider.Convert(PhysicalQuantitiesProvider.CELSIUS, PhysicalQuantitiesProvider.KELVIN, temp), 1, MidpointRounding.AwayFromZero);
                double logTemperature = Math.Log10(temperatureK);
                // The branch tests the unrounded Celsius value, strictly above 0.
                if (temp > 0)
                {
                    double firstTerm = Math.Pow(10, -temperatureK / 32.923061);
                    double secondTerm = Math.Pow(10, -1302.8503 / temperatureK);
                    double exponent = 20.82648355 - (2948.997118) / temperatureK - 5.02808 * logTemperature - 29811.33781 * firstTerm + 25.21934913 * secondTerm;
                    return 101325 * Math.Pow(10, exponent);
                }
                double iceExponent = -0.935424358 - (2484.919038) / temperatureK + 3.56654 * logTemperature - temperatureK / 311.5359305;
                return 101325 * Math.Pow(10, iceExponent);
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Only forces a garbage collection. The events, models and providers stay in place, so
            // the instance still works after Dispose.
            GC.Collect();
        }
        /// <summary>
        /// Walks from the inlet state (To, iRH) toward the other stream's temperature Ti until the
        /// moist-air enthalpy falls to the target passed as "precision". Despite its name, that
        /// parameter is an enthalpy in kJ/kg. The loop has no iteration cap: if the target is never
        /// reached, it keeps running.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double SolveOutletTemperature(double Ti, double To, double iRH, double precision, double p)
        {
            try
            {
                // The saturation test compares iRH, used as a humidity ratio in kg/kg, with the
                // saturation ratio at To.
                double saturationHumidity = ComputeSaturationHumidityRatio(To, 100, p);
                // Above 100 °C the state is never treated as saturated. This matches the cut-off
                // in ComputeMoistEnthalpy.
                bool isSaturated = To < 100 && iRH > saturationHumidity;
                double step = 0;
                double inletTemperature = Ti;
                double inletSaturationHumidity = ComputeSaturationHumidityRatio(inletTemperature, 100, p);
                double temperature = To;
                double humidityRatio = iRH;
                double enthalpy = ComputeMoistEnthalpy(temperature, humidityRatio, p);
                // Each pass recomputes the moist enthalpy, and the loop ends as soon as the
                // enthalpy is at or below the target.
                while (enthalpy > precision)
                {
                    // Before saturation, temperature and humidity ratio move together in 1 % steps
                    // of the way toward the inlet saturation state. For example, with To 22 and Ti
                    // -5, step 0.1 gives 22 - 0.1 × 27 = 19.3 °C.
                    if (!isSaturated)
                    {
                        temperature = To - step * (To - inletTemperature);
                        humidityRatio = iRH - step * (iRH - inletSaturationHumidity);
                        // The step grows after its current value has been used, so the first pass
                        // starts at the inlet state itself (step 0).
                        step = step + 0.01;
                        // If step passes 1 while the state is still unsaturated, the walk
                        // continues beyond the other stream's temperature along the same line.
                        isSaturated = temperature < 100 && humidityRatio > ComputeSaturationHumidityRatio(temperature, 100, p);
                    }
                    else
                    {
                        // Once saturated, the state slides down the saturation curve in 0.05 K
                        // steps, 20 passes per kelvin.
                        temperature -= 0.05;
                        humidityRatio = ComputeSaturationHumidityRatio(temperature, 100, p);
                    }
                    enthalpy = ComputeMoistEnthalpy(temperature, humidityRatio, p);
                }
                return temperature;
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Relative humidity in percent from humidity ratio ER (kg/kg) at temperature To and total
        /// pressure p.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double ComputeRelativeHumidity(double To, double ER, double p)
        {
            try
            {
                // This is the inverse of ComputeSaturationHumidityRatio at the same temperature
                // and pressure: a ratio computed at 60 % returns 60 here.
                return 100 * (ER * p) / (0.62198 + ER) / ComputeSaturationPressure(To, p);
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Returns saturation vapour pressure as a multiple of the 101325 Pa standard atmosphere,
        /// because the exponent expression yields that ratio; p does not enter it. The branch point is strictly above 0 °C; exactly 0 °C takes the second
        /// formula.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double ComputeSaturationPressure(double temp, double p)
        {
            try
            {
                // Adds 273.15 directly, without the 0.1 K rounding of
                // ComputeSaturationVapourPressure, so the two methods can differ slightly at the
                // same temperature.
                double temperatureK = temp + 273.15;
                if (temp > 0)
                {
                    double firstTerm = Math.Pow(10, -temperatureK / 32.923061);
                    double secondTerm = Math.Pow(10, -1302.8503 / temperatureK);
                    double exponent = 20.82648355 - (2948.997118) / temperatureK - 5.02808 * Math.Log10(temperatureK) - 29811.33781 * firstTerm + 25.21934913 * secondTerm;
                    return 101325 * Math.Pow(10, exponent);
                }
                double iceExponent = -0.935424358 - (2484.919038) / temperatureK + 3.56654 * Math.Log10(temperatureK) - temperatureK / 311.5359305;
                return 101325 * Math.Pow(10, iceExponent);
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// Humidity ratio from partial vapour pressure: 0.62198 · pv / (p − pv). If pv reaches p,
        /// the denominator goes to zero or below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double ComputeSaturationHumidityRatio(double temp, double rh, double p)
        {
            try
            {
                double vapourPressure = rh / 100 * ComputeSaturationPressure(temp, p);
                // With rh 100 and a saturation pressure of 1228 Pa at 101325 Pa: 0.62198 × 1228 /
                // 100097 ≈ 0.00763 kg/kg.
                return 0.62198 * vapourPressure / (p - vapourPressure);
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
        /// <summary>
        /// The humidity ratio is in kg/kg, not a percentage.
        /// Unsaturated states, and all states at 100 °C or above, use the plain moist-air enthalpy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double ComputeMoistEnthalpy(double temperature, double humidityRatio, double p)
        {
            try
            {
                // A saturated example above 0 °C: 5 °C, saturation 0.0054 and ratio 0.0060 give
                // 5.03 + 13.55 + 0.0006 × 4.19 × 5 ≈ 18.60. Below 0 °C: −5 °C, 0.0025 and 0.0030
                // give −5.03 + 6.23 − 0.0005 × 344.25 ≈ 1.03.
                double saturationHumidity = ComputeSaturationHumidityRatio(temperature, 100, p);
                // A ratio exactly at saturation takes the saturated branches, where the excess
                // term is 0, so both formulas agree there. In the unsaturated case, 20 °C with
                // 0.00726 gives about 38.5 kJ/kg.
                if (temperature >= 100 || humidityRatio < saturationHumidity)
                    return 1.006 * temperature + humidityRatio * (2501 + 1.8 * temperature);
                // At or above 0 °C, the saturated branch adds 4.19 × temperature for each kg of
                // liquid water (ratio minus saturation ratio) on top of the saturated-air enthalpy.
                if (temperature >= 0)
                    return 1.006 * temperature + saturationHumidity * (2501 + 1.8 * temperature) + (humidityRatio - saturationHumidity) * 4.19 * temperature;
                // Below 0 °C, the saturated branch adds the excess humidity (ratio minus
                // saturation ratio) as ice, with a (2.05·t − 334) term.
                return 1.006 * temperature + saturationHumidity * (2501 + 1.8 * temperature) + (humidityRatio - saturationHumidity) * (2.05 * temperature - 334);
            }
            catch (Exception ex)
            {
                RaiseExceptionCatched(new DALBEBEX.Entities.ExceptionCatchedEventArgs(ex));
                return 0;
            }
        }
    }
}
