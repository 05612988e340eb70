/// <summary>
/// Six parameterless getters, each handing back a different service object to the caller.
/// </summary>
internal interface IBrowserContext
{
    IListBuilder GetListBuilder();

    ChildrenProvider GetLocation();

    IFontService GetHistory();

    Translator GetPlugins();

    IRegionCollector GetMimeTypes();

    IResolverPair GetDocumentState();
}
