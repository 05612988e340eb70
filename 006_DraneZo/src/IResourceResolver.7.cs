/// <summary>
/// Resolves a ContentSource to a Block, with a separate method for fallback resolution.
/// </summary>
internal interface IResourceResolver
{
    Block ResolveBlock(ContentSource p0);

    Block ResolveFallback(ContentSource p0);
}
