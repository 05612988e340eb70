/*
 * Holds a glyph outline as parallel point arrays split into contours and turns it into a drawing
 * path. Clone makes an independent copy of each array. BuildSegmentPath walks each contour from
 * the point after the previous contour's end to its own end index. For each contour it emits a
 * MoveTo, then lines for on-curve points, cubic curves for runs of off-curve points, and a
 * ClosePath. Bit 0 of a point flag marks the point as on-curve.
 */
using System;
using Aspose.Font.RenderingPath;

internal sealed class OutlineData : OutlineBase, ICloneable
{
    public int PointCount;
    /// <summary>
    /// Index of the last point in each contour, inclusive. A contour spans the points after the
    /// previous entry up to this one.
    /// </summary>
    public ushort[] ContourEnds;
    /// <summary>
    /// Per-point flags. BuildSegmentPath reads only bit 0, which is set for on-curve points.
    /// </summary>
    public byte[] PointFlags;
    public int FlagCount;
    public double[] XCoords;
    public double[] YCoords;
    public bool[] IsImplied;
    public bool[] IsVisited;
    public byte[] Hints;

    /// <summary>
    /// Every array is allocated with zero length, so Clone works on it and BuildSegmentPath adds no
    /// contours.
    /// </summary>
    public static OutlineData CreateEmpty()
    {
        OutlineData outline = new OutlineData();
        outline.PointCount = 0;
        outline.ContourEnds = new ushort[outline.PointCount];
        outline.PointFlags = new byte[outline.PointCount];
        outline.FlagCount = 0;
        outline.XCoords = new double[outline.PointCount];
        outline.YCoords = new double[outline.PointCount];
        outline.IsImplied = new bool[outline.PointCount];
        outline.IsVisited = new bool[outline.PointCount];
        outline.Hints = new byte[outline.PointCount];
        return outline;
    }

    /// <summary>
    /// Leaves all arrays null and the counts at zero. The arrays must be filled before Clone or
    /// BuildSegmentPath, which read their lengths.
    /// </summary>
    public static OutlineData CreateNew()
    {
        return new OutlineData();
    }

    /// <summary>
    /// Buffer.BlockCopy counts bytes, hence the sizeof factors for the ushort and double arrays,
    /// while byte and bool arrays copy one byte per element. Hints may be null and then stays null
    /// in the copy; every other array must be present.
    /// </summary>
    public object Clone()
    {
        OutlineData copy = new OutlineData();
        copy.ContourEnds = new ushort[ContourEnds.Length];
        copy.PointFlags = new byte[PointFlags.Length];
        copy.XCoords = new double[XCoords.Length];
        copy.YCoords = new double[YCoords.Length];
        if (Hints != null)
        {
            copy.Hints = new byte[Hints.Length];
            Buffer.BlockCopy(Hints, 0, copy.Hints, 0, Hints.Length);
        }

        copy.IsImplied = new bool[IsImplied.Length];
        copy.IsVisited = new bool[IsVisited.Length];
        Buffer.BlockCopy(ContourEnds, 0, copy.ContourEnds, 0, ContourEnds.Length * sizeof(ushort));
        Buffer.BlockCopy(PointFlags, 0, copy.PointFlags, 0, PointFlags.Length);
        Buffer.BlockCopy(XCoords, 0, copy.XCoords, 0, XCoords.Length * sizeof(double));
        Buffer.BlockCopy(YCoords, 0, copy.YCoords, 0, YCoords.Length * sizeof(double));
        Buffer.BlockCopy(IsImplied, 0, copy.IsImplied, 0, IsImplied.Length);
        Buffer.BlockCopy(IsVisited, 0, copy.IsVisited, 0, IsVisited.Length);
        copy.FlagCount = FlagCount;
        copy.PointCount = PointCount;
        return copy;
    }

