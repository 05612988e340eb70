using System.Globalization;
using DraneZo.DataEditor;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents a PDF numeric primitive public API wrapper.
    /// </summary>
    public sealed class CosPdfNumber : CosPdfPrimitive
    {
        readonly double number;

        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfNumber"/> class.
        /// </summary>
        /// <param name="value">The numeric value.</param>
        public CosPdfNumber(double value)
        {
            number = value;
        }

        /// <summary>
        /// Gets the numeric value.
        /// </summary>
        public double Value
        {
            get
            {
                return this.number;
            }
        }

        /// <summary>
        /// Converts this instance to <c>CosPdfNumber</c>.
        /// </summary>
        /// <returns>The same instance.</returns>
        public override CosPdfNumber ToCosPdfNumber()
        {
            return this;
        }

        /// <summary>
        /// Returns a string representation of the number.
        /// </summary>
        public override string ToString()
        {
            // The "R" format with the invariant culture round-trips and always uses '.' as the
            // decimal separator. For example, 1.5 prints "1.5" in any culture.
            return this.number.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns a hash code for the number.
        /// </summary>
        public override int GetHashCode()
        {
            return this.number.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as CosPdfNumber;
            if (other == null)
            {
                return false;
            }

            // Uses ==, so NaN never equals another NaN, while 0.0 and -0.0 compare equal.
            return this.number == other.number;
        }

        internal override INode2 ToCosObject(IDocumentContext context)
        {
            // Every number is stored as a double, so integers larger than 2^53 may lose precision.
            return new CosNumberObject(this.number);
        }
    }
}
