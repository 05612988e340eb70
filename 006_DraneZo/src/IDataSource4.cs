/// <summary>
/// Exposes one accessor that returns the underlying bxw source.
/// </summary>
internal interface IDataSource4
{
    bxw Source();
}
