/*
 * Wraps a non-empty PDF name string as a read-only primitive; equality and hashing use the string,
 * and ToCosObject builds an engine name object without using the node argument.
 */
using System;

namespace DraneZo.DataEditor
{
    public sealed class CosPdfName : CosPdfPrimitive
    {
        private readonly string value;

        public CosPdfName(string value)
        {
            // Null and empty both raise ArgumentOutOfRangeException, not ArgumentNullException.
            if (string.IsNullOrEmpty(value))
                throw new ArgumentOutOfRangeException("value", "CosName can not be null or empty");

            this.value = value;
        }

        public string Value => this.value;

        public override CosPdfName ToCosPdfName() => this;

        /// <summary>
        /// Prefixes the slash of PDF name syntax, so Type prints as /Type.
        /// </summary>
        public override string ToString() => "/" + this.value;

        public override int GetHashCode() => this.value.GetHashCode();

        public override bool Equals(object obj)
        {
            CosPdfName pdfName = obj as CosPdfName;
            if (pdfName == null)
                return false;
            
            // string.Equals here is ordinal and case-sensitive, so Type and type differ.
            return this.Value.Equals(pdfName.Value);
        }

        internal override IPdfObject ToCosObject(IDocumentNode filler) => new CosNameObject(this.value);
    }
}
