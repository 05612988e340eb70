/// <summary>
/// Builds a new color that keeps the first component and replaces each of the other three with 255
/// minus its value.
/// </summary>
internal sealed class InverseMapper : IRectMapper
{
    public override ColorValue6 Transform(ColorValue6 color)
    {
        return new ColorValue6(color.gpej(), 255 - color.gpek(), 255 - color.gpel(), 255 - color.gpem());
    }

    public override INodeOperation CreateInstance()
    {
        return new InverseMapper();
    }
}
