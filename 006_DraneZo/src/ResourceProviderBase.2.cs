/// <summary>
/// Subclasses supply their resources as an xg of IBinaryDocument.
/// </summary>
abstract class ResourceProviderBase
{
    internal abstract xg<IBinaryDocument> GetResources();
}
