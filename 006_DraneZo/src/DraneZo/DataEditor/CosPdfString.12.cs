using System;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents a PDF string primitive.
    /// </summary>
    public sealed class CosPdfString : CosPdfPrimitive
    {
        private readonly bool _Hex;
        private readonly string _Value;

        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfString"/> class.
        /// </summary>
        /// <param name="value">The value of the PDF string.</param>
        /// <param name="isHexadecimal">True if the PDF string is in hexadecimal format; otherwise, false.</param>
        public CosPdfString(string value, bool isHexadecimal)
        {
            this._Value = value;
            this._Hex = isHexadecimal;
        }

        /// <summary>
        /// Gets a value indicating whether the PDF string is in hexadecimal format.
        /// </summary>
        public bool IsHexadecimal
        {
            get { return this._Hex; }
        }

        /// <summary>
        /// Gets the value of the PDF string.
        /// </summary>
        public string Value
        {
            get { return this._Value; }
        }

        /// <summary>
        /// Convert CosPdfPrimitive to CosPdfString
        /// </summary>
        /// <returns>Returns converted value or null</returns>
        public override CosPdfString ToCosPdfString()
        {
            return this;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return this._Value;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            return this._Value.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>True if the specified object is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            CosPdfString @string = obj as CosPdfString;
            if (@string == null)
            {
                return false;
            }
            // Both the hexadecimal flag and the text must match, so the same text in hexadecimal
            // and literal form compares unequal. The hash uses only the text, which is consistent
            // with this.
            return this._Hex == @string.IsHexadecimal && this._Value.Equals(@string._Value);
        }

        internal override PdfObject ToNative(IDocumentNode3 document)
        {
            var res = document;
            // The only primitive whose conversion uses the document argument.
            return new PdfTextString(res, this._Value, this._Hex);
        }
    }
}
