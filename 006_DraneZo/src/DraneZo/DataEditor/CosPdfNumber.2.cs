using System;
using System.Globalization;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents a Cos PDF Number.
    /// </summary>
    public sealed class CosPdfNumber : CosPdfPrimitive
    {
        private readonly double m_value;

        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfNumber"/> class.
        /// </summary>
        /// <param name="value">The number value.</param>
        public CosPdfNumber(double value)
        {
            this.m_value = value;
        }

        /// <summary>
        /// Gets the number value.
        /// </summary>
        public double Value
        {
            get
            {
                return this.m_value;
            }
        }

        /// <summary>
        /// Returns the corresponding <see cref="CosPdfNumber"/> instance.
        /// </summary>
        /// <returns>This instance.</returns>
        public override CosPdfNumber ToCosPdfNumber()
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
            // The "R" format round-trips the double, and the invariant culture keeps '.' as the
            // decimal separator in every locale; for example, 1.5 gives "1.5", never "1,5".
            return this.m_value.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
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
            CosPdfNumber cosPdfNumber = obj as CosPdfNumber;
            if (cosPdfNumber == null)
            {
                return false;
            }

            // Uses ==, so NaN never equals another number, and 0.0 equals -0.0.
            return this.m_value == cosPdfNumber.m_value;
        }

        internal override PdfObject ToNative(INodeContainer sourceDocument)
        {
            return new PdfNumber(this.m_value);
        }
    }
}
