using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Xmp
{
    /// <summary>
    /// Holds the four CMYK components as percentages from ColorValueMin to ColorValueMax. Each one
    /// is stored as a real value under its XmpConstants key in the base container.
    /// </summary>
    public sealed class XmpColorantCmyk : XmpColorantBase 
    {
        /// <summary>
        /// Maximum value of color.
        /// </summary>
        public const double ColorValueMax = 100.0;

        /// <summary>
        /// Minimum value of color.
        /// </summary>
        public const double ColorValueMin = 0.0;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="XmpColorantCmyk"/> class.
        /// </summary>
        /// <param name="cyan">Cyan component in a percentage in the range from 0 to 100.</param>
        /// <param name="magenta">Magenta component in a percentage in the range from 0 to 100.</param>
        /// <param name="yellow">Yellow component in a percentage in the range from 0 to 100.</param>
        /// <param name="black">Black component in a percentage in the range from 0 to 100.</param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// cyan - Value must be in the range between 0.0 and 100.0.
        /// or
        /// magenta - Value must be in the range between 0.0 and 100.0.
        /// or
        /// yellow - Value must be in the range between 0.0 and 100.0.
        /// or
        /// black - Value must be in the range between 0.0 and 100.0.
        /// </exception>
        public XmpColorantCmyk(double cyan, double magenta, double yellow, double black)
        {
            // All four arguments are checked before any of them is stored, so a bad argument
            // throws before any component is set. When several are out of range, the first one in
            // this order is the one reported.
            ArgumentGuard.ThrowIfOutOfRange(black, ColorValueMin, ColorValueMax, nameof(black));
            ArgumentGuard.ThrowIfOutOfRange(cyan, ColorValueMin, ColorValueMax, nameof(cyan));
            ArgumentGuard.ThrowIfOutOfRange(magenta, ColorValueMin, ColorValueMax, nameof(magenta));
            ArgumentGuard.ThrowIfOutOfRange(yellow, ColorValueMin, ColorValueMax, nameof(yellow));

            // Each assignment goes through the property setter, which checks the range again and
            // then writes the value to the container.
            Black = black;
            Cyan = cyan;
            Magenta = magenta;
            Yellow = yellow;
        }

        /// <summary>
        /// Gets or sets a Black component in a percentage in the range from 0 to 100.   
        /// </summary>
        public double? Black
        {
            // Returns null when the component has never been stored, because GetDoubleValue
            // returns null for a missing path.
            get { return GetDoubleValue(XmpConstants.BlackValue); }
            set
            {
                // The range check comes before SetValue, so an out-of-range value throws and the
                // stored component keeps its previous value.
                ArgumentGuard.ThrowIfOutOfRange(value, ColorValueMin, ColorValueMax, "value");
                SetValue(XmpConstants.BlackValue, value);
            }
        }

        /// <summary>
        /// Gets or sets a Cyan component in a percentage in the range from 0 to 100.
        /// </summary>
        public double? Cyan
        {
            get { return GetDoubleValue(XmpConstants.CyanValue); }
            set
            {
                ArgumentGuard.ThrowIfOutOfRange(value, ColorValueMin, ColorValueMax, "value");
                SetValue(XmpConstants.CyanValue, value);
            }
        }
        
        /// <summary>
        /// Gets or sets a Magenta component in a percentage in the range from 0 to 100.
        /// </summary>
        public double? Magenta
        {
            get { return GetDoubleValue(XmpConstants.MagentaValue); }
            set
            {
                ArgumentGuard.ThrowIfOutOfRange(value, ColorValueMin, ColorValueMax, "value");
                SetValue(XmpConstants.MagentaValue, value);
            }
        }
        
        /// <summary>
        /// Gets or sets a Yellow component in a percentage in the range from 0 to 100.
        /// </summary>
        public double? Yellow
        {
            get { return GetDoubleValue(XmpConstants.YellowValue); }
            set
            {
                ArgumentGuard.ThrowIfOutOfRange(value, ColorValueMin, ColorValueMax, "value");
                SetValue(XmpConstants.YellowValue, value);
            }
        }

        /// <exclude />
        internal override IEnumerable<PropertyDescriptor> GetProperties()
        {
            // Values are read through the getters, so a component that was never stored is
            // described with a null value. All four components are typed as real.
            return new[] 
            {
                new PropertyDescriptor(XmpConstants.BlackValue, Black, new XmpPropertyInformation(XmpConstants.RealType, "Black", XmpPropertyDescriptions.BlackValue)), 
                new PropertyDescriptor(XmpConstants.CyanValue, Cyan, new XmpPropertyInformation(XmpConstants.RealType, "Cyan", XmpPropertyDescriptions.CyanValue)), 
                new PropertyDescriptor(XmpConstants.MagentaValue, Magenta, new XmpPropertyInformation(XmpConstants.RealType, "Magenta", XmpPropertyDescriptions.MagentaValue)), 
                new PropertyDescriptor(XmpConstants.YellowValue, Yellow, new XmpPropertyInformation(XmpConstants.RealType, "Yellow", XmpPropertyDescriptions.YellowValue)),
            };
        }
    }
}
