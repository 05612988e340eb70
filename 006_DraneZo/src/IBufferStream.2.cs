/// <summary>
/// Contract for a named source that can be reset and read into byte buffers.
/// </summary>
internal interface IBufferStream
{
    void Reset();

    string GetName();

    int ReadBlock(byte[] buffer, int count);

    int ReadAll(byte[] buffer);
}
