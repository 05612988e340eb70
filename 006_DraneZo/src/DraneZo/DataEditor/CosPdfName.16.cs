using System;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents a PDF COS name object.
    /// </summary>
    public sealed class CosPdfName : CosPdfPrimitive
    {
        /// <summary>
        /// Never null or empty, because the constructor enforces it.
        /// </summary>
        private readonly string _value;

        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfName"/> class.
        /// </summary>
        /// <param name="value">The value of the object.</param>
        /// <exception cref="ArgumentOutOfRangeException">An argument is out of range.</exception>
        public CosPdfName(string value)
        {
            // Null is rejected here too, with ArgumentOutOfRangeException rather than
            // ArgumentNullException.
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentOutOfRangeException(nameof(value), "value cannot be empty");
            }

            _value = value;
        }

        /// <summary>
        /// Gets the value of the object.
        /// </summary>
        public string Value => _value;

        /// <summary>
        /// Gets if the primitive value cast succesfully from a <see cref="CosPdfPrimitive"/> to a <see cref="CosPdfName"/>.
        /// </summary>
        /// <returns>The primitive cast to a <see cref="CosPdfName"/>.</returns>
        public override CosPdfName ToCosPdfName()
        {
            return this;
        }

        /// <summary>
        /// Gets the value of this object interpreted as a string.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // Adds the leading slash, so "Type" becomes "/Type". Value keeps the bare text.
            return "/" + _value;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for this instance that is suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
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
            if (!(obj is CosPdfName name))
            {
                return false;
            }
            // Ordinal, case-sensitive comparison of the bare text. This matches GetHashCode, which
            // hashes the same string.
            return _value.Equals(name._value);
        }


        internal override IPdfElement ToNativeObject(IDrawableNode document)
        {
            return new NativeName(_value);
        }
    }
}
