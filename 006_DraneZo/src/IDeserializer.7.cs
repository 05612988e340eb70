/// <summary>
/// Deserialization entry points that read from a string, a TextReader or an IContentSource. A
/// generic parameter or a runtime System.Type chooses the result type. The reader and source inputs
/// also have untyped overloads that return a plain object.
/// </summary>
internal interface IDeserializer {
    T Deserialize<T>(string text);
    T Deserialize<T>(System.IO.TextReader reader);
    object Deserialize(System.IO.TextReader reader);
    object Deserialize(string text, System.Type type);
    object Deserialize(System.IO.TextReader reader, System.Type type);
    T Deserialize<T>(IContentSource source);
    object Deserialize(IContentSource source);
    object Deserialize(IContentSource source, System.Type type);
}
