using System;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents a Cos PDF Name.
    /// </summary>
    public sealed class CosPdfName : CosPdfPrimitive
    {
        private readonly string m_value;

        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfName"/> class.
        /// </summary>
        /// <param name="value">The name value.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// <paramref name="value"/> is <c>null</c> or empty.
        /// </exception>
        public CosPdfName(string value)
        {
            // A PDF name needs at least one character.
            if (String.IsNullOrEmpty(value))
            {
                throw new ArgumentOutOfRangeException("value", "The PDF name value can't be null or empty.");
            }

            this.m_value = value;
        }

        /// <summary>
        /// Gets the name value.
        /// </summary>
        public string Value
        {
            get
            {
                return this.m_value;
            }
        }

        /// <summary>
        /// Returns the corresponding <see cref="CosPdfName"/> instance.
        /// </summary>
        /// <returns>This instance.</returns>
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
            // Uses PDF name syntax; for example, "Type" becomes "/Type".
            return "/" + this.m_value;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes the same string that Equals compares, so equal names share a hash.
            return this.m_value.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            CosPdfName cosPdfName = obj as CosPdfName;
            if (cosPdfName == null)
            {
                return false;
            }

            // Ordinal, case-sensitive comparison: "Type" and "type" are different names.
            return this.m_value.Equals(cosPdfName.m_value);
        }

        internal override PdfObject ToNative(INodeContainer sourceDocument)
        {
            return new PdfName(this.m_value);
        }
    }
}
