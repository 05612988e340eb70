/// <summary>
/// Supplies a ProviderResult.
/// </summary>
internal interface IProvider2
{
    ProviderResult GetResult();
}
