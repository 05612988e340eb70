namespace DraneZo.DataEditor
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Represents a cos number.
    /// </summary>
    public sealed class CosPdfNumber : CosPdfPrimitive
    {
        private readonly double number;

        /// <summary>
        /// Gets the value.
        /// </summary>
        public double Value => number;

        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfNumber"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public CosPdfNumber(double value)
        {
            number = value;
        }

        /// <summary>
        /// Converts this instance to <see cref="CosPdfNumber" />.
        /// </summary>
        /// <returns></returns>
        public override CosPdfNumber ToCosPdfNumber()
        {
            return this;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Invariant culture keeps the output independent of the current thread's culture.
            return number.ToString(ResourceStrings.GetText(-924243606), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            return number.GetHashCode();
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
            if (obj is CosPdfNumber cosPdfNumber)
            {
                // Exact comparison with ==. NaN never equals anything, itself included, and values
                // that differ only by rounding are unequal, e.g. 0.1 + 0.2 against 0.3.
                return number == cosPdfNumber.number;
            }
            return false;
        }

        internal override IPage ToNativeObject(IContentNode2 document)
        {
            NumberObject result = new NumberObject(number);
            return result;
        }
    }
}
