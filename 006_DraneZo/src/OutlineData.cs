/*
 * Stores a quadratic outline as parallel arrays (contour end indices, per-point flags whose bit 0
 * marks on-curve points, and x and y coordinates) and turns it into a path. CreateEmpty gives
 * zero-length arrays, Create leaves every array null, and Clone copies each array into a new
 * instance. CreateDefault walks the contours in order, each running from the point after the
 * previous contour's end to its own end index. For each contour it emits a start item, Point2D2
 * items for on-curve points, Transform2D cubics for runs of off-curve points, and a closing
 * Point2D back to the contour's start.
 */
using System;
using System.Drawing;

internal sealed class OutlineData : DefaultFactory, ICloneable
{
    public int Size;
    /// <summary>
    /// Each entry is the inclusive index of a contour's last point, and contours are consecutive,
    /// so ends [3, 7] mean points 0 to 3 and 4 to 7.
    /// </summary>
    public UInt16[] ContourEnds;
    /// <summary>
    /// Bit 0 set means the point lies on the curve; CreateDefault clears every other bit in place.
    /// </summary>
    public byte[] Flags;
    public int PointCount;
    public double[] XCoordinates;
    public double[] YCoordinates;
    public bool[] XFlags;
    public bool[] YFlags;
    public byte[] ExtraData;

    public static OutlineData CreateEmpty()
    {
        OutlineData outline = new OutlineData();
        outline.Size = 0;
        outline.ContourEnds = new UInt16[outline.Size];
        outline.Flags = new byte[outline.Size];
        outline.PointCount = 0;
        outline.XCoordinates = new double[outline.Size];
        outline.YCoordinates = new double[outline.Size];
        outline.XFlags = new bool[outline.Size];
        outline.YFlags = new bool[outline.Size];
        outline.ExtraData = new byte[outline.Size];
        return outline;
    }

    /// <summary>
    /// Leaves every array null, so the arrays must be assigned before Clone or CreateDefault reads
    /// them.
    /// </summary>
    public static OutlineData Create()
    {
        OutlineData outline = new OutlineData();
        return outline;
    }

    public object Clone()
    {
        OutlineData copy = new OutlineData();
        copy.ContourEnds = new UInt16[ContourEnds.Length];
        copy.Flags = new byte[Flags.Length];
        copy.XCoordinates = new double[XCoordinates.Length];
        copy.YCoordinates = new double[YCoordinates.Length];
        // A null ExtraData stays null in the copy; the other arrays must be non-null here.
        if (ExtraData != null)
        {
            copy.ExtraData = new byte[ExtraData.Length];
            Buffer.BlockCopy(ExtraData, 0, copy.ExtraData, 0, ExtraData.Length);
        }
        copy.XFlags = new bool[XFlags.Length];
        copy.YFlags = new bool[YFlags.Length];
        // Buffer.BlockCopy counts bytes, hence the element sizes: 2 per UInt16, 8 per double and 1
        // per byte or bool, so three contour ends copy 6 bytes.
        Buffer.BlockCopy(ContourEnds, 0, copy.ContourEnds, 0, ContourEnds.Length * 2);
        Buffer.BlockCopy(Flags, 0, copy.Flags, 0, Flags.Length);
        Buffer.BlockCopy(XCoordinates, 0, copy.XCoordinates, 0, XCoordinates.Length * 8);
        Buffer.BlockCopy(YCoordinates, 0, copy.YCoordinates, 0, YCoordinates.Length * 8);
        Buffer.BlockCopy(XFlags, 0, copy.XFlags, 0, XFlags.Length);
        Buffer.BlockCopy(YFlags, 0, copy.YFlags, 0, YFlags.Length);
        copy.PointCount = PointCount;
        copy.Size = Size;
        return copy;
    }

