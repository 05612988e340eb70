/// <summary>
/// Serializes a value of any type to a string, with or without ftg options.
/// </summary>
internal interface ITypeSerializer
{
    rr<T> CreateContext<T>();

    string Serialize<T>(T value);

    string Serialize<T>(T value, ftg options);
}
