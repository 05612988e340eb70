/// <summary>
/// Formats a RelativeMoveToSegment as text by filling a decoded format string with a comma, the
/// segment's type letter, and its X and Y serialized as floats.
/// </summary>
internal sealed class RelativeMoveToFormatter : TypedHandler<RelativeMoveToSegment>
{
    public override string Format(RelativeMoveToSegment segment, TextState2 state)
    {
        return string.Format(StringDecoder2.GetString(1580335713),
            new object[]
            {
                ',', segment.PathSegTypeAsLetter, SerializerRegistry.Serialize<float>(segment.X), SerializerRegistry.Serialize<float>(segment.Y)
            }
        );
    }
}
