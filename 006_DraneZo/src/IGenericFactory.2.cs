/// <summary>
/// Creates typed readers and encodes any typed value to a string, optionally with a wxu argument.
/// </summary>
internal interface IGenericFactory
{
    IReader<T> Create<T>();
    string Encode<T>(T p0);
    string Encode<T>(T p0, wxu p1);
}
