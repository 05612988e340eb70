/// <summary>
/// Abstract base that writes itself to an OutputWriter, with an indent flag.
/// </summary>
internal abstract class ITransformable
{
    internal abstract void WriteTo(OutputWriter writer, bool indent);
}
