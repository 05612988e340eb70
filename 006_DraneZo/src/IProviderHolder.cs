/// <summary>
/// Returns the provider it holds.
/// </summary>
internal interface IProviderHolder
{
    sfb GetProvider();
}