    public override CloneableCollection CreateDefault()
    {
        int previous;
        int next;
        int index;
        double x;
        double y;
        int anchor;
        CloneableCollection path = base.CreateDefault();
        x = 0;
        y = 0;
        int contour;
        // Starting at -1 makes the first contour begin at point 0.
        int lastEnd = -1;
        // Masks the flags down to bit 0 for the first PointCount points, which changes this
        // object's own Flags array.
        for (int i = 0; i < PointCount; i++)
            {
                Flags[i] &= 1;
            }
        for (contour = 0; contour < ContourEnds.Length; contour++)
            {
                int offCurveCount;
                double startX = 0;
                double startY = 0;
                bool started = false;
                for (index = lastEnd + 1; index <= ContourEnds[contour]; index++)
                    {
                        if (index == lastEnd + 1 && !started)
                            {
                                // When the first point is off-curve but the last is on-curve, the
                                // last point becomes the start.
                                if ((Flags[index] & 1) == 0 && (Flags[(int)ContourEnds[contour]] & 1) != 0)
                                    {
                                        x = XCoordinates[(int)ContourEnds[contour]];
                                        y = YCoordinates[(int)ContourEnds[contour]];
                                        startX = x;
                                        startY = y;
                                        path.GetItems().Add(new Point2D3(x, y));
                                        // Stepping back makes the loop revisit the first point
                                        // with started set, so that point goes through the
                                        // off-curve branch below with anchor equal to lastEnd.
                                        index--;
                                    }
                                else
                                    {
                                        x = XCoordinates[index];
                                        y = YCoordinates[index];
                                        startX = x;
                                        startY = y;
                                        path.GetItems().Add(new Point2D3(x, y));
                                    }
                                started = true;
                                continue;
                            }
                        // An on-curve point after the first is joined by a straight Point2D2
                        // segment.
                        if ((Flags[index] & 1) != 0)
                            {
                                x = XCoordinates[index];
                                y = YCoordinates[index];
                                path.GetItems().Add(new Point2D2(x, y));
                                continue;
                            }
                        anchor = index - 1;
                        // When the run begins at the contour's first point, the point before it is
                        // the contour's last point, which is the start chosen above.
                        previous = anchor == lastEnd ? ContourEnds[contour] : anchor;
                        next = 0;
                        offCurveCount = 0;
                        // Counts consecutive off-curve points and stops at the next on-curve
                        // point. Index is left on that point, so the outer loop's increment steps
                        // past a point the curve already ends at.
                        while (true)
                            {
                                if (index == ContourEnds[contour] + 1)
                                    {
                                        // Running past the contour end wraps to its first point:
                                        // with points 4 to 9 and points 8 and 9 off-curve, next
                                        // becomes 4.
                                        next = lastEnd + 1;
                                        break;
                                    }
                                if ((Flags[index] & 1) != 0)
                                    {
                                        next = index;
                                        break;
                                    }
                                index++;
                                offCurveCount++;
                            }
                        switch (offCurveCount)
                            {
                                case 0:
                                x = XCoordinates[next];
                                y = YCoordinates[next];
                                path.GetItems().Add(new Point2D2(x, y));
                                break;
                                // One control point P1 between previous P0 and next P2 becomes the
                                // cubic controls (P0+2P1)/3 and (2P1+P2)/3; P0 (0,0), P1 (3,3) and
                                // P2 (6,0) give (2,2) and (4,2).
                                case 1:
                                x = XCoordinates[next];
                                y = YCoordinates[next];
                                path.GetItems().Add(new Transform2D((XCoordinates[previous] + 2 * XCoordinates[anchor + 1]) / 3, (YCoordinates[previous] + 2 * YCoordinates[anchor + 1]) / 3, (2 * XCoordinates[anchor + 1] + XCoordinates[next]) / 3, (2 * YCoordinates[anchor + 1] + YCoordinates[next]) / 3, x, y));
                                break;
                                // An implied on-curve midpoint splits the run into two quadratic
                                // pieces, each written as a cubic.
                                case 2:
                                // The second control (5Q1+Q2)/6 equals (2Q1+M)/3, where M is the
                                // midpoint of Q1 and Q2.
                                path.GetItems().Add(new Transform2D((XCoordinates[previous] + 2 * XCoordinates[anchor + 1]) / 3, (YCoordinates[previous] + 2 * YCoordinates[anchor + 1]) / 3, (5 * XCoordinates[anchor + 1] + XCoordinates[anchor + 2]) / 6, (5 * YCoordinates[anchor + 1] + YCoordinates[anchor + 2]) / 6, (XCoordinates[anchor + 1] + XCoordinates[anchor + 2]) / 2, (YCoordinates[anchor + 1] + YCoordinates[anchor + 2]) / 2));
                                x = XCoordinates[next];
                                y = YCoordinates[next];
                                path.GetItems().Add(new Transform2D((XCoordinates[anchor + 1] + 5 * XCoordinates[anchor + 2]) / 6, (YCoordinates[anchor + 1] + 5 * YCoordinates[anchor + 2]) / 6, (2 * XCoordinates[anchor + 2] + XCoordinates[next]) / 3, (2 * YCoordinates[anchor + 2] + YCoordinates[next]) / 3, x, y));
                                break;
                                // Three control points give three cubics, joined at the midpoint
                                // of the first and second control points and at the midpoint of
                                // the second and third.
                                case 3:
                                path.GetItems().Add(new Transform2D((XCoordinates[previous] + 2 * XCoordinates[anchor + 1]) / 3, (YCoordinates[previous] + 2 * YCoordinates[anchor + 1]) / 3, (5 * XCoordinates[anchor + 1] + XCoordinates[anchor + 2]) / 6, (5 * YCoordinates[anchor + 1] + YCoordinates[anchor + 2]) / 6, (XCoordinates[anchor + 1] + XCoordinates[anchor + 2]) / 2, (YCoordinates[anchor + 1] + YCoordinates[anchor + 2]) / 2));
                                path.GetItems().Add(new Transform2D((XCoordinates[anchor + 1] + 5 * XCoordinates[anchor + 2]) / 6, (YCoordinates[anchor + 1] + 5 * YCoordinates[anchor + 2]) / 6, (5 * XCoordinates[anchor + 2] + XCoordinates[anchor + 3]) / 6, (5 * YCoordinates[anchor + 2] + YCoordinates[anchor + 3]) / 6, (XCoordinates[anchor + 3] + XCoordinates[anchor + 2]) / 2, (YCoordinates[anchor + 3] + YCoordinates[anchor + 2]) / 2));
                                x = XCoordinates[next];
                                y = YCoordinates[next];
                                path.GetItems().Add(new Transform2D((XCoordinates[anchor + 2] + 5 * XCoordinates[anchor + 3]) / 6, (YCoordinates[anchor + 2] + 5 * YCoordinates[anchor + 3]) / 6, (2 * XCoordinates[anchor + 3] + XCoordinates[next]) / 3, (2 * YCoordinates[anchor + 3] + YCoordinates[next]) / 3, x, y));
                                break;
                                default:
                                // For four or more control points, one cubic is emitted per
                                // control point: a first piece from previous, one piece for each
                                // interior point between neighbouring midpoints, and a last piece
                                // ending at next. Four points give four cubics.
                                int last = anchor + offCurveCount;
                                path.GetItems().Add(new Transform2D((XCoordinates[previous] + 2 * XCoordinates[anchor + 1]) / 3, (YCoordinates[previous] + 2 * YCoordinates[anchor + 1]) / 3, (5 * XCoordinates[anchor + 1] + XCoordinates[anchor + 2]) / 6, (5 * YCoordinates[anchor + 1] + YCoordinates[anchor + 2]) / 6, (XCoordinates[anchor + 1] + XCoordinates[anchor + 2]) / 2, (YCoordinates[anchor + 1] + YCoordinates[anchor + 2]) / 2));
                                // Each interior piece runs from the midpoint before point to the
                                // midpoint after it, with point as its quadratic control.
                                for (int point = anchor + 2; point <= last - 1; point++)
                                    {
                                        path.GetItems().Add(new Transform2D((XCoordinates[point - 1] + 5 * XCoordinates[point]) / 6, (YCoordinates[point - 1] + 5 * YCoordinates[point]) / 6, (5 * XCoordinates[point] + XCoordinates[point + 1]) / 6, (5 * YCoordinates[point] + YCoordinates[point + 1]) / 6, (XCoordinates[point] + XCoordinates[point + 1]) / 2, (YCoordinates[point] + YCoordinates[point + 1]) / 2));
                                    }
                                x = XCoordinates[next];
                                y = YCoordinates[next];
                                path.GetItems().Add(new Transform2D((XCoordinates[last - 1] + 5 * XCoordinates[last]) / 6, (YCoordinates[last - 1] + 5 * YCoordinates[last]) / 6, (2 * XCoordinates[last] + XCoordinates[next]) / 3, (2 * YCoordinates[last] + YCoordinates[next]) / 3, x, y));
                                break;
                            }
                    }
                // The next contour starts right after this end index.
                lastEnd = ContourEnds[contour];
                // Each contour closes with a Point2D back to its start coordinates.
                path.GetItems().Add(new Point2D(startX, startY));
            }
        return path;
    }
}
