/// <summary>
/// Exposes the provider information of its implementer.
/// </summary>
internal interface IProviderHolder
{
    ProviderInfo GetProvider();
}
