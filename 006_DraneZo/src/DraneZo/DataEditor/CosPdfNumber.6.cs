/*
 * Immutable wrapper for a double; TryGetValue builds it from native numbers, ToNativePrimitive
 * turns it back into a PdfNumberObject, and equality compares the stored doubles with ==.
 */
using System.Globalization;

namespace DraneZo.DataEditor
{
    public sealed class CosPdfNumber : CosPdfPrimitive
    {
        private readonly double _value;

        public CosPdfNumber(double value)
        {
            // Accepts any double without a range check.
            _value = value;
        }

        public double Value
        {
            get
            {
                return _value;
            }
        }

        public override CosPdfNumber ToCosPdfNumber()
        {
            return this;
        }

        public override string ToString()
        {
            // Formats with the invariant culture, so the output does not follow the current
            // thread's culture.
            return _value.ToString(StringTable.GetString(-292739659), CultureInfo.InvariantCulture);
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            CosPdfNumber cosPdfNumber = obj as CosPdfNumber;
            if (cosPdfNumber == null)
                return false;
            return _value == cosPdfNumber._value;
        }

        internal override IStyleContext2 ToNativePrimitive(IDocumentNode anotherDocument)
        {
            return new PdfNumberObject(_value);
        }
    }
}
