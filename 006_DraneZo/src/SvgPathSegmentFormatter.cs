/*
 * Builds the text of an arc path segment by filling a decoded format string. The arguments are a
 * comma, a second decoded string, the segment letter, both radii, the angle, the two flags and the
 * end point, each serialized through SerializerRegistry.
 */
using System.Text;

internal sealed class SvgPathSegmentFormatter : TypedHandler<ArcAbsPathSegment>
{
    public override string Format(ArcAbsPathSegment segment, TextState2 state) => string.Format(StringDecoder2.GetString(1580336124), ',', StringDecoder2.GetString(1580706615), segment.PathSegTypeAsLetter, SerializerRegistry.Serialize<float>(segment.RadiusX), SerializerRegistry.Serialize<float>(segment.RadiusY), SerializerRegistry.Serialize<float>(segment.Angle), SerializerRegistry.Serialize<bool>(segment.LargeArcFlag), SerializerRegistry.Serialize<bool>(segment.SweepFlag), SerializerRegistry.Serialize<float>(segment.X), SerializerRegistry.Serialize<float>(segment.Y));
}
