/*
 * Immutable wrapper for a PDF name. The constructor rejects null or empty text, equality and
 * hashing use the text alone, and ToNativePrimitive turns the name into a PdfName for storing in a
 * dictionary.
 */
using System;

namespace DraneZo.DataEditor
{
    public sealed class CosPdfName : CosPdfPrimitive
    {
        private readonly string _value;

        public CosPdfName(string value)
        {
            if (string.IsNullOrEmpty(value))
                throw new ArgumentOutOfRangeException("value", "The given name value is either null or empty.");
            _value = value;
        }

        public string Value
        {
            get
            {
                return _value;
            }
        }

        public override CosPdfName ToCosPdfName()
        {
            return this;
        }

        public override string ToString()
        {

            return "A_8" + _value;
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            CosPdfName cosPdfName = obj as CosPdfName;
            if (cosPdfName == null)
                return false;
            // string.Equals is ordinal and case-sensitive, so two names match only when their text
            // is identical.
            return _value.Equals(cosPdfName._value);
        }

        internal override IStyleContext2 ToNativePrimitive(IDocumentNode anotherDocument)
        {
            return new PdfName(_value);
        }
    }
}
