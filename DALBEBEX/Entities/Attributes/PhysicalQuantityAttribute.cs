/*
 * Labels a property with the kind of physical quantity it holds; the kind is fixed at construction
 * and can only be read.
 */
using DALBEBEX.Helper.Converter.Enums;
using System;
using System.Runtime.CompilerServices;

namespace DALBEBEX.Entities.Attributes
{
    /// <summary>
    /// Allowed on properties only, once per property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PhysicalQuantityAttribute : Attribute
    {
        private readonly PhysicalQuantityType type;

        public PhysicalQuantityType PhysicalQuantityType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return type; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PhysicalQuantityAttribute(PhysicalQuantityType type)
        {
            this.type = type;
        }
    }
}
