/// <summary>
/// Supplies a font handle for a provider request.
/// </summary>
internal interface IResourceProvider3
{
    FontHandle Provide(ProviderRequest request);
}
