namespace GalnoRas.Metadata.Xmp.Types.Basic
{
    using System;

    /// <summary>
    /// Boolean representation.
    /// </summary>
    public sealed class XmpBoolean : XmpTypeBase
    {
        private bool value;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpBoolean"/> class.
        /// </summary>
        /// <param name="value">boolean value true/false.</param>
        public XmpBoolean(bool value)
        {
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpBoolean"/> class.
        /// </summary>
        /// <param name="value">string value</param>
        /// <exception cref="System.ArgumentNullException">value</exception>
        /// <exception cref="System.ArgumentException">Invalid boolean value. - value</exception>
        public XmpBoolean(string value)
        {
            // Null and empty input both raise ArgumentNullException, not ArgumentException.
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentNullException("value");
            }

            bool result;
            // bool.TryParse ignores case and surrounding white space, so "TRUE" and " false " are
            // accepted, while "1", "0" and "yes" are rejected.
            bool isBoolean = bool.TryParse(value, out result);
            if (isBoolean)
            {
                Value = result;
            }
            else
            {
                throw new ArgumentException("Invalid boolean value.", "value");
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="XmpBoolean"/> boolean value.
        /// </summary>
        public bool Value
        {
            get
            {
                return this.value;
            }

            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// Gets object XMP representation.
        /// </summary>
        public override string GetXmpRepresentation()
        {
            // Boolean.ToString gives "True" or "False" with a capital letter, the form XMP uses
            // for boolean values.
            return this.Value.ToString();
        }
    }
}
