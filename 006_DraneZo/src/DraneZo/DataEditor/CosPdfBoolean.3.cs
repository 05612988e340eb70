/*
 * Wraps an immutable bool as a CosPdfPrimitive. Equality and hashing go by the wrapped value, so
 * two instances holding the same bool are equal, and ToNativeObject makes a new PdfBoolean
 * carrying it.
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

        public bool Value => value;

        public override CosPdfBoolean ToCosPdfBoolean()
        {
            return this;
        }

        public override string ToString()
        {
            return value.ToString();
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            CosPdfBoolean asCosPdfBoolean;
            // Null or any object that is not a CosPdfBoolean compares unequal.
            if ((asCosPdfBoolean = obj as CosPdfBoolean) == null)
            {
                return false;
            }

            return value == asCosPdfBoolean.value;
        }

        internal override IDocumentObject ToNativeObject(INodeBase context)
        {
            return new PdfBoolean(value);
        }
    }
}
