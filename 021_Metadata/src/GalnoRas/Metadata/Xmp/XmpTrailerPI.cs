namespace GalnoRas.Metadata.Xmp
{
    using System;

    /// <summary>
    /// Provides a simple wrapper to access to XMP packet trailer.
    /// </summary>
    /// <version>1.0.0.0</version>
    public sealed class XmpTrailerPI : IEquatable<XmpTrailerPI>, IXmlValue
    {
        #region Attributes

        private bool isWritable;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XmpTrailerPI" /> class.
        /// </summary>
        /// <param name="isWritable">True if is writable otherwise false.</param>
        /// <version>1.0.0.0</version>
        public XmpTrailerPI(bool isWritable)
        {
            IsWritable = isWritable;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this instance is writable.
        /// </summary>
        /// <version>1.0.0.0</version>
        public bool IsWritable
        {
            get { return isWritable; }
            set { isWritable = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets XML representation of <see cref="XmpTrailerPI" />.
        /// </summary>
        /// <returns>The string XML value.</returns>
        /// <version>1.0.0.0</version>
        public string GetXmlValue()
        {
            // The result is itself a format string. Its placeholders then receive the encoding as
            // {0} and the read/write marker as {1}.
            var format = string.Format("<{0}{1}?>", CommonProcessingInstructions.PI_TRAILER,
                CommonProcessingInstructions.PI_TRAILER_VALUE);
            var permissionValue = IsWritable ? CommonProcessingInstructions.PI_TRAILER_READ_WRITE :
                CommonProcessingInstructions.PI_TRAILER_READ_ONLY;
            return string.Format(format, CommonProcessingInstructions.PI_TRAILER_ENCODING, permissionValue);
        }

        /// <summary>
        /// Determine whether this instance equals the specified Object.
        /// </summary>
        /// <param name="other">The <see cref="XmpTrailerPI" /> to check.</param>
        /// <returns>True if equals otherwise false.</returns>
        /// <version>1.0.0.0</version>
        public bool Equals(XmpTrailerPI other)
        {
            // Equality rests only on IsWritable, so any two trailers with the same flag are equal.
            if (other == null)
            {
                return false;
            }
            return IsWritable.Equals(other.IsWritable);
        }

        /// <summary>
        /// Determine whether this instance equals the specified Object.
        /// </summary>
        /// <param name="other">The <see cref="Object" /> to check.</param>
        /// <returns><b>true</b> if this instance is the same instance; otherwise, <b>false</b>.</returns>
        /// <version>1.0.0.0</version>
        public override bool Equals(object other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            if (GetType() != other.GetType())
            {
                return false;
            }
            return Equals(other as XmpTrailerPI);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>The hash code</returns>
        /// <version>1.0.0.0</version>
        public override int GetHashCode()
        {
            // Example: a writable trailer hashes "IsWritableTrue". IsWritable is settable, so
            // changing it while the instance is a hash key breaks lookups.
            var key = "IsWritable" + IsWritable;
            return key.GetHashCode();
        }

        #endregion
    }
}
