/*
 * Immutable wrapper for PDF string text plus the IsHexadecimal flag, which TryGetValue fills from
 * IsOpen2 on the native object. ToNativePrimitive writes both back into a PdfContentString tied to
 * the target document.
 */
using System;

namespace DraneZo.DataEditor
{
    public sealed class CosPdfString : CosPdfPrimitive
    {
        private readonly bool _isHexValue;
        private readonly string _value;

        public CosPdfString(string value, bool isHexadecimal)
        {
            _value = value;
            _isHexValue = isHexadecimal;
        }

        public bool IsHexadecimal
        {
            get
            {
                return _isHexValue;
            }
        }

        public string Value
        {
            get
            {
                return _value;
            }
        }

        public override CosPdfString ToCosPdfString()
        {
            return this;
        }

        public override string ToString()
        {
            return _value;
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            CosPdfString cosPdfString = obj as CosPdfString;
            if (cosPdfString == null)
                return false;

            // The flag and the text must both match, so the same text stored as hexadecimal and as
            // non-hexadecimal is unequal, though both get the same hash because GetHashCode uses
            // only the text.
            return _isHexValue == cosPdfString.IsHexadecimal && _value.Equals(cosPdfString._value);
        }

        internal override IStyleContext2 ToNativePrimitive(IDocumentNode anotherDocument)
        {
            return new PdfContentString(anotherDocument, _value, _isHexValue);
        }
    }
}
