/// <summary>
/// Parses a whole stream into a single result object.
/// </summary>
internal interface IStreamParser
{
    mai Parse(System.IO.Stream stream);
}
