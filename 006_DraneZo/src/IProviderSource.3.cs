/// <summary>
/// Hands out a single ProviderInfo through GetProvider.
/// </summary>
internal interface IProviderSource
{
    ProviderInfo GetProvider();
}
