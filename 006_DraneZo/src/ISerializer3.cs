/// <summary>
/// JSON deserializer that reads from strings, text readers or parsed value nodes. It can produce a
/// generic type, a type given at runtime, or an untyped object. The string input has no untyped
/// overload without a type argument.
/// </summary>
internal interface ISerializer3
{
    T Deserialize<T>(string json);
    T Deserialize<T>(System.IO.TextReader reader);
    object Deserialize(System.IO.TextReader reader);
    object Deserialize(string json, System.Type jsonType);
    object Deserialize(System.IO.TextReader reader, System.Type jsonType);
    T Deserialize<T>(JsonValueNode value);
    object Deserialize(JsonValueNode value);
    object Deserialize(JsonValueNode value, System.Type jsonType);
}
