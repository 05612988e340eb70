/// <summary>
/// Opens a MemoryStream, reads int indices, and keeps an open flag with a getter and setter.
/// </summary>
interface IIndexedStream
{
    System.IO.MemoryStream OpenStream();
    System.Collections.Generic.List<int> ReadIndices();
    bool IsOpen();
    void IsOpen(bool p0);
}
