/*
 * Maps integer codes to GDI+ line joins: 0 is Miter, 1 is Round and 2 is Bevel. Any other code,
 * such as -1 or 5, falls back to Miter.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;
internal static class LineJoinMap
{
    // Fields
    private static Dictionary<int, LineJoin> joinMap;

    // Methods
    static LineJoinMap()
    {
        joinMap = new Dictionary<int, LineJoin>();
        joinMap.Add(0, LineJoin.Miter);
        joinMap.Add(1, LineJoin.Round);
        joinMap.Add(2, LineJoin.Bevel);
    }

    internal static LineJoin GetLineJoin(int value)
    {
        LineJoin joins;
        if (joinMap.TryGetValue(value, out joins))
        {
            return joins;
        }

        return LineJoin.Miter;
    }
}
