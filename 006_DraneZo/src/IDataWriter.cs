/// <summary>
/// Writes a value, together with its declared System.Type, through an IVisitorHost.
/// </summary>
internal interface IDataWriter {
    void Write(IVisitorHost host, object value, System.Type type);
}
