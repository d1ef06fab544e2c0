/*
 * Holds a bypass width in millimetres and a pressure drop in pascals as raw doubles. On every
 * property read, it converts the value to a PhysicalQuantity through the provider passed to the
 * constructor.
 */
using DALBEBEX.Helper.Converter;
using DALBEBEX.Helper.Converter.Enums;
using System.Runtime.CompilerServices;

namespace DALBEBEX.Entities
{
    public class EvneTiaBypassParameter
    {
        private readonly double width;
        private readonly double pressureDrop;
        private PhysicalQuantitiesProvider _physicalQuantitiesProvider;

        public PhysicalQuantity Width
        {
            // Converts from MILLIMETER into the provider's LENGTH quantity on each read; no
            // converted result is stored.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _physicalQuantitiesProvider.ConvertToPhysicalQuantity(_physicalQuantitiesProvider.MILLIMETER, _physicalQuantitiesProvider.Get(PhysicalQuantityType.LENGTH), width); }
        }
        public PhysicalQuantity PressureDrop
        {
            // Same pattern as Width, going from PASCAL into the PRESSURE quantity.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _physicalQuantitiesProvider.ConvertToPhysicalQuantity(_physicalQuantitiesProvider.PASCAL, _physicalQuantitiesProvider.Get(PhysicalQuantityType.PRESSURE), pressureDrop); }
        }

        /// <summary>
        /// pqp is stored without a null check, so a null provider only fails when Width or
        /// PressureDrop is first read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal EvneTiaBypassParameter(PhysicalQuantitiesProvider pqp, double width, double pressureDrop)
        {
            this.width = width;
            this.pressureDrop = pressureDrop;

            _physicalQuantitiesProvider = pqp;
        }
    }
}
