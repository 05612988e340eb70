using System;
using DraneZo;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents a PDF COS string object.
    /// </summary>
    public sealed class CosPdfString : CosPdfPrimitive
    {
        /// <summary>
        /// Part of equality: the same text with different flags counts as two different values.
        /// </summary>
        private readonly bool _isHexadecimal;
        private readonly string _value;

        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfString"/> class.
        /// </summary>
        /// <param name="value">The string value.</param>
        /// <param name="isHexadecimal"/>
        public CosPdfString(string value, bool isHexadecimal)
        {
            _value = value;
            _isHexadecimal = isHexadecimal;
        }

        /// <summary>
        /// Gets whether this string is displayed with the Hexadecimal flag disabled or enabled.
        /// </summary>
        public bool IsHexadecimal => _isHexadecimal;

        /// <summary>
        /// Gets the value of the object.
        /// </summary>
        public string Value => _value;

        /// <summary>
        /// Gets if the primitive value cast succesfully from a <see cref="CosPdfPrimitive"/> to a <see cref="CosPdfString"/>.
        /// </summary>
        /// <returns>The primitive cast to a <see cref="CosPdfString"/>.</returns>
        public override CosPdfString ToCosPdfString()
        {
            return this;
        }

        /// <summary>
        /// Gets the value of this object interpreted as a string.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // Returns the bare text with no delimiters or hex encoding, unlike CosPdfName, which
            // adds a slash.
            return _value;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for this instance that is suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // Hashes the text only. Equal strings always share the text, so this stays consistent
            // with Equals.
            return _value.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="Object"/> to compare with the current <see cref="Object"/>.</param>
        /// <returns>
        /// Returns true if the specified <see cref="Object"/> is equal to the current <see cref="Object"/>, otherwise false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (!(obj is CosPdfString str))
            {
                return false;
            }
            // Both the flag and the text must match, and the text is compared ordinally and
            // case-sensitively.
            return (_isHexadecimal == str.IsHexadecimal) && _value.Equals(str._value);
        }

        internal override IPdfElement ToNativeObject(IDrawableNode document)
        {
            // Unlike the number and name primitives, the string element is built with the document
            // node.
            return new NativeStringObject(document, _value, _isHexadecimal);
        }
    }
}
