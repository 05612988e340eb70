namespace DraneZo.DataEditor
{
    using System;

    /// <summary>
    /// Represents a cos name.
    /// </summary>
    public sealed class CosPdfName : CosPdfPrimitive
    {
        /// <summary>
        /// Never null or empty because the constructor enforces it, so Equals and GetHashCode need
        /// no null check.
        /// </summary>
        private readonly string name;

        /// <summary>
        /// Gets the value.
        /// </summary>
        public string Value => name;

        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfName"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">value is null or empty.</exception>
        public CosPdfName(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentOutOfRangeException(ResourceStrings.GetText(-924243680), ResourceStrings.GetText(-924243653));
            }
            name = value;
        }

        /// <summary>
        /// Converts this instance to <see cref="CosPdfName"/>.
        /// </summary>
        /// <returns></returns>
        public override CosPdfName ToCosPdfName()
        {
            return this;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // A fixed resource text is placed before the name, so the result differs from Value.
            return ResourceStrings.GetText(-924831342) + name;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            return name.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj is CosPdfName cosPdfName)
            {
                // Ordinal, case-sensitive comparison. It stays consistent with GetHashCode, which
                // hashes the same string.
                return name.Equals(cosPdfName.name);
            }
            return false;
        }

        internal override IPage ToNativeObject(IContentNode2 document)
        {
            NameObject result = new NameObject(name);
            return result;
        }
    }
}