    public override SegmentPath BuildSegmentPath()
    {
        int tempUnused, endPoint, inner;
        double valueX, valueY;
        int ordinalX;

        SegmentPath itSegment = base.BuildSegmentPath();

        valueX = 0;
        valueY = 0;
        int tempGoBack, ordinalY;
        int currentIndex = -1;
        // Clears all but bit 0 of the first FlagCount flags in place, so the other flag bits are
        // lost from this outline after the call.
        for (int element = 0; element < FlagCount; element++)
        {
            PointFlags[element] &= 1;
        }

        for (int outer = 0; outer < ContourEnds.Length; outer++)
        {
            int offCurveCount;
            double prevTempDoubleX = 0;
            double prevTempDoubleY = 0;
            bool tempMoveChecker = false;
            // Contours run back to back: this one starts at currentIndex + 1, which is the point
            // after the previous end, or 0 for the first contour.
            int contourEnd = ContourEnds[outer];

            for (inner = currentIndex + 1; inner <= contourEnd; inner++)
            {
                if (inner == (currentIndex + 1) && !tempMoveChecker)
                {
                    // When the first point is off-curve and the last is on-curve, the path starts
                    // at the last point. Stepping inner back makes the first point be handled
                    // again as part of an off-curve run, and tempMoveChecker keeps this start
                    // branch from running twice.
                    if ((PointFlags[inner] & 1) == 0 && (PointFlags[contourEnd] & 1) != 0)
                    {
                        valueX = XCoords[contourEnd];
                        valueY = YCoords[contourEnd];
                        prevTempDoubleX = valueX;
                        prevTempDoubleY = valueY;
                        itSegment.Segments.Add(new MoveTo(valueX, valueY));
                        inner--;
                    }
                    else
                    {
                        // Otherwise the first point itself starts the path, even if it is
                        // off-curve.
                        valueX = XCoords[inner];
                        valueY = YCoords[inner];
                        prevTempDoubleX = valueX;
                        prevTempDoubleY = valueY;
                        itSegment.Segments.Add(new MoveTo(valueX, valueY));
                    }

                    tempMoveChecker = true;
                }
                else if ((PointFlags[inner] & 1) != 0)
                {
                    valueX = XCoords[inner];
                    valueY = YCoords[inner];
                    itSegment.Segments.Add(new LineTo(valueX, valueY));
                }
                else
                {
                    tempUnused = inner - 1;
                    // The point before the run. For a run starting at the contour's first point,
                    // this is the contour's last point.
                    tempGoBack = tempUnused == currentIndex ? contourEnd : tempUnused;
                    endPoint = 0;
                    offCurveCount = 0;

                    // Scans forward over consecutive off-curve points. The run ends at the next
                    // on-curve point or, on passing the contour's end, wraps to its first point.
                    // inner is left on that end point, so the outer loop's increment skips it
                    // rather than drawing a line to it.
                    while (true)
                    {
                        if (inner == contourEnd + 1)
                        {
                            endPoint = currentIndex + 1;
                            break;
                        }

                        if ((PointFlags[inner] & 1) != 0)
                        {
                            endPoint = inner;
                            break;
                        }

                        inner++;
                        offCurveCount++;
                    }

                    switch (offCurveCount)
                    {
                        case 0:
                            {
                                valueX = XCoords[endPoint];
                                valueY = YCoords[endPoint];
                                itSegment.Segments.Add(new LineTo(valueX, valueY));
                                break;
                            }
                        // A single off-curve point Q between P0 and P2 becomes a cubic with
                        // controls (P0 + 2Q)/3 and (2Q + P2)/3. P0 (0,0), Q (3,3) and P2 (6,0)
                        // give controls (2,2) and (4,2).
                        case 1:
                            {
                                valueX = XCoords[endPoint];
                                valueY = YCoords[endPoint];
                                itSegment.Segments.Add(new CurveTo(
                                    (XCoords[tempGoBack] + 2.0 * XCoords[tempUnused + 1]) / 3.0,
                                    (YCoords[tempGoBack] + 2.0 * YCoords[tempUnused + 1]) / 3.0,
                                    (2.0 * XCoords[tempUnused + 1] + XCoords[endPoint]) / 3.0,
                                    (2.0 * YCoords[tempUnused + 1] + YCoords[endPoint]) / 3.0,
                                    valueX, valueY));
                                break;
                            }
                        // Two off-curve points become one cubic with controls (4·Q1 − P0)/3 and
                        // (4·Q2 − P3)/3. P0 (0,0), Q1 (3,3), Q2 (6,3) and P3 (9,0) give controls
                        // (4,4) and (5,4).
                        case 2:
                            {
                                valueX = XCoords[endPoint];
                                valueY = YCoords[endPoint];
                                itSegment.Segments.Add(new CurveTo(
                                    (-XCoords[tempGoBack] + 4.0 * XCoords[tempUnused + 1]) / 3.0,
                                    (-YCoords[tempGoBack] + 4.0 * YCoords[tempUnused + 1]) / 3.0,
                                    (4.0 * XCoords[tempUnused + 2] - XCoords[endPoint]) / 3.0,
                                    (4.0 * YCoords[tempUnused + 2] - YCoords[endPoint]) / 3.0,
                                    XCoords[endPoint], YCoords[endPoint]));
                                break;
                            }
                        // Three off-curve points give three cubics joined at the midpoints of
                        // neighbouring off-curve points. The first starts from P0, the middle one
                        // runs from the Q1–Q2 midpoint to the Q2–Q3 midpoint, and the last ends at
                        // the run's end point.
                        case 3:
                            {
                                itSegment.Segments.Add(new CurveTo(
                                    (XCoords[tempGoBack] + 2.0 * XCoords[tempUnused + 1]) / 3.0,
                                    (YCoords[tempGoBack] + 2.0 * YCoords[tempUnused + 1]) / 3.0,
                                    (5.0 * XCoords[tempUnused + 1] + XCoords[tempUnused + 2]) / 6.0,
                                    (5.0 * YCoords[tempUnused + 1] + YCoords[tempUnused + 2]) / 6.0,
                                    (XCoords[tempUnused + 1] + XCoords[tempUnused + 2]) / 2.0,
                                    (YCoords[tempUnused + 1] + YCoords[tempUnused + 2]) / 2.0));
                                itSegment.Segments.Add(new CurveTo(
                                    (XCoords[tempUnused + 1] + 5.0 * XCoords[tempUnused + 2]) / 6.0,
                                    (YCoords[tempUnused + 1] + 5.0 * YCoords[tempUnused + 2]) / 6.0,
                                    (5.0 * XCoords[tempUnused + 2] + XCoords[tempUnused + 3]) / 6.0,
                                    (5.0 * YCoords[tempUnused + 2] + YCoords[tempUnused + 3]) / 6.0,
                                    (XCoords[tempUnused + 3] + XCoords[tempUnused + 2]) / 2.0,
                                    (YCoords[tempUnused + 3] + YCoords[tempUnused + 2]) / 2.0));
                                valueX = XCoords[endPoint];
                                valueY = YCoords[endPoint];
                                itSegment.Segments.Add(new CurveTo(
                                    (XCoords[tempUnused + 2] + 5.0 * XCoords[tempUnused + 3]) / 6.0,
                                    (YCoords[tempUnused + 2] + 5.0 * YCoords[tempUnused + 3]) / 6.0,
                                    (2.0 * XCoords[tempUnused + 3] + XCoords[endPoint]) / 3.0,
                                    (2.0 * YCoords[tempUnused + 3] + YCoords[endPoint]) / 3.0,
                                    valueX, valueY));
                                break;
                            }

                        default:
                            {
                                // ordinalY is the index of the run's last off-curve point. For n
                                // points, the same pattern yields n cubics: one from the start, n
                                // − 2 between successive midpoints with controls (Q[k−1] +
                                // 5Q[k])/6 and (5Q[k] + Q[k+1])/6, and one ending at the end
                                // point.
                                ordinalY = tempUnused + offCurveCount;
                                itSegment.Segments.Add(new CurveTo(
                                    (XCoords[tempGoBack] + 2.0 * XCoords[tempUnused + 1]) / 3.0,
                                    (YCoords[tempGoBack] + 2.0 * YCoords[tempUnused + 1]) / 3.0,
                                    (5.0 * XCoords[tempUnused + 1] + XCoords[tempUnused + 2]) / 6.0,
                                    (5.0 * YCoords[tempUnused + 1] + YCoords[tempUnused + 2]) / 6.0,
                                    (XCoords[tempUnused + 1] + XCoords[tempUnused + 2]) / 2.0,
                                    (YCoords[tempUnused + 1] + YCoords[tempUnused + 2]) / 2.0));
                                for (ordinalX = tempUnused + 2; ordinalX <= ordinalY - 1; ordinalX++)
                                {
                                    itSegment.Segments.Add(new CurveTo(
                                        (XCoords[ordinalX - 1] + 5.0 * XCoords[ordinalX]) / 6.0,
                                        (YCoords[ordinalX - 1] + 5.0 * YCoords[ordinalX]) / 6.0,
                                        (5.0 * XCoords[ordinalX] + XCoords[ordinalX + 1]) / 6.0,
                                        (5.0 * YCoords[ordinalX] + YCoords[ordinalX + 1]) / 6.0,
                                        (XCoords[ordinalX] + XCoords[ordinalX + 1]) / 2.0,
                                        (YCoords[ordinalX] + YCoords[ordinalX + 1]) / 2.0));
                                }

                                valueX = XCoords[endPoint];
                                valueY = YCoords[endPoint];
                                itSegment.Segments.Add(new CurveTo(
                                    (XCoords[ordinalY - 1] + 5.0 * XCoords[ordinalY]) / 6.0,
                                    (YCoords[ordinalY - 1] + 5.0 * YCoords[ordinalY]) / 6.0,
                                    (2.0 * XCoords[ordinalY] + XCoords[endPoint]) / 3.0,
                                    (2.0 * YCoords[ordinalY] + YCoords[endPoint]) / 3.0,
                                    valueX, valueY));
                                break;
                            }
                    }
                }
            }

            // Advancing currentIndex makes the next contour start after this one. ClosePath
            // receives the coordinates where this contour's path began.
            currentIndex = contourEnd;
            itSegment.Segments.Add(new ClosePath(prevTempDoubleX, prevTempDoubleY));
        }

        return itSegment;
    }
}
