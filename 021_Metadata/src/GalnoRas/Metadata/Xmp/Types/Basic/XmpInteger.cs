using System;

namespace GalnoRas.Metadata.Xmp.Types.Basic
{
    /// <summary>
    /// Represents an Xmp value that may contain a more than or equal to -2,147,483,647 and 
    /// less or equal to 2,147,483,647. In addition, plus sign (+), minus sign(-) are permitted 
    /// as sign characters.
    /// 
    /// Example: "-2562", "136", "+548".
    /// </summary>
    public sealed class XmpInteger : XmpTypeBase
    {
        #region Private fields

        private long mValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpInteger"/> class.
        /// </summary>
        /// <param name="value">Value.</param>
        public XmpInteger(long value)
        {
            this.Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpInteger"/> class.
        /// </summary>
        /// <param name="value">Represents the value as string.</param>
        /// <exception cref="System.ArgumentNullException">value</exception>
        /// <exception cref="System.ArgumentException">value. Could not convert the value of 
        /// the parameter to the XmpInteger</exception>
        public XmpInteger(string value)
        {
            // Null and empty text are both rejected with ArgumentNullException, so parsing only
            // ever sees a non-empty string.
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException("value");
            }

            long i;

            // TryParse takes a leading sign and surrounding whitespace under the current culture,
            // so "+548" gives 548. Decimal points and text beyond the long range fail and raise
            // ArgumentException.
            if (long.TryParse(value, out i))
            {
                this.Value = i;
            }
            else
            {
                throw new ArgumentException("Could not convert the value of the parameter to the XmpInteger", "value");
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public long Value { get { return this.mValue; } set { this.mValue = value; } }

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
            // Culture-dependent formatting with no plus sign, so an input of "+548" renders as
            // "548".
            return this.Value.ToString();
        }

        #endregion
    }
}
