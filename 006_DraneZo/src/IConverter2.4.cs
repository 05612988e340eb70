/// <summary>
/// Converts a cwa source into a FontFile2.
/// </summary>
internal interface IConverter2
{
    FontFile2 Convert(cwa source);
}
