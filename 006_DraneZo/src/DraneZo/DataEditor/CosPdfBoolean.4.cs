/*
 * Wraps a single bool as an immutable dictionary value: CosPdfDictionary.TryGetValue creates it
 * from a boolean node, and Add turns it back into a CosBooleanObject through ToCosObject.
 */
namespace DraneZo.DataEditor
{
    public sealed class CosPdfBoolean : CosPdfPrimitive
    {
        private readonly bool value;

        public CosPdfBoolean(bool value)
        {
            this.value = value;
        }

        public bool Value
        {
            get
            {
                CosPdfBoolean cosPdfBoolean = this;
                return cosPdfBoolean.value;
            }
        }

        public override CosPdfBoolean ToCosPdfBoolean()
        {
            CosPdfBoolean cosPdfBoolean = this;
            return cosPdfBoolean;
        }

        public override string ToString()
        {
            return value.ToString();
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        /// <summary>
        /// Equality and GetHashCode both use only the wrapped bool, so two instances holding true
        /// are equal and hash alike; any other object, including null, compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            CosPdfBoolean cosPdfBoolean2 = obj as CosPdfBoolean;
            if (cosPdfBoolean2 == null)
            {
                return false;
            }
            CosPdfBoolean cosPdfBoolean = cosPdfBoolean2;
            return value == cosPdfBoolean.value;
        }

        internal override IDomNode ToCosObject(IPropertyNode gatewayToState)
        {
            CosPdfBoolean cosPdfBoolean = this;
            IDomNode result = new CosBooleanObject(cosPdfBoolean.value);
            return result;
        }
    }
}
