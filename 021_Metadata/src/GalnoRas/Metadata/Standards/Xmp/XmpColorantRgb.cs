using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Xmp
{
    /// <summary>
    /// Contains XMP RGB colorant values.
    /// </summary>
    /// <remarks>See <see cref="XmpConstants.RedValue"/> property for more details.</remarks>
    public sealed class XmpColorantRgb : XmpColorantBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XmpColorantRgb"/> class.
        /// </summary>
        /// <param name="red">A value in a range from 0 to 255 to represent the red component of the color.</param>
        /// <param name="green">A value in the range from 0 to 255 to represent the green component of the color.</param>
        /// <param name="blue">A value in the range from 0 to 255 to represent the blue component of the color.</param>
        public XmpColorantRgb(byte red, byte green, byte blue)
        {
            // No range checks are needed because byte already limits each component to 0 to 255.
            Red = red;
            Green = green;
            Blue = blue;
        }

        /// <summary>
        /// Gets or sets a value of Red component.  
        /// </summary>
        public byte? Red
        {
            // Returns null when the path is missing. Otherwise the stored integer is cast back to
            // byte.
            get => (byte?) GetIntValue(XmpConstants.RedValue);
            // The byte is widened to int?, so the int? overload stores an XmpInteger. Null stores
            // a null value instead.
            set => SetValue(XmpConstants.RedValue, value == null ? (int?) null : value);
        }

        /// <summary>
        /// Gets or sets a value of Green component.  
        /// </summary>
        public byte? Green
        {
            get => (byte?) GetIntValue(XmpConstants.GreenValue);
            set => SetValue(XmpConstants.GreenValue, value == null ? (int?) null : value);
        }

        /// <summary>
        /// Gets or sets a value of Blue component.  
        /// </summary>
        public byte? Blue
        {
            get => (byte?) GetIntValue(XmpConstants.BlueValue);
            set => SetValue(XmpConstants.BlueValue, value == null ? (int?) null : value);
        }
        
        /// <exclude />
        internal override IEnumerable<PropertyDescriptor> GetProperties()
        {
            // Each channel is described as an integer, which matches how the setters store it.
            return new[]
            {
                new PropertyDescriptor(
                    XmpConstants.RedValue, Red, new XmpPropertyInformation(XmpConstants.IntegerType, "Red", XmpPropertyDescriptions.RedValue)), 
                new PropertyDescriptor(
                    XmpConstants.GreenValue, Green, new XmpPropertyInformation(XmpConstants.IntegerType, "Green", XmpPropertyDescriptions.GreenValue)), 
                new PropertyDescriptor(
                    XmpConstants.BlueValue, Blue, new XmpPropertyInformation(XmpConstants.IntegerType, "Blue", XmpPropertyDescriptions.BlueValue)),
            };
        }
    }
}
