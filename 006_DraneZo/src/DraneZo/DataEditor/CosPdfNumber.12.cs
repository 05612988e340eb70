using System;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents a PDF number primitive.
    /// </summary>
    public sealed class CosPdfNumber : CosPdfPrimitive
    {
        private readonly double _Number;

        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfNumber"/> class with the specified value.
        /// </summary>
        /// <param name="value">The value of the number.</param>
        public CosPdfNumber(double value)
        {
            this._Number = value;
        }

        /// <summary>
        /// Gets the value of the number.
        /// </summary>
        public double Value
        {
            get { return this._Number; }
        }

        /// <summary>
        /// Convert CosPdfPrimitive to CosPdfNumber
        /// </summary>
        /// <returns>Returns converted value or null</returns>
        public override CosPdfNumber ToCosPdfNumber()
        {
            return this;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // The "f" format with invariant culture always prints two decimals with a dot.
            // Example: 3.14159 gives "3.14", 1000000 gives "1000000.00".
            return this._Number.ToString("f", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            return this._Number.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>True if the specified object is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            CosPdfNumber number = obj as CosPdfNumber;
            if (number == null)
            {
                return false;
            }
            // Exact double comparison, so 0.1 + 0.2 does not equal 0.3. NaN never equals itself.
            return this._Number == number._Number;
        }

        internal override PdfObject ToNative(IDocumentNode3 document)
        {
            return new NumberObject(this._Number);
        }
    }
}
