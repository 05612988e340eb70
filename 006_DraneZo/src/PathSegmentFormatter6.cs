/*
 * Formats a relative smooth cubic segment as text by filling a format string with separator text,
 * the segment letter and the serialized control and end coordinates.
 */
using System;

internal sealed class PathSegmentFormatter6 : TypedHandler<CubicSmoothRelSegment>
{
    public override string Format(CubicSmoothRelSegment segment, TextState2 state)
    {
        String text = StringDecoder2.GetString(1580335680);
        // Placeholders {0}–{6} index this array, so the entry order must match the format string.
        Object[] infos = new Object[7];
        infos[0] = ',';
        infos[1] = StringDecoder2.GetString(1580706615);
        infos[2] = segment.PathSegTypeAsLetter;
        infos[3] = SerializerRegistry.Serialize(segment.X2);
        infos[4] = SerializerRegistry.Serialize(segment.Y2);
        infos[5] = SerializerRegistry.Serialize(segment.X);
        infos[6] = SerializerRegistry.Serialize(segment.Y);

        return String.Format(text, infos);
    }
}
