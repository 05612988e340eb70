/// <summary>
/// Writes output to a stream, to a path string, or to a stream with wks options.
/// </summary>
internal interface IStreamWriter3
{
    void Write(System.IO.Stream stream);
    void Write(string path);
    void WriteWithOptions(System.IO.Stream stream, wks options);
}
