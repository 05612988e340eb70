/// <summary>
/// Extends IAttributeMap4 with navigation to first, last, next, previous, parent and owner maps,
/// plus namespace and attribute access, and enumerates string-keyed PdfObject pairs. Find looks up
/// a ttt by evaluator, renderer or lak key. TryFind covers the evaluator and renderer cases,
/// returning a bool and the ttt as an out value.
/// </summary>
internal interface IPropertyBag : IAttributeMap4, PdfObject, IDocumentNode3, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
    IAttributeMap4 GetFirstChild();
    IAttributeMap4 GetLastChild();
    IAttributeMap4 GetNextSibling();
    IAttributeMap4 GetPreviousSibling();
    IAttributeMap4 GetParent();
    IAttributeMap4 GetOwnerNode();
    IItemList GetNamespace();
    AttributeMap<string, wop> GetAttributes();
    ttt Find(IExpressionEvaluator evaluator);
    ttt Find(IPageRenderer renderer);
    ttt Find(lak key);
    bool TryFind(IExpressionEvaluator evaluator, out ttt result);
    bool TryFind(IPageRenderer renderer, out ttt result);
}
