/// <summary>
/// Named byte-data handle with read-only and disposed checks, string search and writer attachment.
/// </summary>
internal interface IBufferHandle
{
    bool IsReadOnly();

    bool IsDisposed();

    string GetName();

    byte[] GetData();
    void SetData(byte[] data);

    int IndexOf(string value);

    void Attach(CodeWriter writer);

    string ToString();
}
