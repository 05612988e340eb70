/*
 * Holds a PDF name as an immutable, non-empty string. Names compare by that string, print with a
 * leading slash and become a PdfName node when written back into a document.
 */
#pragma warning disable 1591

using System;

namespace DraneZo.DataEditor
{
    public sealed class CosPdfName : CosPdfPrimitive
    {
        private readonly string value;
        public CosPdfName(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                // Null and empty strings both end here, so every instance holds a non-empty value
                // that GetHashCode and Equals can rely on.
                throw new System.ArgumentOutOfRangeException("value", "Should not be null");
            }

            this.value = value;
        }

        public string Value
        {
            get
            {
                return this.value;
            }
        }

        public override CosPdfName ToCosPdfName()
        {
            return this;
        }

        public override string ToString()
        {
            // For example, a value of Type prints as /Type.
            return "/" + this.value;
        }

        public override int GetHashCode()
        {
            return this.value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            CosPdfName cpnObj = null;
            CosPdfName temp = obj as CosPdfName;

            if (temp != null)
            {
                cpnObj = temp;
            }

            else
            {
                return false;
            }

            // string.Equals here is ordinal and case-sensitive, so Type and type are different
            // names.
            return this.value.Equals(cpnObj.value);
        }

        internal override IDocumentNode2 ToPdfObject(IDocumentNode docEditor)
        {
            // The document node goes unused because a name node needs no document context.
            PdfName ret = new PdfName(this.value);
            return ret;
        }
    }
}
