/*
 * Keeps a text value together with a flag for hexadecimal form, compares and hashes by them, and
 * becomes an EncodedText2 node for a given document context when written.
 */
using System;

namespace DraneZo.DataEditor
{
    public sealed class CosPdfString : CosPdfPrimitive
    {
        ///////////////////////////////////////////////////////////////////////////////////////////////
        // Final members
        private readonly bool isHexadecimal;
        private readonly string value;

        ///////////////////////////////////////////////////////////////////////////////////////////////
        // Public methods
        public CosPdfString(string value, bool isHexadecimal)
        {
            this.value = value;
            this.isHexadecimal = isHexadecimal;
        }

        public bool IsHexadecimal
        {
            get
            {
                return this.isHexadecimal;
            }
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
        public override CosPdfString ToCosPdfString()
        {
            return this;
        }

        public override string ToString()
        {
            // Returns the bare text, with no delimiters and no sign of the hexadecimal flag.
            return this.value;
        }

        public override int GetHashCode()
        {
            // Only the text is hashed; two objects that differ just in the flag share a hash, and
            // Equals then tells them apart.
            return this.value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            CosPdfString cosPdfString;
            CosPdfString pdfString = obj as CosPdfString;
            if (pdfString == null)
                return false;
            cosPdfString = pdfString;
            // Two strings are equal only when both the flag and the text match, so "AB" marked
            // hexadecimal differs from "AB" in plain form.
            return this.isHexadecimal == cosPdfString.IsHexadecimal && this.value.Equals(cosPdfString.value);
        }

        internal override IStreamObject ToCosObject(DocumentContext context)
        {
            var document = context;
            // Unlike names and numbers, this node is built with the document context as well as
            // the text and flag.
            return new EncodedText2(document, this.value, this.isHexadecimal);
        }
    }
}
