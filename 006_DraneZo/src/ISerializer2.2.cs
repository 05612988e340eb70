/// <summary>
/// Serializes an object to a TextWriter, to a returned string, or to a path handler; the TextWriter
/// and handler forms also have overloads that take an explicit Type.
/// </summary>
internal interface ISerializer2
{
    void Serialize(System.IO.TextWriter writer, object value);
    string Serialize(object value);
    void Serialize(System.IO.TextWriter writer, object value, System.Type type);
    void Serialize(IPathHandler handler, object value);
    void Serialize(IPathHandler handler, object value, System.Type type);
}
