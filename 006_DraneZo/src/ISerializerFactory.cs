/// <summary>
/// Creates typed factories and serializes values to strings, optionally with ztj options.
/// </summary>
internal interface ISerializerFactory
{
    IFactory3<T> CreateFactory<T>();
    string Serialize<T>(T value);
    string Serialize<T>(T value, ztj options);
}
