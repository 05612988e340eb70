/// <summary>
/// Resolves an xxh from a token reader.
/// </summary>
internal interface IResourceResolver
{
    xxh Resolve(TokenReader3 reader);
}
