/*
 * Models an axis-aligned rectangle with an optional fill and outline, and cuts one such rectangle
 * by another into the rectangular pieces left uncovered. ClipAgainst counts how many of big's
 * corners fall inside small and hands each case to a helper; with no corners, the count of big's
 * edges that small crosses picks ClipOneSide or ClipTwoSides. Every piece takes big's style, and
 * zero-width or zero-height pieces are dropped. Corners and edges are built lazily from the
 * readonly bounds and cached, and the clipping helpers read both. Other members read a rectangle
 * and solid colour from a path element, compare regions within a small tolerance, draw them, and
 * turn a filled region lying just inside its parent into an outlined copy of the parent.
 */
#pragma warning disable CS1591

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal class Region2: PointMarker
{
    /// <summary>
    /// Cache filled by GetEdges on first call, using the outline colour, width and size current at
    /// that moment; later style changes do not reach edges already built.
    /// </summary>
    private LineSegment[] edges;
    /// <summary>
    /// Cache for GetCorners; bounds are readonly, so it never needs rebuilding.
    /// </summary>
    private PointF[] corners;
    /// <summary>
    /// Enclosing shape; TryJoin measures against its bounds and the copy constructor carries it
    /// over.
    /// </summary>
    private CompositeShape parent;
    /// <summary>
    /// Kept apart from the colours: the setters and CopyStyleFrom raise them, and Draw paints only
    /// what is flagged.
    /// </summary>
    private bool hasOutline = false;
    private bool hasFill = false;
    private Color outlineColor = Color.Empty;
    private Color fillColor = Color.Empty;
    private readonly RectangleF bounds;
    /// <summary>
    /// Assigned only by TryJoin; otherwise 0, which becomes the pen width in Draw and the tolerance
    /// of edges built by GetEdges.
    /// </summary>
    private float outlineWidth;
    /// <summary>
    /// Bounds are RectangleF.Empty when the path is not a four-point axis-aligned contour; fill is
    /// flagged only when ReadColor finds a solid colour other than Color.Empty.
    /// </summary>
    internal Region2(PathElement outline)
    {
        bounds = ReadRectangle(outline);
        fillColor = ReadColor(outline);
        if (fillColor != Color.Empty)
            hasFill = true;
    }
    /// <summary>
    /// Bounds only, with no fill, outline or parent; clipping helpers style such pieces afterwards
    /// with CopyStyleFrom.
    /// </summary>
    internal Region2(RectangleF rect)
    {
        bounds = rect;
    }
    /// <summary>
    /// A page-sized white background anchored at the origin, taking its width and height from the
    /// media box.
    /// </summary>
    internal Region2(ResizableBox mediaBox)
    {
        bounds = new RectangleF(0.0f, 0.0f, mediaBox.GetWidth(), mediaBox.GetHeight());
        hasFill = true;
        fillColor = Color.White;
    }
    /// <summary>
    /// Copies style flags and colours, bounds and parent, but not outlineWidth nor the cached
    /// corners and edges, which are rebuilt on demand.
    /// </summary>
    internal Region2(Region2 template)
    {
        CopyStyleFrom(template);
        bounds = template.bounds;
        parent = template.GetParent();
    }

    /// <summary>
    /// Subtracts the offset from the bounds, so bounds at (12,8) with offset (10,5) are drawn at
    /// (2,3); the fill goes first so the outline stays visible over it.
    /// </summary>
    public override void Draw(Graphics g, PointF offset)
    {
        RectangleF rect = GetBounds();
        rect.X -= offset.X;
        rect.Y -= offset.Y;

        if (HasFill())
        {
            using (Brush b = new SolidBrush(GetFillColor()))
                g.FillRectangle(b, rect);
        }

        if (HasOutline())
        {
            using (Pen p = new Pen(GetOutlineColor(), GetOutlineWidth()))
                ArrayHelper.DrawRectangle(g, p, rect);
        }
    }

    /// <summary>
    /// Copies both colours with their flags; bounds, parent and outline width stay as they are.
    /// </summary>
    internal void CopyStyleFrom(Region2 tmpl)
    {
        fillColor = tmpl.GetFillColor();
        hasFill = tmpl.HasFill();
        outlineColor = tmpl.GetOutlineColor();
        hasOutline = tmpl.HasOutline();
    }
    /// <summary>
    /// Matches when each of the four sides is within 0.01 and both colours match by
    /// ArrayHelper.ColorsEqual; the fill and outline flags and the outline width take no part.
    /// </summary>
    public override bool Equals(object o)
    {
        Region2 rect = o as Region2;
        return rect != null &&
                 AreEqual(GetBounds().Left, rect.GetBounds().Left) &&
                 AreEqual(GetBounds().Right, rect.GetBounds().Right) &&
                 AreEqual(GetBounds().Top, rect.GetBounds().Top) &&
                 AreEqual(GetBounds().Bottom, rect.GetBounds().Bottom) &&
                 ArrayHelper.ColorsEqual(GetOutlineColor(), rect.GetOutlineColor()) &&
                 ArrayHelper.ColorsEqual(GetFillColor(), rect.GetFillColor())
                 ;
    }
    public override int GetHashCode()
    {
        // Equals compares edges within a tolerance, so no bounds value can give a hash that
        // agrees with it; every instance shares one hash and Equals decides.
        return 0;
    }
    /// <summary>
    /// The casts to object keep the null checks from calling this operator again; null equals only
    /// null.
    /// </summary>
    public static bool operator == (Region2 left, Region2 right)
    {
        if (((object)left) == null)
            return ((object)right) == null;
        return left.Equals(right);
    }
    public static bool operator !=(Region2 left, Region2 right)
    {
        return !(left == right);
    }

    /// <summary>
    /// When this region's bounds differ from its parent's by under 3 on every side, builds a copy
    /// of the parent whose outline takes the parent's fill colour, whose fill takes this region's
    /// fill, and whose outline width is the largest side difference. Example
    /// (left-top-right-bottom): parent (0,0,100,50) and this (2,2,98,48) differ by 2 on each side,
    /// giving outline width 2. Returns false with a null out value when there is no parent or a gap
    /// reaches 3.
    /// </summary>
    internal bool TryJoin(out Region2 strippedFalseStroke)
    {
        bool result = false;
        strippedFalseStroke = null;

        if (GetParent() != null)
        {
            double factor;
            if (IsAlmostSame(GetBounds(), GetParent().GetBounds(), out factor))
            {
                strippedFalseStroke = new Region2(GetParent());
                strippedFalseStroke.outlineWidth = (float)factor;

                strippedFalseStroke.SetOutlineColor(GetParent().GetFillColor());
                strippedFalseStroke.SetFillColor(GetFillColor());
                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// True when this region lies within otherInstance: their union is exactly otherInstance's
    /// bounds, compared without tolerance.
    /// </summary>
    internal bool UnionEquals(Region2 otherInstance)
    {
        return (RectangleF.Union(GetBounds(), otherInstance.GetBounds()) == otherInstance.GetBounds());
    }
    /// <summary>
    /// Inclusive on all four sides, so points on the border count as inside.
    /// </summary>
    internal bool ContainsPoint(PointF p)
    {
        if (p.X >= GetBounds().Left && p.X <= GetBounds().Right && p.Y >= GetBounds().Top && p.Y <= GetBounds().Bottom)
            return true;

        return false;
    }
    /// <summary>
    /// Returns a fresh list, so callers may remove segments from it without touching the cached
    /// edges array.
    /// </summary>
    internal SegmentList GetEdgeList()
    {
        SegmentList retVal = new SegmentList();
        for (int i = 0; i < GetEdges().Length; i++)
        {
            retVal.AddSegment(GetEdges()[i]);
        }

        return retVal;
    }
    /// <summary>
    /// Returns the pieces of big that small does not cover, each styled like big. Returns null when
    /// the overlap is 3 or less in width or height, and an empty list when all four of big's
    /// corners lie inside small.
    /// </summary>
    internal static RegionList ClipAgainst(Region2 small, Region2 big)
    {
        RegionList result = null;
        RectangleF intersection = RectangleF.Intersect(small.GetBounds(), big.GetBounds());

        // Overlaps of 3 units or less either way leave result null; RemoveEmpty accepts that null.
        if (intersection.Width > 3f && intersection.Height > 3f)
        {
            result = new RegionList();

            int i;
            List<PointF> intrPoints = new List<PointF>(4);
            // These are big's corners; how many fall inside small picks the clipping case.
            PointF[] smallCorners = big.GetCorners();
            for (i = 0; i < 4; i++)
            {
                if (IsPointInside(smallCorners[i], small))
                    intrPoints.Add(smallCorners[i]);
            }

            switch (intrPoints.Count)
            {
            // All four inside means big is fully covered, so the empty list stands.
            case 4:
                break;
            case 0:
                result = ClipWithoutCorners(small, big);
                break;
            case 1:
                result = ClipOneCorner(small, big, intrPoints[0]);
                break;
            case 2:
                // Two inside means one whole side of big is covered; when the first corner is near
                // one of small's edges by LineSegment.IsNearPoint the piece is taken from big's
                // opposite side, otherwise by tracing big's edges from each covered corner.
                if (small.HasCornerAt(intrPoints[0]))
                    result = ClipWithEdge(small, big, intrPoints[0], intrPoints[1]);
                else
                    result = ClipTwoCorners(small, big, intrPoints[0], intrPoints[1]);
                break;
            // Three corners of an axis-aligned rectangle inside another would bring the fourth
            // inside too, so this count is treated as malformed.
            case 3:
                throw new ArgumentOutOfRangeException("Something terribly wrong!");
            default:
                throw new ArgumentOutOfRangeException("Wrongly built pdf it seems. too many appearance rectangles produced.");
            }
        }

        RemoveEmpty(result);
        return result;
    }

    /// <summary>
    /// Walks from the end so RemoveAt does not shift items not yet checked; only an exactly zero
    /// width or height is removed.
    /// </summary>
    private static void RemoveEmpty(RegionList fragments)
    {
        if (fragments!=null)
        {
            for (int i = fragments.GetCount()-1; i >= 0; i--)
            {
                if (fragments[i].GetBounds().Width==0.0f || fragments[i].GetBounds().Height==0.0f)
                {
                    fragments.RemoveAt(i);
                }
            }
        }
    }
    /// <summary>
    /// FindEdgesAt on the two covered corners removes the covered side and both sides next to it,
    /// leaving big's opposite side; the piece spans from that side to the nearest end of small's
    /// edges perpendicular to it. Example (left-top-right-bottom): big (0,0,10,10), small
    /// (0,-2,10,4): the bottom side (10,10)-(0,10) remains, the nearest perpendicular end to
    /// (10,10) is (10,4), giving (0,4,10,10).
    /// </summary>
    private static RegionList ClipWithEdge(Region2 small, Region2 big, PointF p1, PointF p2)
    {
        Region2 result;
        RegionList retVal;

        SegmentList edges = big.GetEdgeList();
        edges.RemoveSegmentsOf(big.FindEdgesAt(p1));
        edges.RemoveSegmentsOf(big.FindEdgesAt(p2));
        // Anything but one side left means the two corners were not adjacent or were not matched
        // exactly.
        if (edges.GetCount() != 1)
            throw new System.InvalidOperationException("Wrongly defined appearance border, must be rectangular.");

        PointF[] otherRectCorners = new PointF[4];
        int byKey = 0;
        // Collects the endpoints of small's two edges perpendicular to the remaining side, four
        // points in all.
        for (int i = 0; i < small.GetEdges().Length; i++)
        {
            if (edges[0].IsHorizontal() != small.GetEdges()[i].IsHorizontal())
            {
                otherRectCorners[byKey++] = small.GetEdges()[i].GetStart();
                otherRectCorners[byKey++] = small.GetEdges()[i].GetEnd();
            }
        }


        result = new Region2(BoundsOfPoints(edges[0].GetEnd(), edges[0].GetStart(), FindNearest(edges[0].GetStart(), otherRectCorners)));
        result.CopyStyleFrom(big);

        retVal = new RegionList(1);
        retVal.Add(result);

        return retVal;
    }
    /// <summary>
    /// True as soon as any of the four edges reports p as near by LineSegment.IsNearPoint, so it
    /// tests against edges rather than the corner points themselves.
    /// </summary>
    internal bool HasCornerAt(PointF p)
    {
        bool retVal = false;
        for (int i = 0; i < 4; i++)
        {
            if (GetEdges()[i].IsNearPoint(p))
            {
                retVal = true;
                break;
            }

        }

        return retVal;
    }
    /// <summary>
    /// Bounding box of three points; two opposite corners plus any third point inside them give
    /// that box itself.
    /// </summary>
    internal static RectangleF BoundsOfPoints(PointF p1, PointF p2, PointF p3)
    {
        List<PointF> points = new List<PointF>(3);
        points.Add(p1);
        points.Add(p2);
        points.Add(p3);
        return BoundsOf(points);
    }

    /// <summary>
    /// Cuts the box into four quadrants meeting at p, each styled like the box. With edges in
    /// GetEdges order (top, right, bottom, left), indices 0 to 11 hold top Y, p.X, top Y, right X,
    /// p.Y, right X, bottom Y, p.X, bottom Y, left X, p.Y, left X. Example: box (0,0,10,10) and p
    /// (4,6) give (0,0,4,6), (4,0,10,6), (4,6,10,10) and (0,6,4,10), clockwise from the top left.
    /// </summary>
    internal static RegionList SplitIntoPieces(Region2 includeBox, PointF p)
    {
        RegionList retVal = new RegionList(4);

        LineSegment[] corners = includeBox.GetEdges();
        float[] points = new float[12];

        int byKey = 0;
        for (int i = 0; i < 4; i++)
        {
            if (corners[i].IsHorizontal())
            {
                points[byKey++] = corners[i].GetLeftPoint().Y;
                points[byKey++] = p.X;
                points[byKey++] = corners[i].GetRightPoint().Y;
            }
            else
            {
                points[byKey++] = corners[i].GetTopPoint().X;
                points[byKey++] = p.Y;
                points[byKey++] = corners[i].GetBottomPoint().X;
            }
        }

        // Each index picks an entry of the table above, so changing the edge order in GetEdges
        // would scramble these quadrants.
        retVal.Add(new Region2(RectangleF.FromLTRB(points[11], points[0], points[1], points[10])));
        retVal.Add(new Region2(RectangleF.FromLTRB(points[1], points[2], points[3], points[4])));
        retVal.Add(new Region2(RectangleF.FromLTRB(points[7], points[4], points[5], points[6])));
        retVal.Add(new Region2(RectangleF.FromLTRB(points[9], points[10], points[7], points[8])));
        for (int i = 0; i < retVal.GetCount(); i++)
            retVal[i].CopyStyleFrom(includeBox);

        
        return retVal;
    }
    /// <summary>
    /// Returns this region's edges that cross segment, each paired with a crossing point built from
    /// segment's fixed coordinate and the edge's start. This treats the crossed edges as
    /// perpendicular to segment: a vertical segment at x=3 crossing a horizontal edge at y=0 gives
    /// (3,0). intersections is null when nothing crosses.
    /// </summary>
    internal SegmentList ClipEdges(LineSegment segment, out PointF[] intersections)
    {
        SegmentList retVal = new SegmentList();
        for (int i = 0; i < 4; i++)
        {
            if (GetEdges()[i].Intersects(segment))
                retVal.AddSegment(GetEdges()[i]);
        }
            
        intersections = retVal.GetCount() > 0 ?  new PointF[retVal.GetCount()] : null;

        for (int i = 0; i < retVal.GetCount(); i++)
        {
            if (segment.IsVertical())
            {
                intersections[i].X = segment.GetStart().X;
                intersections[i].Y = retVal[i].GetStart().Y;
            }
            else
            {
                intersections[i].Y = segment.GetStart().Y;
                intersections[i].X = retVal[i].GetStart().X;
            }
        }

        return retVal;
    }
    /// <summary>
    /// Returns the first other edge with the same orientation, which for a rectangle is the
    /// opposite side; null for a null segment or no match.
    /// </summary>
    internal LineSegment FindParallelEdge(LineSegment segment)
    {
        if (segment == null)
            return null;

        LineSegment result = null;
        for (int i = 0; i < 4; i++)
        {
            if ((GetEdges()[i] != segment) && (GetEdges()[i].IsVertical() == segment.IsVertical()))
            {
                result = GetEdges()[i];
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Holds the edge starting at p, then the edge ending at p, passed to AddSegment as found even
    /// when null.
    /// </summary>
    internal SegmentList FindEdgesAt(PointF p)
    {
        SegmentList retVal = new SegmentList();
        LineSegment seg1, seg2;
        FindEdgesAt(p, out seg1, out seg2);

        retVal.AddSegment(seg1);
        retVal.AddSegment(seg2);

        return retVal;
    }
    /// <summary>
    /// Matches by exact float equality on the edge start for seg1 and the edge end for seg2; since
    /// the edges form a closed loop, a corner is the start of one edge and the end of the previous
    /// one. Example: for the top-left corner seg1 is the top edge and seg2 the left edge.
    /// </summary>
    internal void FindEdgesAt(PointF p, out LineSegment seg1, out LineSegment seg2)
    {
        seg1 = null;
        seg2 = null;

        for (int j = 0; j <= 1; j++){
            for (int i = 0; i < 4; i++){
                if (j == 0){
                    if ((GetEdges()[i].GetStart().Y == p.Y) && (GetEdges()[i].GetStart().X == p.X))
                    {
                        seg1 = GetEdges()[i];
                        break;
                    }
                       
                }
                else{
                    if ((GetEdges()[i].GetEnd().Y == p.Y) && (GetEdges()[i].GetEnd().X == p.X))
                    {
                        seg2 = GetEdges()[i];
                        break;
                    }
                }
            }               
        }
    }
    /// <summary>
    /// Same inclusive test as ContainsPoint, in static form for ClipAgainst.
    /// </summary>
    internal static bool IsPointInside(PointF p, Region2 box)
    {
        if (p.X >= box.GetBounds().Left && p.X <= box.GetBounds().Right && p.Y >= box.GetBounds().Top && p.Y <= box.GetBounds().Bottom)
            return true;

        return false;
    }
    /// <summary>
    /// Color.Empty unless the fill exists and is solid; a solid fill is read through the
    /// ContextBinding cast.
    /// </summary>
    internal static Color ReadColor(PathElement outline)
    {
        return outline.GetFill() == null || outline.GetFill().GetPaintType() != PaintType.Solid ?
            Color.Empty : ((ContextBinding)outline.GetFill()).GetSource().ToColor();
    }
    /// <summary>
    /// True only for a closed path with a solid fill, no stroke and one child that is a
    /// PathBuilder7 whose first item is a BitmapElement with four points; whether the sides are
    /// axis-aligned is left to ReadRectangle.
    /// </summary>
    internal static bool IsRectangleShape(PathElement outline)
    {
        if (outline.GetFill() != null && outline.GetFill().GetPaintType() == PaintType.Solid
            && outline.GetStroke() == null)
        {
            if (outline.IsClosed() && outline.GetChildCount() == 1 && outline[0] is PathBuilder7 && ((PathBuilder7)outline[0])[0] is BitmapElement)
            {
                return ((BitmapElement)((PathBuilder7)outline[0])[0]).GetPoints().Count == 4;
            }
        }
        return false;
    }
    /// <summary>
    /// Accepts the four points only when every side, including the closing one from the last point
    /// back to the first, changes exactly one of X or Y beyond 0.01, and consecutive sides change
    /// different axes. Example: (0,0),(10,0),(10,5),(0,5) alternates X,Y,X,Y and yields (0,0,10,5);
    /// a diagonal side or two X-only sides in a row yields RectangleF.Empty.
    /// </summary>
    internal static RectangleF ReadRectangle(PathElement outline)
    {
        RectangleF result = RectangleF.Empty;
        PathBuilder7 _outline = outline[0] as PathBuilder7;
        if (_outline != null)
        {
            BitmapElement p = _outline[0] as BitmapElement;
            if (p != null)
            {
                if (p.GetPoints().Count == 4) // Accept only rectangular contours
                {
                    bool contourFound = true;
                    bool firstTest = true;
                    bool firstWay=false, secondWay=false;

                    for (int i = 0; i < 4; i++)
                    {
                        int nextPointIndex = i == 3 ? 0 : i + 1;
                        // firstWay marks a change in X and secondWay a change in Y; the
                        // underscored copies keep the previous side's values for the alternation
                        // check, which the first side skips.
                        bool firstWay_=firstWay, secondWay_ = secondWay;
                        firstWay = !TextBlockGeometry.WithinTolerance(p.GetPoints()[i].X, p.GetPoints()[nextPointIndex].X, 0.01f);
                        secondWay = !TextBlockGeometry.WithinTolerance(p.GetPoints()[i].Y, p.GetPoints()[nextPointIndex].Y, 0.01f);
                        if (firstWay == secondWay ||                                  // if segment is incorrect
                            !firstTest && ((firstWay_ && firstWay) || (secondWay_ && secondWay)))
                        {
                            contourFound = false;
                            break;
                        }
                        else
                            firstTest = false;
                    }
                    if (contourFound)
                        result = BoundsOf(p.GetPoints());
                }
            }
        }
        return result;
    }
    /// <summary>
    /// No corner of big lies in small. When small lies within big an empty list is returned;
    /// otherwise the number of big's edges that small crosses chooses between small poking in
    /// through one side and small crossing big as a band.
    /// </summary>
    private static RegionList ClipWithoutCorners(Region2 small, Region2 big)
    {
        if (small.UnionEquals(big))
            return new RegionList(0);

        byte intersectionsCount = CollectIntersections(small, big, out SegmentList smallEdges, out SegmentList bigEdges, out PointF[] intersections);
        return ClipByIntersectionCount(intersectionsCount, big, smallEdges, bigEdges, intersections);
    }
    /// <summary>
    /// Counts big's edges crossed by small, not crossing points; each crossed big edge is added
    /// once, and each small edge it crosses is added with its crossing point, in big's edge order.
    /// The points array has room for four.
    /// </summary>
    private static byte CollectIntersections(Region2 small, Region2 big, out SegmentList smallEdges, out SegmentList bigEdges, out PointF[] intersections)
    {
        smallEdges = new SegmentList();
        bigEdges = new SegmentList();
        intersections = new PointF[4];
        int intersectionsCursor = 0;
        byte intersectiosCount = 0;
        for (int i = 0; i < big.GetEdges().Length; i++)
        {
            PointF[] ints;
            SegmentList smallBorders = small.ClipEdges(big.GetEdges()[i], out ints);
            if (smallBorders.GetCount() != 0)
            {
                bigEdges.AddSegment(big.GetEdges()[i]);
                intersectiosCount++;
                for (int j= 0; j < smallBorders.GetCount(); j++)
                {
                    smallEdges.AddSegment(smallBorders[j]);
                    intersections[intersectionsCursor++] = ints[j];
                }
            }
        }

        return intersectiosCount;
    }
    /// <summary>
    /// One crossed edge means small pokes in through one side, two means small passes right through
    /// big; any other count throws.
    /// </summary>
    private static RegionList ClipByIntersectionCount(byte intersectiosCount, Region2 big, SegmentList smallEdges, SegmentList bigEdges, PointF[] intersections)
    {
        switch (intersectiosCount)
        {
        case 1: return ClipOneSide(big, smallEdges, bigEdges, intersections);
        case 2: return ClipTwoSides(big, bigEdges, intersections);
        default:
            throw new System.InvalidOperationException("Not rectangular apperarance border is defined wrongly");
        }
    }
    /// <summary>
    /// Yields three pieces: one beside small at each end of the crossed side, and one from the
    /// opposite side up to the depth small reaches. Example (left-top-right-bottom): big
    /// (0,0,10,10), small (3,-2,6,4): crossings (6,0) and (3,0), inner corners (6,4) and (3,4),
    /// pieces (0,0,3,4), (6,0,10,4) and (0,4,10,10).
    /// </summary>
    private static RegionList ClipOneSide(Region2 big, SegmentList smallEdges, SegmentList bigEdges, PointF[] intersections)
    {
        if (smallEdges.GetCount() != 2 || bigEdges.GetCount() != 1)
            throw new ArgumentOutOfRangeException("Wrongly defined appearance border");

        RegionList retVal = new RegionList(3);
        PointF[] smallRectCorners = new PointF[2], intersections_ = new PointF[2];
        for (int i = 0; i < 2; i++)
        {
            // For each crossing small edge, keeps whichever endpoint lies inside big, that is
            // small's corner inside big; smallRectCorners receives the crossing points.
            intersections_[i] = big.ContainsPoint(smallEdges[i].GetStart()) ? smallEdges[i].GetStart() : smallEdges[i].GetEnd();
            smallRectCorners[i] = intersections[i];
        }
        for (int i = 0; i < 2; i++)
        {
            // From each end of the crossed side, the nearest crossing point and the inner corner
            // nearest to that crossing bound the side piece.
            PointF bigPoint = i==0 ? bigEdges[0].GetStart() : bigEdges[0].GetEnd();
            PointF opposite = FindNearest(bigPoint, smallRectCorners);
            PointF p = FindNearest(opposite, intersections_);
            Region2 rect = new Region2(BoundsOfPoints(bigPoint, opposite, p));
            rect.CopyStyleFrom(big);
            retVal.Add(rect);
        }

        // The opposite side is pulled to the inner corners' depth; both inner corners share that
        // coordinate, so index 0 serves.
        LineSegment wingSide = big.FindParallelEdge(bigEdges[0]);
        PointF lastPoint = wingSide.GetStart();
        if (wingSide.IsVertical())
            lastPoint.X = intersections_[0].X;
        else
            lastPoint.Y = intersections_[0].Y;

        Region2 rect2 = new Region2(BoundsOfPoints(wingSide.GetStart(), wingSide.GetEnd(), lastPoint));
        rect2.CopyStyleFrom(big);

        retVal.Add(rect2);

        return retVal;
    }
    /// <summary>
    /// Removes the two crossed sides and, for each remaining side, bounds its endpoints with the
    /// crossing point nearest each, giving one strip on either side of the band. Example: big
    /// (0,0,10,10), small (3,-2,6,12): crossings at x=3 and x=6 on top and bottom, strips
    /// (6,0,10,10) and (0,0,3,10).
    /// </summary>
    private static RegionList ClipTwoSides(Region2 big, SegmentList crossedEdges, PointF[] intersections)
    {
        // Fewer than two throws; any crossed edges beyond the first two are ignored.
        if (crossedEdges.GetCount() < 2) // allowd value = 2
            throw new System.ArgumentOutOfRangeException("App borders have not been founded");

        RegionList retVal = new RegionList();
        SegmentList geometry = big.GetEdgeList();
        geometry.RemoveSegment(crossedEdges[0]);
        geometry.RemoveSegment(crossedEdges[1]);

        for (int i = 0; i < 2; i++)
        {
            List<PointF> points = new List<PointF>(4);
            points.Add(geometry[i].GetStart());                     //start
            points.Add(FindNearest(geometry[i].GetStart(), intersections));//star to intersct
            points.Add(geometry[i].GetEnd());                     //end
            points.Add(FindNearest(geometry[i].GetEnd(), intersections));//end to instersct

            Region2 tbox = new Region2(BoundsOf(points)); 
            tbox.CopyStyleFrom(big);
            retVal.Add(tbox);
        }

        return retVal;
    }
    /// <summary>
    /// Returns the point at the smallest TextBlockGeometry.Distance from p1, keeping the earlier
    /// one on ties, or PointF.Empty for an empty array.
    /// </summary>
    private static PointF FindNearest(PointF p1, PointF[] intersections)
    {
        PointF p_;
        double sqrLength = double.PositiveInfinity;
        PointF p = PointF.Empty;
        foreach(PointF ip in intersections)
        {
            p_ = ip;
            double length = TextBlockGeometry.Distance(p1, p_);
            if (length < sqrLength)
            {
                p = p_;
                sqrLength = length;
            }
        }

        return p;
    }
    /// <summary>
    /// Tolerance used by Equals: sides within 0.01 count as equal.
    /// </summary>
    private static bool AreEqual(float d1, float d2)
    {
        return TextBlockGeometry.WithinTolerance(d1, d2, 0.01f);
    }
    /// <summary>
    /// Splits big into four quadrants meeting at p with SplitIntoPieces, then drops the
    /// highest-indexed quadrant that lies within small; zero-size quadrants are removed afterwards
    /// by RemoveEmpty in ClipAgainst.
    /// </summary>
    private static RegionList ClipOneCorner(Region2 small, Region2 big, PointF p)
    {
        RegionList retVal = SplitIntoPieces(big, p);
        for (int i = retVal.GetCount()-1; i >= 0; i--)
            if (retVal[i].UnionEquals(small))
            {
                retVal.RemoveAt(i);
                break;
            }
        return retVal;
    }
    /// <summary>
    /// For each covered corner, uses whichever of its two edges crosses small, trying the edge that
    /// starts there first, and collects that edge's far endpoint and first crossing; the four
    /// points bound the single remaining piece. Example: big (0,0,10,10), small (-2,-2,12,4): the
    /// left edge gives (0,10),(0,4), the right edge gives (10,10),(10,4), so the piece is
    /// (0,4,10,10).
    /// </summary>
    private static RegionList ClipTwoCorners(Region2 small, Region2 big, PointF p1, PointF p2)
    {
        List<PointF> points = new List<PointF>(4);
        for (int i = 0; i <= 1; i++)
        {
            PointF intPoint = (i == 0 ? p1: p2);
            big.FindEdgesAt(intPoint, out LineSegment seg1, out LineSegment seg2);
            SegmentList edges1 = small.ClipEdges(seg1, out PointF[] intersections1);
            if (edges1.GetCount() >= 1)
            {
                // Exact PointF equality picks the endpoint that is not the corner itself.
                points.Add(seg1.GetStart() == intPoint ? seg1.GetEnd() : seg1.GetStart());
                points.Add(intersections1[0]);
            }
            else if (edges1.GetCount() == 0)
            {
                SegmentList edges2 = small.ClipEdges(seg2, out PointF[] intersections2);
                if (edges2.GetCount() < 1)
                    throw new System.InvalidOperationException("Structure broken.");

                points.Add(seg2.GetStart() == intPoint ? seg2.GetEnd() : seg2.GetStart());
                points.Add(intersections2[0]);
            }
        }

        Region2 rect = new Region2(BoundsOf(points));
        rect.CopyStyleFrom(big);
        
        RegionList retVal = new RegionList();
        retVal.Add(rect);

        return retVal;
    }

    /// <summary>
    /// factor is the largest of the four side differences; under 3 counts as almost the same.
    /// </summary>
    private static bool IsAlmostSame(RectangleF rect1, RectangleF rect2, out double factor)
    {
        List<double> differences = new List<double>(4);
        differences.Add(Math.Abs(rect1.Left - rect2.Left));
        differences.Add(Math.Abs(rect1.Right - rect2.Right));
        differences.Add(Math.Abs(rect1.Top - rect2.Top));
        differences.Add(Math.Abs(rect1.Bottom - rect2.Bottom));

        factor = MathUtils.Max(differences);
        return factor < 3f;
    }
    /// <summary>
    /// Axis-aligned box of the points; fewer than three throws, and every caller in this class
    /// passes three or four.
    /// </summary>
    private static RectangleF BoundsOf(List<PointF> points)
    {
        if (points.Count < 3)
            throw new System.ArgumentOutOfRangeException("Inavlid point count");

        int i;
        float minX = float.PositiveInfinity;
        float maxX = float.NegativeInfinity;
        float minY = float.PositiveInfinity;
        float maxY = float.NegativeInfinity;

        for (i = 0; i < points.Count; i++)
        {
            if (points[i].X < minX)
                minX = points[i].X;
            if (points[i].X > maxX)
                maxX = points[i].X;

            if (points[i].Y < minY)
                minY = points[i].Y;
            if (points[i].Y > maxY)
                maxY = points[i].Y;
        }

        return RectangleF.FromLTRB(minX, minY, maxX, maxY);
    }
    internal RectangleF GetBounds() { return bounds; }
    internal Color GetFillColor() { return fillColor; }
    /// <summary>
    /// Setting a colour also raises its flag, even for Color.Empty.
    /// </summary>
    internal void SetFillColor(Color value) { fillColor = value; hasFill = true; }
    internal Color GetOutlineColor() { return outlineColor; }
    internal void SetOutlineColor(Color value) { outlineColor = value; hasOutline = true; }
    internal bool HasOutline() { return hasOutline; }
    internal bool HasFill() { return hasFill; }
    /// <summary>
    /// Always false here; overrides can return true to keep IsEmptyArea from treating a region as
    /// empty.
    /// </summary>
    internal virtual bool IsSpecial()
    {
        return false;
    }
    internal CompositeShape GetParent()
    {
        return parent;
    }
    internal void SetParent(CompositeShape value)
    {
        parent = value;
    }
    /// <summary>
    /// Order is top-left, top-right, bottom-right, bottom-left, clockwise with Y growing down;
    /// GetEdges and SplitIntoPieces depend on it.
    /// </summary>
    internal PointF[] GetCorners()
    {
        if (corners == null)
        {
            corners = new PointF[] {
                new PointF(GetBounds().Left, GetBounds().Top),
                new PointF(GetBounds().Right, GetBounds().Top),
                new PointF(GetBounds().Right, GetBounds().Bottom),
                new PointF(GetBounds().Left, GetBounds().Bottom)
            };
        }

        return corners;
    }
    /// <summary>
    /// A width or height of 3 or less counts as empty, the same threshold ClipAgainst uses for
    /// overlaps, unless IsSpecial says otherwise.
    /// </summary>
    internal bool IsEmptyArea()
    {
        if (IsSpecial())
            return false;
        else
            return (GetBounds().Width <= 3f || GetBounds().Height <= 3f);
    }

    /// <summary>
    /// Builds the centre line along the longer dimension, with tolerance equal to the shorter one,
    /// the fill colour as line colour and this marker's size. Example: bounds (0,0,100,4) give a
    /// line (0,2)-(100,2) with tolerance 4; a square takes the vertical branch.
    /// </summary>
    internal LineSegment CreateSplitEdge()
    {
        RectangleF bounds = GetBounds();

        var Top = bounds.Location;
        float factor;
        PointF end;
        LineSegment result;
        if (bounds.Width > bounds.Height)
        {
            factor = bounds.Height;
            Top.Y += factor / 2;
            end = new PointF(bounds.Right, Top.Y);
        }
        else
        {
            factor = bounds.Width;
            Top.X += factor / 2;
            end = new PointF(Top.X, bounds.Bottom);
        }

        result = new LineSegment(Top, end);
        result.SetLineColor(GetFillColor());
        result.SetSize(GetSize());

        result.SetTolerance(factor);

        return result;
    }

    internal float GetOutlineWidth()
    {
        return outlineWidth;
    }

    /// <summary>
    /// Edge i runs from corner i to corner i+1, the last wrapping back to corner 0, so edges come
    /// as top, right, bottom, left; FindEdgesAt and SplitIntoPieces rely on this order.
    /// </summary>
    internal LineSegment[] GetEdges()
    {
        if (edges == null)
        {
            int vertexCount = 4;
            edges = new LineSegment[vertexCount];
            for (int i = 0; i < vertexCount; i++)
            {
                int nextPointIndex = (i < vertexCount - 1) ? i + 1 : 0;
                edges[i] = new LineSegment(GetCorners()[i], GetCorners()[nextPointIndex]);
                edges[i].SetLineColor(GetOutlineColor());
                edges[i].SetTolerance(GetOutlineWidth());
                edges[i].SetSize(GetSize());
            }
        }

        return edges;
    }
}
