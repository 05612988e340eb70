/// <summary>
/// Produces adapters through a Clone call on the source.
/// </summary>
internal interface IAdapterSource
{
    IAdapter Clone();
}
