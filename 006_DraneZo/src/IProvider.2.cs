/// <summary>
/// Supplies a ProviderInfo.
/// </summary>
internal interface IProvider
{
    ProviderInfo GetProvider();
}
