/// <summary>
/// Creates an mir from output options and a TextWriter.
/// </summary>
internal interface IWriterFactory {
    mir Create(IOutputOptions options, System.IO.TextWriter writer);
}
