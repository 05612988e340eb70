/*
 * Carries string text together with a flag saying whether it is hexadecimal. Two strings are equal
 * only when both the text and the flag match. Writing one creates a CosStringObject in the given
 * context.
 */
using System;

namespace DraneZo.DataEditor
{
    public sealed class CosPdfString : CosPdfPrimitive
    {
        private readonly bool isHexadecimal;
        private readonly string val;

        public CosPdfString(string value, bool isHexadecimal)
        {
            this.val = value;
            this.isHexadecimal = isHexadecimal;
        }

        public bool IsHexadecimal
        {
            get { return isHexadecimal; }
        }

        public string Value
        {
            get { return this.val; }
        }

        public override CosPdfString ToCosPdfString()
        {
            return this;
        }

        public override string ToString()
        {
            // Returns the text without the hex flag, so two unequal strings can print the same.
            return this.val;
        }

        public override int GetHashCode()
        {
            // Hashing uses the text alone, which stays consistent with Equals because equal
            // objects always share the same text.
            return this.val.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            CosPdfString cosString = obj as CosPdfString;
            if (cosString != null)
            {
                return isHexadecimal == cosString.IsHexadecimal && this.val.Equals(cosString.val);
            }
            return false;
        }

        internal override PdfObject ToNativeObject(PdfContext context)
        {
            return new CosStringObject(context, this.val, this.isHexadecimal);
        }
    }
}
