/// <summary>
/// Attribute collection that also enumerates string-keyed PdfObject pairs. Its named and indexed
/// getters take no name or index, so the implementer alone decides which attribute they return.
/// </summary>
internal interface IAttributeMap : INamedNodeCollection, PdfObject, INodeContainer, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable {
    INamedValue GetFirstAttribute();
    IFontNode GetNamedAttribute();
    IFontNode GetIndexedAttribute();
    INumericValue GetAttributeCount();
}
