/// <summary>
/// Writes a configurable source to a TextWriter and returns a WriteResult.
/// </summary>
internal interface IFormatWriter
{
    WriteResult Write(IConfigurable source, System.IO.TextWriter writer);
}
