/// <summary>
/// Reads a whole stream into a ParsedDocument in one call.
/// </summary>
internal interface IDocumentReader
{
    ParsedDocument Read(System.IO.Stream stream);
}
