using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Xmp
{
    /// <summary>
    /// Only L is range-checked. A and B are sbyte, so the type alone keeps them within -128 to 127.
    /// </summary>
    public sealed class XmpColorantLab : XmpColorantBase 
    {
        /// <summary>
        /// The minimum lightness.
        /// </summary>
        public const double MinL = 0.0;

        /// <summary>
        /// The maximum lightness.
        /// </summary>
        public const double MaxL = 100.0;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpColorantLab"/> class.
        /// </summary>
        /// <param name="a">Signed integer in the range from -128 to 127 that represent positions between magenta and green.</param>
        /// <param name="b">Signed integer in the range from -128 to 127 that represent positions between yellow and blue.</param>
        /// <param name="l">A real number in the range from 0.0 to 100.0 that specify luminosity.</param>
        /// <exception cref="ArgumentOutOfRangeException">l - Value must be in the range between 0.0 and 100.0.</exception>
        public XmpColorantLab(sbyte a, sbyte b, double l)
        {
            // Only l needs a check here, because a and b cannot fall outside the sbyte range.
            ArgumentGuard.ThrowIfOutOfRange(l, MinL, MaxL, nameof(l));
            A = a;
            B = b;
            L = l;
        }

        /// <summary>
        /// Gets or sets a signed integer in the range from -128 to 127 that represent positions between magenta and green.
        /// </summary>
        public sbyte? A
        {
            // Returns null when the path is missing. Otherwise the stored integer is cast back to
            // sbyte.
            get => (sbyte?) GetIntValue(XmpConstants.AValue);
            // Widening to int? selects the int? overload of SetValue, so the value is stored as an
            // XMP integer. Null stores a null value instead.
            set => SetValue(XmpConstants.AValue, value == null ? (int?) null : value);
        }

        /// <summary>
        /// Gets or sets a signed integer in the range from -128 to 127 that represent positions between yellow and blue.
        /// </summary>
        public sbyte? B
        {
            get => (sbyte?) GetIntValue(XmpConstants.BValue);
            set => SetValue(XmpConstants.BValue, value == null ? (int?) null : value);
        }

        /// <summary>
        /// Gets or sets a real number in the range from 0.0 to 100.0 that specify luminosity. 
        /// </summary>        
        public double? L
        {
            get { return GetDoubleValue(XmpConstants.LValue); }
            set
            {
                // An out-of-range L throws before anything is written, so the previous value
                // remains.
                ArgumentGuard.ThrowIfOutOfRange(value, MinL, MaxL, "value");
                SetValue(XmpConstants.LValue, value);
            }
        }

        /// <exclude />
        internal override IEnumerable<PropertyDescriptor> GetProperties()
        {
            // A and B are described as integers and L as real, which matches the overloads used to
            // store them.
            return new[] 
            {
                new PropertyDescriptor(XmpConstants.AValue, A, new XmpPropertyInformation(XmpConstants.IntegerType, "A", XmpPropertyDescriptions.AValue)), 
                new PropertyDescriptor(XmpConstants.BValue, B, new XmpPropertyInformation(XmpConstants.IntegerType, "B", XmpPropertyDescriptions.BValue)), 
                new PropertyDescriptor(XmpConstants.LValue, L, new XmpPropertyInformation(XmpConstants.RealType, "L", XmpPropertyDescriptions.LValue)),
            };
        }
    }
}
