/// <summary>
/// Factory contract creating an IResolver from a Document3 and a qbd, getting style caches for an
/// element or a document, finding an imj, and returning output options, a text serializer and a
/// writer factory.
/// </summary>
internal interface IObjectFactory
{
    IResolver Create(Document3 p0, qbd p1);

    IStyleCache GetStyleCache(Element3 p0);

    IStyleCache GetStyleCache(Document3 p0);

    imj Find(Document3 p0);

    IOutputOptions GetConfig();

    ITextSerializer GetCache();

    IWriterFactory GetOptions();
}
