/// <summary>
/// Reads a qcw input into layout information.
/// </summary>
internal interface IParser
{
    ILayoutInfo Read(qcw input);
}
