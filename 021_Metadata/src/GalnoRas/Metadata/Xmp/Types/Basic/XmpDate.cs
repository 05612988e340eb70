namespace GalnoRas.Metadata.Xmp.Types.Basic
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Date/time representation
    /// </summary>
    public sealed class XmpDate : XmpTypeBase
    {
        #region fields
        private readonly string format;
        private DateTime value;
        #endregion

        #region ctors
        /// <summary>
        /// Initializes a new instance of the <see cref="XmpDate"/> class.
        /// </summary>
        /// <param name="dateTime">The DateTime object.</param>
        public XmpDate(DateTime dateTime)
            : this(dateTime, null)
        {
            // The chained constructor has already set both fields, and these assignments leave the
            // same values.
            this.Value = dateTime;
            this.format = Iso8601Format;
        }

        private XmpDate(DateTime dateTime, string format)
        {
            this.Value = dateTime;
            // A null format falls back to ISO 8601, so Format is never null.
            this.format = format ?? Iso8601Format;
        }
        #endregion

        #region consts
        /// <summary>
        /// ISO8601 date format used by default.
        /// </summary>
        public const string Iso8601Format = "yyyy-MM-ddTHH:mm:ss";
        #endregion

        #region props
        /// <summary>
        /// Get and set DateTime object.
        /// </summary>
        public DateTime Value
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
        /// Get used data format.
        /// </summary>
        public string Format
        {
            get
            {
                return this.format;
            }
        }

        #endregion

        #region methods
        /// <summary>
        /// Gets object XMP representation.
        /// </summary>
        public override string GetXmpRepresentation()
        {
            // ToString(format) uses the invariant culture, so each ':' in the format stays ':'
            // and the calendar is Gregorian.
            return null != this.format ? this.Value.ToString(this.format, CultureInfo.InvariantCulture) : this.Value.ToString(CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
