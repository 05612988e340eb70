namespace DraneZo.DataEditor
{
    using System;

    /// <summary>
    /// Represents a cos string.
    /// </summary>
    public sealed class CosPdfString : CosPdfPrimitive
    {
        private readonly bool isHexadecimal;
        private readonly string text;

        /// <summary>
        /// Gets a value indicating whether this instance is hexadecimal.
        /// </summary>
        public bool IsHexadecimal => isHexadecimal;

        /// <summary>
        /// Gets the value.
        /// </summary>
        public string Value => text;

        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfString"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="isHexadecimal">if set to <c>true</c> [is hexadecimal].</param>
        public CosPdfString(string value, bool isHexadecimal)
        {
            // value is not checked. A null text makes GetHashCode and Equals throw
            // NullReferenceException.
            text = value;
            this.isHexadecimal = isHexadecimal;
        }

        /// <summary>
        /// Converts this instance to <see cref="CosPdfString"/>.
        /// </summary>
        /// <returns></returns>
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
            // Returns the raw text without delimiters, and IsHexadecimal is not reflected.
            return text;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Only the text is hashed. Strings with equal text but different hex flags share a
            // hash, which is allowed because they are never equal.
            return text.GetHashCode();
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
            if (obj is CosPdfString cosPdfString)
            {
                // The same text with a different hex flag counts as a different value.
                if (isHexadecimal == cosPdfString.IsHexadecimal)
                {
                    return text.Equals(cosPdfString.text);
                }
                return false;
            }
            return false;
        }


        internal override IPage ToNativeObject(IContentNode2 document)
        {
            // The hex flag is carried into the native object, which is bound to the given
            // document.
            DateValue result = new DateValue(document, text, isHexadecimal);
            return result;
        }
    }
}
