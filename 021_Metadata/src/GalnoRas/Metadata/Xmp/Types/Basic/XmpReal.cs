using System;
using System.Globalization;

namespace GalnoRas.Metadata.Xmp.Types.Basic
{
    /// <summary>
    /// Represents a floating point value that may contain more than or equal to 1.175×10-38
    /// and less than or equal to 3.403×1038, a plus sign (+), a minus sign(-), a zero(0)   
    /// or a value greater than or equal to 5×10-324 and less than or equal to 1.798×10308, 
    /// a plus sign (+), a minus sign(-).
    /// </summary>
    public sealed class XmpReal : XmpTypeBase
    {
        #region Private fields

        /// <summary>
        /// Single precision keeps about seven significant digits, so "3.14159265" is held and
        /// rendered as 3.141593.
        /// </summary>
        private float mValue;

        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpReal"/> class.
        /// </summary>
        /// <param name="value">Value.</param>
        public XmpReal(float value)
        {
            this.Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpReal"/> class.
        /// </summary>
        /// <param name="value">Represents the value as string.</param>
        /// <exception cref="System.ArgumentNullException">value</exception>
        /// <exception cref="System.ArgumentException">Could not convert the value of 
        /// the parameter to the XmpReal</exception>
        public XmpReal(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException("value");
            }

            float i;
            // Parsing follows the current culture's decimal separator and accepts exponents, so
            // "1.5E3" gives 1500. Null or empty text is rejected before this point.
            if (!float.TryParse(value, out i))
            {
                throw new ArgumentException("Could not convert the value of the parameter to the XmpReal");
            }

            this.Value = i;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public float Value { get { return this.mValue; } set { this.mValue = value; } }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets the XMP representation of the value.
        /// </summary>
        /// <returns>
        /// Metadata representation.
        /// </returns>
        public override string GetXmpRepresentation()
        {
            // Invariant-culture formatting, so the decimal separator is always a point.
            return this.Value.ToString(CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
