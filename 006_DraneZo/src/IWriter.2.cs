/// <summary>
/// Declares writing output to a stream, to a path, or to a stream with options.
/// </summary>
internal interface IWriter {
    void Write(System.IO.Stream stream);

    void Write(string path);

    void Write(System.IO.Stream stream, WriteOptions options);
}
