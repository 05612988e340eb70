/// <summary>
/// Reads a System.IO stream into a StreamContent result.
/// </summary>
internal interface IStreamReader
{
    StreamContent Read(System.IO.Stream stream);
}
