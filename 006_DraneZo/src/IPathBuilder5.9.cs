/// <summary>
/// Builds an OutputFileList from a ConversionBase source.
/// </summary>
interface IPathBuilder5
{
    OutputFileList Build(ConversionBase source);
}
