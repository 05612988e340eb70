/// <summary>
/// Writes to a stream, or writes a named entry with a content type from a stream.
/// </summary>
internal interface IStreamWriter {
    void Write(System.IO.Stream stream);
    void WriteEntry(string name, string contentType, System.IO.Stream stream);
}
