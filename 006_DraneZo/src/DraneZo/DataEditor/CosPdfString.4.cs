using System;
using DraneZo;
using DraneZo.DataEditor;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents a PDF string primitive public API wrapper.
    /// </summary>
    public sealed class CosPdfString : CosPdfPrimitive
    {
        readonly bool isHex;
        readonly string text;

        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfString"/> class.
        /// </summary>
        /// <param name="value">The string value.</param>
        /// <param name="isHexadecimal">
        /// <c>true</c> if the value is stored in hexadecimal encoding; otherwise, <c>false</c>.
        /// </param>
        public CosPdfString(string value, bool isHexadecimal)
        {
            // Null is accepted here, but GetHashCode and Equals then throw NullReferenceException.
            text = value;
            isHex = isHexadecimal;
        }

        /// <summary>
        /// Gets a value indicating whether the string is hexadecimal encoded.
        /// </summary>
        public bool IsHexadecimal
        {
            get
            {
                return this.isHex;
            }
        }

        /// <summary>
        /// Gets the raw string value.
        /// </summary>
        public string Value
        {
            get
            {
                return this.text;
            }
        }

        /// <summary>
        /// Converts this instance to <c>CosPdfString</c>.
        /// </summary>
        /// <returns>The same instance.</returns>
        public override CosPdfString ToCosPdfString()
        {
            return this;
        }

        /// <summary>
        /// Returns the string value.
        /// </summary>
        public override string ToString()
        {
            // Returns the stored text as is, with no delimiters and no hex encoding applied.
            return this.text;
        }

        /// <summary>
        /// Returns a hash code for the string.
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes the text only. This is consistent with Equals, because equal strings always
            // share the same text.
            return this.text.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as CosPdfString;
            if (other == null)
            {
                return false;
            }

            // Two strings with identical text but different hex flags are not equal.
            return isHex == other.IsHexadecimal && text.Equals(other.text);
        }

        internal override INode2 ToCosObject(IDocumentContext context)
        {
            var document = context;
            // The hex flag is passed through, so the encoding choice is kept when the value is
            // stored.
            return new ContentStream2(document, this.text, this.isHex);
        }

    }
}
