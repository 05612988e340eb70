/*
 * Wraps a string together with a hexadecimal flag as a read-only PDF primitive. Two instances are
 * equal only when both the text and the flag match, and hashing uses the text alone, which stays
 * consistent with that. Unlike the other primitives, ToCosObject passes the given node into the
 * engine string object.
 */
using System;

namespace DraneZo.DataEditor
{
    public sealed class CosPdfString : CosPdfPrimitive
    {
        private readonly bool isHexadecimal;
        private readonly string value;

        public CosPdfString(string value, bool isHexadecimal)
        {
            this.value = value;
            this.isHexadecimal = isHexadecimal;
        }

        public bool IsHexadecimal => this.isHexadecimal;

        public string Value => this.value;

        public override CosPdfString ToCosPdfString() => this;

        /// <summary>
        /// Returns the raw text, with no delimiters for either form.
        /// </summary>
        public override string ToString() => this.value;

        public override int GetHashCode() => this.value.GetHashCode();

        public override bool Equals(object obj)
        {
            CosPdfString pdfString = obj as CosPdfString;
            if (pdfString == null)
                return false;

            return this.isHexadecimal == pdfString.IsHexadecimal && this.value.Equals(pdfString.value);
        }

        internal override IPdfObject ToCosObject(IDocumentNode filler)
        {
            IDocumentNode effective = filler;
            return new CosStringObject(effective, this.value, this.isHexadecimal);
        }
    }
}
