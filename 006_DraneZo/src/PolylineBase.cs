/*
 * Base for path segments holding a point list, which is read from an XML attribute and written
 * back as path data by FormatAttribute. FormatAttribute appends each coordinate pair to the
 * command string. When relative constructs are on, it subtracts a reference point, and at the end
 * it sets lastPoint to the final absolute point so the next segment continues from there. CopyFrom
 * shares the other segment's array, and Reset clears it.
 */
using System;
using System.Drawing;
using System.Xml;

internal abstract class PolylineBase : XpsSegment
{
    private PointF[] points;

    internal abstract int ExpectedPointCount();

    internal PolylineBase(ResourceCache cache, PointF[] initialPoints, bool register = true) : base(cache, register)
    {
        points = initialPoints;
    }

    internal override void ReadFromXml(XmlElement element)
    {
        points = PathConverter.ParsePoints(PathConverter.GetAttribute(element, StringTable2.GetString(937182135), true));
        base.ReadFromXml(element);
    }

    internal PointF[] GetPoints()
    {
        // A missing list becomes an empty array so callers can enumerate without a null check,
        // though FormatAttribute still needs at least one point.
        if (points == null)
        {
            points = new PointF[0];
        }

        return points;
    }

    internal override String FormatAttribute(String command, ref PointF lastPoint)
    {
        var retVal = command;
        if (command.ToLowerInvariant() == StringTable2.GetString(936643540))
        {
            retVal += ValueFormatter.NumberToString(GetPoints()[0].X - (UseRelativeConstructs() ? lastPoint.X : 0));
        }
        else if (command.ToLowerInvariant() == StringTable2.GetString(936641076))
        {
            retVal += ValueFormatter.NumberToString(GetPoints()[0].Y - (UseRelativeConstructs() ? lastPoint.Y : 0));
        }
        else if (command.ToLowerInvariant() == StringTable2.GetString(936697372))
        {
            // Here each point is relative to the one before it: from (0,0), points (2,3) and (5,7)
            // give offsets 2,3 and then 3,4.
            var prevPoint = lastPoint;
            foreach (var point in GetPoints())
            {
                retVal += ValueFormatter.NumberToString(point.X - (UseRelativeConstructs() ? prevPoint.X : 0)) + StringTable2.GetString(936665246) +
                          ValueFormatter.NumberToString(point.Y - (UseRelativeConstructs() ? prevPoint.Y : 0)) + StringTable2.GetString(936672945);
                prevPoint = point;
            }
        }
        else
        {
            // Here every point is offset from the same lastPoint. For the one matched command,
            // lastPoint advances after each group of ExpectedPointCount()-1 points; with a count
            // of 4, that is after the 3rd, 6th and later points.
            Int32 index = 0;
            foreach (var point in GetPoints())
            {
                retVal += ValueFormatter.NumberToString(point.X - (UseRelativeConstructs() ? lastPoint.X : 0)) + StringTable2.GetString(936665246) +
                          ValueFormatter.NumberToString(point.Y - (UseRelativeConstructs() ? lastPoint.Y : 0)) + StringTable2.GetString(936672945);
                index += 1;
                if (command == StringTable2.GetString(936697364) && ((index % (ExpectedPointCount() - 1)) == 0))
                {
                    lastPoint = point;
                }
            }
        }
        // The absolute last point becomes the start for the next segment, whether or not output
        // was relative.
        lastPoint = GetPoints()[GetPoints().Length - 1];
        // Trailing spaces are removed from the result.
        return retVal.TrimEnd(' ');
    }

    internal override void CopyFrom(XpsElementBase other)
    {
        var otherPolyline = (PolylineBase)other;
        // The array is shared, not cloned, so both segments see the same points.
        points = otherPolyline.points;
        base.CopyFrom(otherPolyline);
    }

    internal override void Reset()
    {
        points = null;
        base.Reset();
    }
}
