using System;
using System.Globalization;
using DraneZo;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents a PDF COS number.
    /// </summary>
    public sealed class CosPdfNumber : CosPdfPrimitive
    {
        /// <summary>
        /// Every number is held as a double, so not every integer above 2^53 (9007199254740992) can
        /// be stored exactly.
        /// </summary>
        private readonly double _value;

        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfNumber"/> class.
        /// </summary>
        /// <param name="value">The value of the object.</param>
        public CosPdfNumber(double value)
        {
            _value = value;
        }

        /// <summary>
        /// Gets the value of the object.
        /// </summary>
        public double Value => _value;

        /// <summary>
        /// Gets if the primitive value cast succesfully from a <see cref="CosPdfPrimitive"/> to a <see cref="CosPdfNumber"/>.
        /// </summary>
        /// <returns>The primitive cast ot a <see cref="CosPdfNumber"/>.</returns>
        public override CosPdfNumber ToCosPdfNumber()
        {
            return this;
        }

        /// <summary>
        /// Gets the value of this object interpreted as a string.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // Invariant culture keeps the decimal separator a period whatever the current thread
            // culture.
            return _value.ToString(StringTable.GetString(-1696309226), CultureInfo.InvariantCulture);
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
            if (!(obj is CosPdfNumber number))
            {
                return false;
            }
            // Plain double comparison: NaN never equals anything, itself included, so a NaN entry
            // is never matched by Contains or by Remove of a pair. 0.0 and -0.0 compare equal.
            return (_value == number._value);
        }

        internal override IPdfElement ToNativeObject(IDrawableNode document)
        {
            return new NativeNumber(_value);
        }
    }
}
