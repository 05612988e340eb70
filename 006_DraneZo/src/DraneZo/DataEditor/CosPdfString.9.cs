/*
 * Pairs a string with a hexadecimal flag as an immutable dictionary value; TryGetValue builds it
 * from an element node, and ToCosObject writes it back as a PdfStringObject.
 */
using System;

namespace DraneZo.DataEditor
{
    public sealed class CosPdfString : CosPdfPrimitive
    {
        private readonly bool isHexadecimal;

        private readonly string value;

        /// <summary>
        /// The value is not checked, so null is accepted here, but GetHashCode and Equals
        /// dereference it.
        /// </summary>
        public CosPdfString(string value, bool isHexadecimal)
        {
            this.value = value;
            this.isHexadecimal = isHexadecimal;
        }

        public bool IsHexadecimal
        {
            get
            {
                CosPdfString cosPdfString = this;
                return cosPdfString.isHexadecimal;
            }
        }

        public string Value
        {
            get
            {
                CosPdfString cosPdfString = this;
                return cosPdfString.value;
            }
        }

        public override CosPdfString ToCosPdfString()
        {
            CosPdfString cosPdfString = this;
            return cosPdfString;
        }

        public override string ToString()
        {
            CosPdfString cosPdfString = this;
            return cosPdfString.value;
        }

        public override int GetHashCode()
        {
            CosPdfString cosPdfString = this;
            int result = cosPdfString.value.GetHashCode();
            return result;
        }

        /// <summary>
        /// Both the flag and the text must match, so the same text in hexadecimal and literal form
        /// compares unequal. GetHashCode uses only the text, which still gives equal objects equal
        /// hashes.
        /// </summary>
        public override bool Equals(object obj)
        {
            CosPdfString cosPdfString2 = obj as CosPdfString;
            if (cosPdfString2 == null)
            {
                return false;
            }
            CosPdfString cosPdfString = cosPdfString2;
            return isHexadecimal == cosPdfString.IsHexadecimal && value.Equals(cosPdfString.value);
        }

        /// <summary>
        /// Unlike the other wrappers, this one passes gatewayToState on to the engine object it
        /// creates.
        /// </summary>
        internal override IDomNode ToCosObject(IPropertyNode gatewayToState)
        {
            IPropertyNode propertyNode = gatewayToState;
            CosPdfString cosPdfString = this;
            string text = cosPdfString.value;
            CosPdfString cosPdfString2 = this;
            PdfStringObject result = new PdfStringObject(propertyNode, text, cosPdfString2.isHexadecimal);
            return result;
        }
    }
}
