/*
 * Holds a non-empty name string as an immutable dictionary value: TryGetValue creates it from a
 * name node, and ToCosObject turns it back into a PdfName for storage.
 */
using System;

namespace DraneZo.DataEditor
{
    public sealed class CosPdfName : CosPdfPrimitive
    {
        private readonly string value;

        public CosPdfName(string value)
        {
            // Null and empty input both throw ArgumentOutOfRangeException, so Value, GetHashCode
            // and Equals never see a null string.
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentOutOfRangeException(StringTable2.GetString2(2121743948), StringTable2.GetString2(2121744055));
            }
            this.value = value;
        }

        public string Value
        {
            get
            {
                CosPdfName cosPdfName = this;
                return cosPdfName.value;
            }
        }

        public override CosPdfName ToCosPdfName()
        {
            CosPdfName cosPdfName = this;
            return cosPdfName;
        }

        /// <summary>
        /// The text is a fixed table prefix followed by the stored name.
        /// </summary>
        public override string ToString()
        {
            string text = StringTable2.GetString2(2122301610);
            CosPdfName cosPdfName = this;
            string result = text + cosPdfName.value;
            return result;
        }

        public override int GetHashCode()
        {
            CosPdfName cosPdfName = this;
            int result = cosPdfName.value.GetHashCode();
            return result;
        }

        /// <summary>
        /// string.Equals(string) compares ordinally, so names that differ only in case are unequal;
        /// GetHashCode uses the same string.
        /// </summary>
        public override bool Equals(object obj)
        {
            CosPdfName cosPdfName2 = obj as CosPdfName;
            if (cosPdfName2 == null)
            {
                return false;
            }
            CosPdfName cosPdfName = cosPdfName2;
            return value.Equals(cosPdfName.value);
        }

        internal override IDomNode ToCosObject(IPropertyNode gatewayToState)
        {
            CosPdfName cosPdfName = this;
            IDomNode result = new PdfName(cosPdfName.value);
            return result;
        }
    }
}
