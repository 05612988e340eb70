/*
 * Wraps a non-empty string as an immutable name primitive that compares, hashes and prints by that
 * string, and that becomes a PathReference node when written.
 */
using System;

namespace DraneZo.DataEditor
{
    public sealed class CosPdfName : CosPdfPrimitive
    {
        ///////////////////////////////////////////////////////////////////////////////////////////////
        // Final members
        private readonly string value;

        ///////////////////////////////////////////////////////////////////////////////////////////////
        // Public methods
        public CosPdfName(string value)
        {
            // Null and empty strings are refused with ArgumentOutOfRangeException, so every
            // instance holds at least one character.
            if (string.IsNullOrEmpty(value))
                throw new ArgumentOutOfRangeException("value", "Name must contain at least one valid character");
            this.value = value;
        }

        public string Value
        {
            get
            {
                return this.value;
            }
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////
        // Overrides
        public override CosPdfName ToCosPdfName()
        {
            return this;
        }

        public override string ToString()
        {
            // The slash is added only when printing: a value of Type prints as /Type, while Value
            // and ToCosObject keep the bare text.
            return "/" + this.value;
        }

        public override int GetHashCode()
        {
            return this.value.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            CosPdfName cosPdfName;
            CosPdfName pdfName = obj as CosPdfName;
            if (pdfName == null)
                return false;
            cosPdfName = pdfName;
            // string.Equals here is ordinal and case-sensitive, which matches the hash taken from
            // the same string.
            return this.value.Equals(cosPdfName.value);
        }

        internal override IStreamObject ToCosObject(DocumentContext context)
        {
            return new PathReference(this.value);
        }
    }
}
