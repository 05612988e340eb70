/*
 * Holds a PDF name as immutable, non-empty text, compares and hashes it by that text, and converts
 * it to a native PdfName when it is written into a dictionary.
 */
using System;
namespace DraneZo.DataEditor
{
    public sealed class CosPdfName : CosPdfPrimitive
    {
        private readonly string value;

        public CosPdfName(string value)
        {
            // Null and empty input both throw ArgumentOutOfRangeException, so Value is never
            // empty.
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentOutOfRangeException("value", "Name cannot be empty");
            }
            this.value = value;
        }

        public string Value
        {
            get { return this.value; }
        }

        public override CosPdfName ToCosPdfName()
        {
            return this;
        }

        public override string ToString()
        {
            // ToString adds a "Value: " prefix; read Value to get the bare name.
            return "Value: " + this.value;
        }

        public override int GetHashCode()
        {
            return this.value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            CosPdfName name = obj as CosPdfName;
            if (name != null)
            {
                // string.Equals compares ordinally, so names that differ only in case are unequal.
                return this.value.Equals(name.value);
            }
            return false;
        }

        internal override PdfObject ToNativeObject(PdfContext context)
        {
            return new PdfName(this.value);
        }
    }
}
