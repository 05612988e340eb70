/// <summary>
/// Contract that opens a Stream by path and reports whether the source is available.
/// </summary>
internal interface IStreamSource5
{
    System.IO.Stream OpenStream(string _path);
    bool IsAvailable();
}
