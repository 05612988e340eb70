/// <summary>
/// Dictionary-like PDF element, enumerable as name-to-IPdfObject pairs, with accessors for
/// resources, palette, metadata and spacing, plus Clone2 and Reset, which return elements.
/// </summary>
internal interface IDocumentElement : IAttributeMap3, IPdfObject, IKeyedSource, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{
    INamedNode GetResources();
    IPdfDictionary GetPalette();
    IDocumentElement Clone2();
    IDocumentElement Reset();
    IPdfContentItem GetMetadata();
    IBoxSpacing GetSpacing();
}
