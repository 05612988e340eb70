/*
 * Writes a PointPath as its line style in hex color form followed by one named point entry for
 * each point, and rebuilds a PointPath from that layout.
 */
using System.Collections.Generic;

internal sealed class PointsArraySerializer : HttpMessageHandler
{
    protected override string Name
    {
        get { return StringDecoder2.GetString(1581219080); }
    }

    public override bool CanHandle(Node5 entity)
    {
        return entity is PointPath;
    }

    protected override void ConfigureResponse(Node5 entity, StreamHandler handler)
    {
        PointPath path = entity as PointPath;

        handler.GetSession().WriteHexColor(StringDecoder2.GetString(1580887751), path.GetLineStyle());
        foreach (System.Drawing.PointF point in path.GetPoints())
        {
            handler.GetSession().WritePoint(StringDecoder2.GetString(1581227311), point);
        }
    }

    /// <summary>
    /// Returns null when the color attribute is missing; point children that fail to parse are
    /// skipped, so the rebuilt path may hold fewer points than were written.
    /// </summary>
    protected override Node5 CreateMessage(ScopedValueReader reader)
    {
        List<System.Drawing.PointF> points = new List<System.Drawing.PointF>();
        ColorValue9 lineStyle;
        if (reader.TryGetHexColor(StringDecoder2.GetString(1580887751), out lineStyle))
        {
            foreach (MarkupNode child in reader.GetChildScopes(StringDecoder2.GetString(1581227311)))
            {
                // Each child gets a scope for the length of its point read, and the scope is
                // disposed before the next child is read.
                using (ContextScope3 scope = new ContextScope3(child))
                {
                    System.Drawing.PointF item;
                    if (reader.TryGetPoint(out item))
                        points.Add(item);
                }
            }
            return new PointPath(points.ToArray(), lineStyle);
        }

        return null;
    }
}
