/// <summary>
/// Renders a path segment as its type letter plus its Y value, formatted through ConverterRegistry.
/// </summary>
internal sealed class PathSegmentFormatter7 : TypedSerializerBase<ContainerNode3>
{
    public override string Serialize(ContainerNode3 x, FormatProvider y)
    {
        return string.Format(StringTable5.Lookup(-844747238), x.PathSegTypeAsLetter, ConverterRegistry.FormatValue<float>(x.Y));
    }
}
