/*
 * Base for the dictionary value wrappers. Every To... conversion returns null here, and each of
 * the five shown subclasses overrides only its own to return itself, so callers test for null
 * instead of casting.
 */
namespace DraneZo.DataEditor
{
    public abstract class CosPdfPrimitive : ICosPdfPrimitive
    {
        /// <summary>
        /// Each subclass turns itself into an engine node here; CosPdfDictionary.Add calls this
        /// with the dictionary's property node.
        /// </summary>
        internal abstract IDomNode ToCosObject(IPropertyNode gatewayToState);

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
