/*
 * Base for the PDF primitive wrappers, where each To method returns null unless a subclass
 * overrides it to return itself, so callers test a value's kind by checking for null.
 */
namespace DraneZo.DataEditor
{
    public abstract class CosPdfPrimitive : ICosPdfPrimitive
    {
        internal abstract IPdfObject ToCosObject(IDocumentNode namedDictWrapper);

        public virtual CosPdfNumber ToCosPdfNumber() => null;

        public virtual CosPdfName ToCosPdfName() => null;

        public virtual CosPdfString ToCosPdfString() => null;

        public virtual CosPdfBoolean ToCosPdfBoolean() => null;

        public virtual CosPdfDictionary ToCosPdfDictionary() => null;
    }
}
