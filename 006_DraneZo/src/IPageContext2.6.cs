/// <summary>
/// Gives page work its container, encoder, cache, page, metadata, element source, lookup by key and
/// operator entries.
/// </summary>
internal interface IPageContext2 {
    IElementContainer Container();
    PageEncoder Encoder();
    IResourceOwner Cache();
    DraneZo.Page GetPage();
    IMappedMetadata Metadata();
    IElementSource ElementSource();
    IDocumentElement Resolve(ElementKey key);
    System.Collections.Generic.List<IOperatorItem> Entries();
}
