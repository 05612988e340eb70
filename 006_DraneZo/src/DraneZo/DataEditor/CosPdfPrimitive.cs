/*
 * Base for the typed primitives; each subclass overrides only its own ToCosPdf method to return
 * itself, so callers find a value's kind by which conversion is non-null.
 */
namespace DraneZo.DataEditor
{
    public abstract class CosPdfPrimitive : ICosPdfPrimitive
    {
        ///////////////////////////////////////////////////////////////////////////////////////////////
        // Internal methods

        internal abstract IStreamObject ToCosObject(DocumentContext context);

   
        /// <summary>
        /// The defaults return null rather than throwing.
        /// </summary>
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
    }
}
