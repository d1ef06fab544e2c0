/*
 * Validation attribute that rejects a boxed double outside the inclusive Min to Max range. A null
 * value, or a value of any other type such as int, is accepted. Min and Max default to 0.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zenterel.Recuperators.Input
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field,
        AllowMultiple = false,
        Inherited = true)]
    public class MinMax : ValidationAttribute
    {
        public double Min { get; set; }
        public double Max { get; set; }

        public override bool IsValid(object value)
        {
            if (value == null)
            {
                return true;
            }

            if (value is double)
            {
                var inputValue = (double)value;
                if (inputValue < Min || inputValue > Max)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
