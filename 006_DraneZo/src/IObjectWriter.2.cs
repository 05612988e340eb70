/// <summary>
/// Reads an ObjectEntry from an ObjectStream and writes one under a number, optionally with a name.
/// </summary>
internal interface IObjectWriter
{
    ObjectEntry Read(ObjectStream stream);
    void Write(ObjectEntry entry, uint number);
    void Write(ObjectEntry entry, uint number, string name);
}
