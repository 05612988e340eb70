/// <summary>
/// Writes content to a stream, to a path, or to a stream with options.
/// </summary>
internal interface IStreamWriter2
{
    void Write(System.IO.Stream stream);
    void Write(string path);
    void Write(System.IO.Stream stream, WriteOptions options);
}
