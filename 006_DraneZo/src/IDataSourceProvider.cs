/// <summary>
/// Supplies a data source object through its single method, GetDataSource.
/// </summary>
internal interface IDataSourceProvider {
    rme GetDataSource();
}
