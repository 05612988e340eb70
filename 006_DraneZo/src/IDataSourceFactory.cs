/// <summary>
/// Contract that creates a named data source for the given element type.
/// </summary>
internal interface IDataSourceFactory<T>
{
	DataSource<T> Create(string name);
}
