/// <summary>
/// Renders a relative cubic curve segment as path text by filling a decoded format string with a
/// comma, a second decoded string, the segment letter and the floats X1, Y1, X2, Y2, X, Y in that
/// order.
/// </summary>
internal sealed class PathDataFormatter3 : TypedHandler<CurvetoCubicRelSegment> {
    public override string Format(CurvetoCubicRelSegment a, TextState2 b) {
        return string.Format(
            StringDecoder2.GetString(1580336047),
            ',',
            StringDecoder2.GetString(1580706615),
            a.PathSegTypeAsLetter,
            SerializerRegistry.Serialize<float>(a.X1),
            SerializerRegistry.Serialize<float>(a.Y1),
            SerializerRegistry.Serialize<float>(a.X2),
            SerializerRegistry.Serialize<float>(a.Y2),
            SerializerRegistry.Serialize<float>(a.X),
            SerializerRegistry.Serialize<float>(a.Y));
    }
}
