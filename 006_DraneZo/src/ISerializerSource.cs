#pragma warning disable 1591

internal interface ISerializerSource
{
    IQueryBinder<T> GetBinder<T>();

    string Serialize<T>(T value);

    /// <summary>
    /// The options overload lets a caller override serializer settings for one call.
    /// </summary>
    string Serialize<T>(T value, SerializerOptions options);
}
