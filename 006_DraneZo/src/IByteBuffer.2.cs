/// <summary>
/// Named byte buffer with open and closed checks, data get and set, lookup of an offset by name,
/// and registration with a render context.
/// </summary>
internal interface IByteBuffer {
    bool IsOpen();
    bool IsClosed();
    string GetName();
    byte[] GetData();
    void SetData(byte[] data);
    int GetOffset(string name);
    void Register(RenderContext2 context);
    string ToString();
}
