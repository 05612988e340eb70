/// <summary>
/// Serializes an object to a TextWriter, to a string, or through an IVisitorHost, with overloads
/// taking an explicit System.Type for writer and host.
/// </summary>
internal interface ITextSerializer2 {
    void Serialize(System.IO.TextWriter writer, object value);
    string SerializeToString(object value);
    void Serialize(System.IO.TextWriter writer, object value, System.Type type);
    void Serialize(IVisitorHost host, object value);
    void Serialize(IVisitorHost host, object value, System.Type type);
}
