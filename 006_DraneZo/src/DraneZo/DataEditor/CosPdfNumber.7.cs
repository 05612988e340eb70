/*
 * Wraps a double that is read from or written to a dictionary, compares it with == and converts it
 * to a native PdfNumber.
 */
namespace DraneZo.DataEditor
{
    public sealed class CosPdfNumber : CosPdfPrimitive
    {
        private readonly double val;

        public CosPdfNumber(double value)
        {
            this.val = value;
        }

        /// <summary>
        /// Gets the value as double
        /// </summary>
        public double Value
        {
            get { return this.val; }
        }

        public override CosPdfNumber ToCosPdfNumber()
        {
            return this;
        }

        public override string ToString()
        {
            // Invariant culture keeps the decimal point, so 1.5 prints as 1.5 even where the local
            // separator is a comma.
            return this.val.ToString("G", System.Globalization.CultureInfo.InvariantCulture);
        }
        public override int GetHashCode()
        {
            return this.val.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            CosPdfNumber number = obj as CosPdfNumber;
            if (number != null)
            {
                // Uses ==, so 0.0 equals -0.0 and NaN equals nothing, not even itself.
                return this.val == number.val;
            }
            return false;
        }

        internal override PdfObject ToNativeObject(PdfContext context)
        {
            return new PdfNumber(this.val);
        }
    }
}
