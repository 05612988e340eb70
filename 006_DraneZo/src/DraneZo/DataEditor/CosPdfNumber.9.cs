/*
 * Wraps a double as an immutable dictionary value; TryGetValue creates it from a number node, and
 * ToCosObject writes it back as a PdfNumber.
 */
using System.Globalization;

namespace DraneZo.DataEditor
{
    public sealed class CosPdfNumber : CosPdfPrimitive
    {
        private readonly double value;

        public CosPdfNumber(double value)
        {
            this.value = value;
        }

        public double Value
        {
            get
            {
                CosPdfNumber cosPdfNumber = this;
                return cosPdfNumber.value;
            }
        }

        public override CosPdfNumber ToCosPdfNumber()
        {
            CosPdfNumber cosPdfNumber = this;
            return cosPdfNumber;
        }

        public override string ToString()
        {
            // InvariantCulture keeps the decimal separator fixed whatever the thread's culture;
            // the format string comes from the string table.
            return value.ToString(StringTable2.GetString2(2121744006), CultureInfo.InvariantCulture);
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        /// <summary>
        /// Compares with ==, so 0.0 equals -0.0, while two NaN instances are unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            CosPdfNumber cosPdfNumber2 = obj as CosPdfNumber;
            if (cosPdfNumber2 == null)
            {
                return false;
            }
            CosPdfNumber cosPdfNumber = cosPdfNumber2;
            return value == cosPdfNumber.value;
        }

        internal override IDomNode ToCosObject(IPropertyNode gatewayToState)
        {
            CosPdfNumber cosPdfNumber = this;
            IDomNode result = new PdfNumber(cosPdfNumber.value);
            return result;
        }
    }
}
