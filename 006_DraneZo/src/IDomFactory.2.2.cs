/// <summary>
/// Creates elements and text nodes from an element context and an owning document, and builds
/// attributes from a name with either a string or an object value.
/// </summary>
internal interface IDomFactory
{
    Element2 CreateElement(ElementContext2 context, Document3 document);
    ITextNode CreateText(ElementContext2 context, Document3 document);
    IEventListener CreateAttribute(IAttributeName name, string value);
    IEventListener CreateAttributeValue(IAttributeName name, object value);
}
