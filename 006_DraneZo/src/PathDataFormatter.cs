/// <summary>
/// Formats an absolute cubic curve segment as text. It fills a format string with a comma, a
/// separator string, the segment letter and the six serialized coordinates X1, Y1, X2, Y2, X, Y.
/// </summary>
internal sealed class PathDataFormatter : TypedHandler<PathSegCurvetoCubicAbs>
{
    public override string Format(PathSegCurvetoCubicAbs a, TextState2 b)
    {
        return string.Format(StringDecoder2.GetString(1580336047), ',', StringDecoder2.GetString(1580706615), a.PathSegTypeAsLetter, SerializerRegistry.Serialize(a.X1),
            SerializerRegistry.Serialize(a.Y1), SerializerRegistry.Serialize(a.X2), SerializerRegistry.Serialize(a.Y2), SerializerRegistry.Serialize(a.X), SerializerRegistry.Serialize(a.Y));
    }
}
