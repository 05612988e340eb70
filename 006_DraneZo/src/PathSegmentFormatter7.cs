/// <summary>
/// Formats a CurvetoQuadraticSmoothRelSegment as text by filling a decoded format string with a
/// comma, the segment's type letter, and its X and Y serialized as floats.
/// </summary>
internal sealed class PathSegmentFormatter7 : TypedHandler<CurvetoQuadraticSmoothRelSegment>
{
    /// <see cref="TypedHandler{T}.Format"/>
    public override string Format(CurvetoQuadraticSmoothRelSegment pathSegment, TextState2 settings)
    {
        return string.Format(StringDecoder2.GetString(1580335713),
                            ',',
                            pathSegment.PathSegTypeAsLetter,
                            SerializerRegistry.Serialize<float>(pathSegment.X),
                            SerializerRegistry.Serialize<float>(pathSegment.Y)
                            );
    }
}
