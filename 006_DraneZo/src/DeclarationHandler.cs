/// <summary>
/// Provider registered under a single decoded name that always reports itself available.
/// CreateTarget builds a new SceneBuilder from the context's page list and initialization state,
/// and TryResolve wraps the context in a new ContentProcessor.
/// </summary>
internal sealed class DeclarationHandler : ProviderBase
{
    private static string[] names = new string[] { StringDecoder2.GetString(1579535509) };

    public override IDocumentWriter2 CreateTarget(DocumentContext2 context)
    {
        SceneBuilder result = new SceneBuilder(context, context.pageList, context.GetIsInitialized());

        return result;
    }

    public override IVisitorAccept TryResolve(DocumentContext2 context)
    {
        ContentProcessor result = new ContentProcessor(context);

        return result;
    }

    public override bool IsAvailable()
    {
        return true;
    }

    public override string[] GetNames()
    {
        return names;
    }
}
