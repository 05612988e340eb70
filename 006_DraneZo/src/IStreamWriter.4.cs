/// <summary>
/// Declares writing to a stream, and writing a named entry with a content type.
/// </summary>
internal interface IStreamWriter {
    void WriteStream(System.IO.Stream stream);

    void WriteEntry(string name, string contentType, System.IO.Stream stream);
}
