/*
 * Base of the wrapper types: each ToXxx method returns null unless a subclass overrides its
 * matching one to return itself, which gives callers a type test that never throws.
 */
namespace DraneZo.DataEditor
{
    public abstract class CosPdfPrimitive : ICosPdfPrimitive
    {
        public virtual CosPdfNumber ToCosPdfNumber()
        {
            return null;
        }

        public virtual CosPdfName ToCosPdfName()
        {
            return null;
        }

        public virtual CosPdfString ToCosPdfString()
        {
            return null;
        }

        public virtual CosPdfBoolean ToCosPdfBoolean()
        {
            return null;
        }

        public virtual CosPdfDictionary ToCosPdfDictionary()
        {
            return null;
        }

        /// <summary>
        /// Internal, so only this assembly builds native objects; CosPdfDictionary.Add calls it
        /// with its own context.
        /// </summary>
        internal abstract PdfObject ToNativeObject(PdfContext context);
    }
}
