/// <summary>
/// A dashed-render variant with a decoded title whose renderer kind is ImageKind2.Fixed.
/// </summary>
internal sealed class FixedTypeInfo : DashedRenderBase
{
    internal override string Title()
    {
        return StringDecoder2.GetString(1580727223);
    }

    internal override ImageKind2 CreateRenderer()
    {
        return ImageKind2.Fixed;
    }
}
