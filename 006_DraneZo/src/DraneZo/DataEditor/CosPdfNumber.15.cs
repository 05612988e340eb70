/*
 * Wraps a double as a read-only PDF number that compares by value and converts into an engine
 * number object; the node argument to ToCosObject is ignored.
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

        public double Value => this.value;

        public override CosPdfNumber ToCosPdfNumber() => this;

        /// <summary>
        /// Invariant culture keeps a period as the separator, and the format drops trailing zeros
        /// and rounds to five decimals, so 2.0 prints as 2 and 0.1234567 as 0.12346.
        /// </summary>
        public override string ToString() => this.value.ToString("0.#####", CultureInfo.InvariantCulture);

        public override int GetHashCode() => this.value.GetHashCode();

        public override bool Equals(object obj)
        {
            CosPdfNumber typedObj = obj as CosPdfNumber;
            if (typedObj == null)
                return false;

            return this.value == typedObj.value;
        }

        internal override IPdfObject ToCosObject(IDocumentNode getter) => new PdfNumber(this.value);
    }
}
