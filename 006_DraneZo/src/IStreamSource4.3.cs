/// <summary>
/// Reports readable, writable, seekable and open state, plus a name, a state object and the
/// underlying Stream.
/// </summary>
internal interface IStreamSource4 {
    bool IsReadable();
    bool IsWritable();
    bool IsSeekable();
    bool IsOpen();
    object GetState();
    string GetName();
    System.IO.Stream GetStream();
}
