/*
 * Holds a PDF number as an immutable double. Numbers compare by that value, print in a
 * culture-invariant form and become a PdfNumberObject node when written back into a document.
 */
#pragma warning disable 1591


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
                return this.value;
            }
        }

        public override CosPdfNumber ToCosPdfNumber()
        {
            return this;
        }

        public override string ToString()
        {
            // The "g" format with the invariant culture always uses a dot as decimal separator, so
            // 1.5 prints as 1.5 under any locale and 3.0 prints as 3.
            return this.value.ToString("g", System.Globalization.CultureInfo.InvariantCulture);
        }

        public override int GetHashCode()
        {
            return this.value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            CosPdfNumber cpnObj = null;
            CosPdfNumber temp = obj as CosPdfNumber;

            if (temp != null)
            {
                cpnObj = temp;
            }

            else
            {
                return false;
            }

            // This is an exact double comparison, so 0.1 + 0.2 does not equal 0.3.
            return this.value == cpnObj.value;
        }

        internal override IDocumentNode2 ToPdfObject(IDocumentNode docEditor)
        {
            // As with names, the document node goes unused.
            PdfNumberObject ret = new PdfNumberObject(this.value);
            return ret;
        }
    }
}
