/*
 * Supplies the unit symbol strings the converter works with: volume flow, length, temperature,
 * pressure, mass, humidity ratio, enthalpy, velocity, power, mass flow and percent. Each read-only
 * property returns one fixed symbol. The class also holds a list of conversion requests, a map
 * from measurement system to per-quantity unit symbols, and a current unit-name map. Subscribers
 * attach to a relations-changed event through lock-free add and remove accessors. A private method
 * raises that event from a snapshot of the handler.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using DALBEBEX.Abstracts;
using DALBEBEX.Helper.Converter.Enums;
using QuantityConversion;

namespace DALBEBEX.Helper.Converter
{
	internal partial class PhysicalQuantitiesProvider : IPhysicalQuantitiesProvider
	{
		/// <summary>
		/// Each symbol is a compile-time constant, and its matching public property returns it
		/// unchanged, so callers comparing units against these properties compare against exactly
		/// these strings.
		/// </summary>
		private const string _cubicMeterPerHour = "m³/h";

		private const string _cubicFootPerMinute = "cfm";

		private const string _literPerSecond = "l/s";

		private const string _literPerHour = "l/h";

		private const string _millimeter = "mm";

		private const string _meter = "m";

		private const string _foot = "ft";

		private const string _inch = "inch";

		private const string _celsius = "°C";

		private const string _kelvin = "K";

		/// <summary>
		/// Fahrenheit is named without the leading underscore used by the other constants, but the
		/// FAHRENHEIT property returns it in the same way.
		/// </summary>
		private const string Fahrenheit = "°F";

		private const string _pascal = "Pa";

		/// <summary>
		/// This symbol contains spaces and periods, unlike every other symbol here, so any text
		/// handling that assumes one word per unit will not hold for it.
		/// </summary>
		private const string _inchWaterGauge = "In W.G.";

		private const string _kilogram = "kg";

		private const string _pound = "lb";

		private const string _gramPerKilogram = "g/kg";

		private const string _grainPerPounds = "gr/lb";

		private const string _kilojoulesPerKilogram = "kJ/kg";

		private const string _britishThermalUnitPerPound = "BTU/lb";

		private const string _meterPerSecond = "m/s";

		private const string _feetPerMinute = "fpm";

		private const string _kilowatt = "kW";

		private const string _britishThermalUnitPerHour = "BTU/h";

		private const string _kilogramPerHour = "kg/h";

		private const string _poundPerHour = "lb/h";

		private const string _percent = "%";

		/// <summary>
		/// Readonly fixes only the list reference; requests can still be added to or removed from
		/// the list itself.
		/// </summary>
		private readonly List<ConversionRequest> conversions;

		/// <summary>
		/// The outer key is a measurement system, and each inner map gives the unit symbol for each
		/// quantity type in that system. Only the outer reference is readonly.
		/// </summary>
		private readonly Dictionary<PhysicalQuantitiesSystem, Dictionary<PhysicalQuantityType, string>> systemRelations;

		/// <summary>
		/// Not readonly, so the whole map can be replaced, unlike the two collections above.
		/// </summary>
		private Dictionary<PhysicalQuantityType, string> unitNames;

		/// <summary>
		/// Backing delegate for the event below. It is null while nobody is subscribed, which the
		/// raise method checks before calling it.
		/// </summary>
		private PhysicalQuantitiesRelationsChangedEventHandler relationsChangedHandler;

		public string CUBIC_METER_PER_HOUR
        {
            // NoInlining keeps each getter as a real method call. The value returned is still the
            // constant.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _cubicMeterPerHour;
            }
        }

		public string CUBIC_FOOT_PER_MINUTE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _cubicFootPerMinute;
            }
        }

		public string LITER_PER_SECOND
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _literPerSecond;
            }
        }

		public string LITER_PER_HOUR
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _literPerHour;
            }
        }

		public string MILLIMETER
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _millimeter;
            }
        }

		public string FOOT
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _foot;
            }
        }

		public string INCH
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _inch;
            }
        }

		public string CELSIUS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _celsius;
            }
        }

		public string KELVIN
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _kelvin;
            }
        }

		public string FAHRENHEIT
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Fahrenheit;
            }
        }

		public string PASCAL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _pascal;
            }
        }

		public string INCH_WATER_GAUGE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _inchWaterGauge;
            }
        }

		public string KILOGRAM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _kilogram;
            }
        }

		public string POUND
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _pound;
            }
        }

		public string GRAM_PER_KILOGRAM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _gramPerKilogram;
            }
        }

		public string GRAIN_PER_POUNDS
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _grainPerPounds;
            }
        }

		public string KILOJOULES_PER_KILOGRAM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _kilojoulesPerKilogram;
            }
        }

		public string BRITISH_THERMAL_UNIT_PER_POUND
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _britishThermalUnitPerPound;
            }
        }

		public string METER_PER_SECOND
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _meterPerSecond;
            }
        }

		public string FEET_PER_MINUTE
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns the literal rather than _feetPerMinute, but both hold the same text, so
                // the result is identical.
                return "fpm";
            }
        }

		public string KILOWATT
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _kilowatt;
            }
        }

		public string BRITISH_THERMAL_UNIT_PER_HOUR
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _britishThermalUnitPerHour;
            }
        }

		public string KILOGRAM_PER_HOUR
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _kilogramPerHour;
            }
        }

		public string POUND_PER_HOUR
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _poundPerHour;
            }
        }

		public string PERCENT
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns the literal rather than _percent, with the same text and the same
                // result.
                return "%";
            }
        }

		/// <summary>
		/// Declared after the other properties, but it belongs to the same set and returns the
		/// _meter constant.
		/// </summary>
		public string METER
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _meter;
            }
        }

		/// <summary>
		/// Custom accessors replace the default field-like event so that subscription changes can
		/// be made without a lock.
		/// </summary>
		public event PhysicalQuantitiesRelationsChangedEventHandler OnPhysicalQuantitiesRelationsChanged
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				// Read the current delegate once. The loop starts from this snapshot and refreshes
				// it from each exchange.
				PhysicalQuantitiesRelationsChangedEventHandler physicalQuantitiesRelationsChangedEventHandler = relationsChangedHandler;
				PhysicalQuantitiesRelationsChangedEventHandler physicalQuantitiesRelationsChangedEventHandler2;
				// Retries until no other thread changed the field between reading it and writing
				// it. Example: when two threads add at once, one exchange succeeds, and the other
				// gets back a delegate different from its snapshot, so it rebuilds from that
				// delegate and tries again.
				do
				{
					physicalQuantitiesRelationsChangedEventHandler2 = physicalQuantitiesRelationsChangedEventHandler;
					// Combine builds a new multicast delegate and leaves the snapshot untouched. A
					// lost race therefore discards only this new value.
					PhysicalQuantitiesRelationsChangedEventHandler value2 = (PhysicalQuantitiesRelationsChangedEventHandler)Delegate.Combine(physicalQuantitiesRelationsChangedEventHandler2, value);
					// Stores value2 only if the field still equals the snapshot. It returns
					// whatever the field held, and the loop condition compares that with the
					// snapshot.
					physicalQuantitiesRelationsChangedEventHandler = Interlocked.CompareExchange(ref relationsChangedHandler, value2, physicalQuantitiesRelationsChangedEventHandler2);
				}
				while ((object)physicalQuantitiesRelationsChangedEventHandler != physicalQuantitiesRelationsChangedEventHandler2);
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				PhysicalQuantitiesRelationsChangedEventHandler physicalQuantitiesRelationsChangedEventHandler = relationsChangedHandler;
				PhysicalQuantitiesRelationsChangedEventHandler physicalQuantitiesRelationsChangedEventHandler2;
				do
				{
					physicalQuantitiesRelationsChangedEventHandler2 = physicalQuantitiesRelationsChangedEventHandler;
					// Remove drops the last occurrence of value from the invocation list. If value
					// is not subscribed, the delegate comes back unchanged. Removing the only
					// handler yields null.
					PhysicalQuantitiesRelationsChangedEventHandler value2 = (PhysicalQuantitiesRelationsChangedEventHandler)Delegate.Remove(physicalQuantitiesRelationsChangedEventHandler2, value);
					physicalQuantitiesRelationsChangedEventHandler = Interlocked.CompareExchange(ref relationsChangedHandler, value2, physicalQuantitiesRelationsChangedEventHandler2);
				}
				while ((object)physicalQuantitiesRelationsChangedEventHandler != physicalQuantitiesRelationsChangedEventHandler2);
			}
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		private void InvokePhysicalQuantitiesRelationsChanged(PhysicalQuantityEventArgs physicalQuantityEventArgs)
		{
			// Copying the field to a local first means a concurrent unsubscribe that sets the
			// field to null between the check and the call cannot cause a null invocation.
			PhysicalQuantitiesRelationsChangedEventHandler onPhysicalQuantitiesRelationsChanged = relationsChangedHandler;
			if (onPhysicalQuantitiesRelationsChanged != null)
			{
				// Handlers run synchronously on the caller's thread in subscription order. An
				// exception from one handler skips the remaining handlers and propagates to
				// whoever raised the event.
				onPhysicalQuantitiesRelationsChanged(this, physicalQuantityEventArgs);
			}
		}
	}
}
