/*
 * Converts strings to int for properties reached through a TypeDescriptor context. When int.Parse
 * fails, the thrown message names the Min and Max of the RangeLimitAttribute on that property.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace BriveRa
{
    public class GenericIntTypeConverter : TypeConverter
    {
        /// <summary>
        /// Supplies the bounds shown in the parse-failure message; ConvertFrom reads it only after
        /// parsing fails.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property)]
        public class RangeLimitAttribute : Attribute
        {
            public int Min { get; }
            public int Max { get; }
            public RangeLimitAttribute(int min, int max)
            {
                Min = min;
                Max = max;
            }
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Only strings are claimed here; other source types go to the base TypeConverter.
            if (sourceType == typeof(string))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string s;
            if ((s = value as string) != null)
                try
                {
                    // For example "42" returns 42, while "abc" or "99999999999" throws and reaches
                    // the catch.
                    return int.Parse(s);
                }
                catch
                {
                    var att = context.PropertyDescriptor.Attributes[typeof(RangeLimitAttribute)] as RangeLimitAttribute;
                    throw new Exception("Valid range is <MIN> to <MAX>."
                        .Replace("<MIN>", att.Min.ToString())
                        .Replace("<MAX>", att.Max.ToString())
                        );
                }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
