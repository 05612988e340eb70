using System;

namespace GalnoRas.Metadata.Xmp.Types.Basic
{
    /// <summary>
    /// String of characters. Surrogate pairs are allowed.
    /// </summary>
    public class XmpText : XmpTypeBase
    {
        #region Private fields

        private string mValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpText"/> class.
        /// </summary>
        /// <param name="value">Represents the value as string.</param>
        public XmpText(string value)
        {
            // Any string, including null, is stored as given.
            this.Value = value;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value { get { return this.mValue; } set { this.mValue = value; } }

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
            // Format turns a null Value into an empty string, so the representation is never null.
            return string.Format("{0}", this.Value);
        }

        #endregion
    }
}
