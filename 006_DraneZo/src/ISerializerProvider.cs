/// <summary>
/// Returns a typed query handler and serializes a value, optionally with a FormatProvider.
/// </summary>
internal interface ISerializerProvider
{
    IQueryHandler<T> GetHandler<T>();

    string Serialize<T>(T p0);

    string Serialize<T>(T p0, FormatProvider p1);
}
