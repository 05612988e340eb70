/// <summary>
/// Single-method contract that returns a ProviderInfo.
/// </summary>
internal interface IProvider2
{
    ProviderInfo GetProvider();
}
