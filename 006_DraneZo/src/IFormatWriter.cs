/// <summary>
/// Writes output for the given document options to a TextWriter and returns a WriteResult.
/// </summary>
internal interface IFormatWriter
{
    //
    // Instance methods
    //
    WriteResult WriteTo(IDocumentOptions p0, System.IO.TextWriter p1);
}
