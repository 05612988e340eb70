/// <summary>
/// Supplies an IResettable2 through its single CreateSource method.
/// </summary>
internal interface IDataSourceProvider
{
    IResettable2 CreateSource();
}
