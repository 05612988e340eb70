/*
 * Holds a PDF string as immutable text plus a flag for hexadecimal form. Two strings are equal
 * only when both text and flag match. Writing one back creates an AlternateTextObject tied to the
 * document node it is given.
 */
#pragma warning disable 1591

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

        public override CosPdfString ToCosPdfString()
        {
            return this;
        }

        public override string ToString()
        {
            // Returns the raw text without delimiters or hex encoding, unlike CosPdfName, which
            // adds a slash.
            return this.value;
        }

        public override int GetHashCode()
        {
            // Hashing only the text agrees with Equals, since equal instances share their text;
            // the literal and hex forms of one text share a hash yet stay unequal.
            return this.value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            CosPdfString cpsObj = null;
            CosPdfString temp = obj as CosPdfString;

            if (temp != null)
            {
                cpsObj = temp;
            }

            else
            {
                return false;
            }

            return this.isHexadecimal == cpsObj.IsHexadecimal && this.value.Equals(cpsObj.value);
        }

        internal override IDocumentNode2 ToPdfObject(IDocumentNode docEditor)
        {
            IDocumentNode doc = docEditor;
            // Unlike names and numbers, the string node takes the document node, which
            // CosPdfDictionary.Add passes from its own stored node.
            AlternateTextObject ret = new AlternateTextObject(doc, this.value, this.isHexadecimal);
            return ret;
        }
    }
}
