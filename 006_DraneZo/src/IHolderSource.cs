/// <summary>
/// Supplies an IHolder instance.
/// </summary>
internal interface IHolderSource
{
    IHolder GetHolder();
}
