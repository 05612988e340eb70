/// <summary>
/// Parses a System.IO.Stream into an lmu.
/// </summary>
internal interface IStreamParser
{
    lmu Parse(System.IO.Stream stream);
}
