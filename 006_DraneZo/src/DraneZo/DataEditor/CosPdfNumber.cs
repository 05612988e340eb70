/*
 * Holds an immutable double as a number primitive that compares by value, prints with invariant
 * round-trip formatting and becomes a NumericValue4 node when written.
 */
using System.Globalization;

namespace DraneZo.DataEditor
{
    public sealed class CosPdfNumber : CosPdfPrimitive
    {
        ///////////////////////////////////////////////////////////////////////////////////////////////
        // Final members
        private readonly double value;

        ///////////////////////////////////////////////////////////////////////////////////////////////
        // Public methods
        public CosPdfNumber(double value)
        {
            this.value = value;
        }

        public double Value
        {
            get
            {
                return this.value;
            }
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////
        // Overrides
        public override CosPdfNumber ToCosPdfNumber()
        {
            return this;
        }

        public override string ToString()
        {
            // G17 with the invariant culture gives enough digits to read back the same double and
            // always uses a dot, so 0.1 prints as 0.10000000000000001.
            return this.value.ToString("G17", CultureInfo.InvariantCulture);
        }

        public override int GetHashCode()
        {
            return this.value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            CosPdfNumber cosPdfNumber;
            CosPdfNumber pdfNumber = obj as CosPdfNumber;
            if (pdfNumber == null)
                return false;
            cosPdfNumber = pdfNumber;
            // Plain == is used, so 1.0 and 1.0000000000000002 are different numbers, and a NaN
            // value equals no number, not even another NaN.
            return this.value == cosPdfNumber.value;
        }

        internal override IStreamObject ToCosObject(DocumentContext context)
        {
            return new NumericValue4(this.value);
        }
    }
}
