/// <summary>
/// Builds text for a relative vertical line-to segment from its command letter and serialized Y.
/// </summary>
internal sealed class PathSegmentFormatter11 : TypedHandler<VerticalLineToRel>
{
    public override string Format(VerticalLineToRel segment, TextState2 state)
    {
        return string.Format(StringDecoder2.GetString(1580699451),
            segment.PathSegTypeAsLetter,
            SerializerRegistry.Serialize(segment.Y));
    }
}
