using System;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents a Cos PDF String.
    /// </summary>
    public sealed class CosPdfString : CosPdfPrimitive
    {
        private readonly bool m_hexadecimal;
        private readonly string m_value;

        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfString"/> class.
        /// </summary>
        /// <param name="value">The string value.</param>
        /// <param name="isHexadecimal">Indicates whether the value is to be printed in hexadecimal format.</param>
        public CosPdfString(string value, bool isHexadecimal)
        {
            // The hexadecimal flag only selects the output form; the text is stored as given.
            this.m_value = value;
            this.m_hexadecimal = isHexadecimal;
        }

        /// <summary>
        /// Gets a value indicating whether the string value is to be printed in hexadecimal format.
        /// </summary>
        public bool IsHexadecimal
        {
            get
            {
                return this.m_hexadecimal;
            }
        }

        /// <summary>
        /// Gets the string value.
        /// </summary>
        public string Value
        {
            get
            {
                return this.m_value;
            }
        }

        /// <summary>
        /// Returns the corresponding <see cref="CosPdfString"/> instance.
        /// </summary>
        /// <returns>This instance.</returns>
        public override CosPdfString ToCosPdfString()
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
            // Returns the raw text without PDF delimiters, unlike CosPdfName's "/" prefix.
            return this.m_value;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes only the text; strings that differ only in the flag share a hash, which
            // Equals permits.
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
            CosPdfString cosPdfString = obj as CosPdfString;
            if (cosPdfString == null)
            {
                return false;
            }

            // The same text with a different hexadecimal flag counts as a different string.
            return this.m_hexadecimal == cosPdfString.IsHexadecimal
                && this.m_value.Equals(cosPdfString.m_value);
        }

        internal override PdfObject ToNative(INodeContainer sourceDocument)
        {
            // Unlike names and numbers, strings need the document context to build their native
            // form.
            return new PdfString(sourceDocument, this.m_value, this.m_hexadecimal);
        }
    }
}
