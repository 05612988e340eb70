/// <summary>
/// Resolves an IAttributeTable into an oss.
/// </summary>
internal interface ISymbolResolver
{
    oss Resolve(IAttributeTable arg0);
}
