/// <summary>
/// Models an axis-aligned rectangle with optional fill and stroke colors, and draws itself onto a
/// Graphics surface. A box can be built from a four-point closed path, a raw rectangle, a page size
/// or another box. Corners and edges are computed lazily from the fixed bounds, cached, and feed
/// the geometry routines. Intersect is the central algorithm: it counts how many corners of one box
/// fall inside another, picks a splitting routine from that count, and returns styled pieces cut
/// from the second box, with zero-area pieces dropped. Other helpers compare boxes within about
/// 0.01, derive a bordered copy of the enclosing group, and build a dividing segment whose width
/// covers the box.
/// </summary>
internal class QuadShape2 : DrawableElement2
{
    /// <summary>
    /// Lazily built by Edges() from Corners() and reused afterwards, so stroke color, width or
    /// layer changed after the first call are not reflected in these segments.
    /// </summary>
    private LineSegment6[] edges;

    /// <summary>
    /// Lazily filled by Corners() in top-left, top-right, bottom-right, bottom-left order; the
    /// cache stays valid because bounds is readonly.
    /// </summary>
    private System.Drawing.PointF[] corners;

    /// <summary>
    /// Enclosing group; TryCloneSimilar compares against its bounds and colors, and the copy
    /// constructor carries it over.
    /// </summary>
    private ShapeGroup5 group;

    private readonly System.Drawing.RectangleF bounds;

    private bool hasStroke;

    private bool hasFill;

    /// <summary>
    /// Stays 0 except on the copy TryCloneSimilar returns, the only place in this class that
    /// assigns it.
    /// </summary>
    private float strokeWidth;

    /// <summary>
    /// Color.Empty stands for no color; the GraphicsPath2 constructor relies on that to decide
    /// hasFill.
    /// </summary>
    private System.Drawing.Color strokeColor = System.Drawing.Color.Empty;

    private System.Drawing.Color fillColor = System.Drawing.Color.Empty;

    internal QuadShape2(GraphicsPath2 statement)
    {
        bounds = ReadBounds(statement);
        fillColor = ReadFillColor(statement);
        if (fillColor != System.Drawing.Color.Empty)
        {
            hasFill = true;
        }
    }

    internal QuadShape2(System.Drawing.RectangleF boundaries)
    {
        bounds = boundaries;
    }

    internal QuadShape2(SizedItem page)
    {
        bounds = new System.Drawing.RectangleF(0f, 0f, page.GetWidth(), page.GetHeight());
        hasFill = true;
        fillColor = System.Drawing.Color.White;
    }

    internal QuadShape2(QuadShape2 box)
    {
        CopyStyleFrom(box);
        bounds = box.bounds;
        group = box.GetGroup();
    }

    public override void Draw(System.Drawing.Graphics graphics, System.Drawing.PointF offset)
    {
        // Subtracting offset makes it the surface origin in box coordinates; e.g. bounds at
        // (50,40) with offset (10,10) draw at (40,30). Fill is painted before the stroke so the
        // border lands on top of it.
        System.Drawing.RectangleF rectangleF = Bounds();
        rectangleF.X -= offset.X;
        rectangleF.Y -= offset.Y;
        if (HasFill())
        {
            System.Drawing.SolidBrush solidBrush = new System.Drawing.SolidBrush(FillColor());
            try
            {
                graphics.FillRectangle(solidBrush, rectangleF);
            }
            finally
            {
                ((System.IDisposable)solidBrush)?.Dispose();
            }
        }
        if (HasStroke())
        {
            System.Drawing.Pen pen = new System.Drawing.Pen(StrokeColor(), StrokeWidth());
            try
            {
                GeometryUtils.DrawBox(graphics, pen, rectangleF);
            }
            finally
            {
                ((System.IDisposable)pen)?.Dispose();
            }
        }
    }

    internal void CopyStyleFrom(QuadShape2 box)
    {
        fillColor = box.FillColor();
        hasFill = box.HasFill();
        strokeColor = box.StrokeColor();
        hasStroke = box.HasStroke();
    }

    public override bool Equals(object obj)
    {
        // Equal when each side differs by at most about 0.01 and both colors match per
        // GeometryUtils.SameColor; group, stroke width and the flags are not compared. Any
        // argument that is not a QuadShape2, including null, gives false.
        bool result = false;
        QuadShape2 other = obj as QuadShape2;
        if (other != null)
        {
            result = NearlySame(Bounds().Left, other.Bounds().Left)
                && NearlySame(Bounds().Right, other.Bounds().Right)
                && NearlySame(Bounds().Top, other.Bounds().Top)
                && NearlySame(Bounds().Bottom, other.Bounds().Bottom)
                && GeometryUtils.SameColor(StrokeColor(), other.StrokeColor())
                && GeometryUtils.SameColor(FillColor(), other.FillColor());
        }
        return result;
    }

    public static bool operator ==(QuadShape2 leftSide, QuadShape2 rightSide)
    {
        // The object casts force reference comparison and avoid recursing into this operator; two
        // nulls are equal, a null and a box are not.
        if ((object)leftSide == null)
        {
            return (object)rightSide == null;
        }
        return leftSide.Equals(rightSide);
    }

    public static bool operator !=(QuadShape2 leftSide, QuadShape2 rightSide)
    {
        return !(leftSide == rightSide);
    }

    internal bool TryCloneSimilar(out QuadShape2 facingItem)
    {
        bool result = false;
        facingItem = null;
        if (GetGroup() != null)
        {
            if (IsAligned(Bounds(), GetGroup().Bounds(), out var distance))
            {
                facingItem = new QuadShape2(GetGroup());
                facingItem.strokeWidth = (float)distance;
                facingItem.SetStrokeColor(GetGroup().FillColor());
                facingItem.SetFillColor(FillColor());
                result = true;
            }
        }
        return result;
    }

    internal bool UnionMatches(QuadShape2 box)
    {
        System.Drawing.RectangleF union = System.Drawing.RectangleF.Union(Bounds(), box.Bounds());
        return union == box.Bounds();
    }

    internal bool ContainsPoint(System.Drawing.PointF p)
    {
        System.Drawing.RectangleF rectangleF = Bounds();
        return p.X >= rectangleF.Left && p.X <= rectangleF.Right && p.Y >= rectangleF.Top && p.Y <= rectangleF.Bottom;
    }

    internal SegmentChain ToEdgeList()
    {
        SegmentChain result = new SegmentChain();
        for (int i = 0; i < Edges().Length; i++)
        {
            result.Add(Edges()[i]);
        }
        return result;
    }

    internal static ItemCollection12 Intersect(QuadShape2 mainBox, QuadShape2 subBox)
    {
        System.Drawing.RectangleF r = System.Drawing.RectangleF.Intersect(mainBox.Bounds(), subBox.Bounds());
        ItemCollection12 result = null;
        if (r.Width > 3f && r.Height > 3f)
        {
            result = new ItemCollection12();
            System.Collections.Generic.List<System.Drawing.PointF> list = new System.Collections.Generic.List<System.Drawing.PointF>(4);
            System.Drawing.PointF[] array = subBox.Corners();
            // Corners lying on mainBox's border count as inside because ContainsPointIn is
            // inclusive.
            for (int i = 0; i < 4; i++)
            {
                if (ContainsPointIn(array[i], mainBox))
                {
                    list.Add(array[i]);
                }
            }
            // 0 corners means the boxes cross or one encloses the other; 1 means a single corner
            // pokes in, handled by quadrant splitting; 2 means a whole side pokes in, cut along
            // mainBox's edge when the first inside corner sits on it and otherwise handled by
            // SplitByTwoCorners. Three inside corners cannot arise for two axis-aligned rectangles
            // and raise an exception.
            switch (list.Count)
            {
                case 4:
                    break;
                case 0:
                    result = SplitByCrossing(mainBox, subBox);
                    break;
                case 1:
                    result = SplitAroundCorner(mainBox, subBox, list[0]);
                    break;
                case 2:
                    result = (mainBox.HasEdgeAt(list[0]) ? CutAlongEdge(mainBox, subBox, list[0], list[1]) : SplitByTwoCorners(mainBox, subBox, list[0], list[1]));
                    break;
                case 3:
                    throw new System.ArgumentOutOfRangeException(StringDecoder2.DecodeString(1580691297));
                default:
                    throw new System.ArgumentOutOfRangeException(StringDecoder2.DecodeString(1580691246));
            }
        }
        // Runs after every case, a null result included, to drop zero-width or zero-height pieces
        // such as quadrants made when the split point lies on subBox's border.
        RemoveEmpty(result);
        return result;
    }

    private static void RemoveEmpty(ItemCollection12 recoBoxes)
    {
        if (recoBoxes == null)
        {
            return;
        }
        // Walks backwards so that removing an item does not shift indices still to be visited.
        for (int num = recoBoxes.GetCount() - 1; num >= 0; num--)
        {
            if (!(recoBoxes[num].Bounds().Width == 0f))
            {
                if (!(recoBoxes[num].Bounds().Height == 0f))
                {
                    continue;
                }
            }
            recoBoxes.RemoveItemAt(num);
        }
    }

    private static ItemCollection12 CutAlongEdge(QuadShape2 mainBox, QuadShape2 subBox, System.Drawing.PointF p1, System.Drawing.PointF p2)
    {
        SegmentChain chain = subBox.ToEdgeList();
        chain.RemoveRange(subBox.EdgesAt(p1));
        chain.RemoveRange(subBox.EdgesAt(p2));
        if (chain.SegmentCount() != 1)
        {
            throw new System.InvalidOperationException(StringDecoder2.DecodeString(1580670703));
        }
        System.Drawing.PointF[] array = new System.Drawing.PointF[4];
        int num = 0;
        // Collects the endpoints of mainBox's two edges perpendicular to the remaining side, which
        // fills the four slots exactly.
        for (int i = 0; i < mainBox.Edges().Length; i++)
        {
            if (chain[0].IsHorizontalSegment() == mainBox.Edges()[i].IsHorizontalSegment())
            {
                continue;
            }
            array[num++] = mainBox.Edges()[i].GetStart();
            array[num++] = mainBox.Edges()[i].GetEnd();
        }
        // The piece spans the remaining side and reaches to the mainBox endpoint nearest that
        // side's start, giving the strip of subBox beyond mainBox's edge.
        System.Drawing.RectangleF boundaries = BoundsOf(chain[0].GetEnd(), chain[0].GetStart(), NearestCorner(chain[0].GetStart(), array));
        QuadShape2 box = new QuadShape2(boundaries);
        box.CopyStyleFrom(subBox);
        ItemCollection12 result = new ItemCollection12(1);
        result.AddItem(box);
        return result;
    }

    internal bool HasEdgeAt(System.Drawing.PointF p)
    {
        bool result = false;
        for (int i = 0; i < 4; i++)
        {
            if (Edges()[i].IsNearPoint(p))
            {
                result = true;
                break;
            }
        }
        return result;
    }

    internal static System.Drawing.RectangleF BoundsOf(System.Drawing.PointF p1, System.Drawing.PointF p2, System.Drawing.PointF p3)
    {
        System.Collections.Generic.List<System.Drawing.PointF> list = new System.Collections.Generic.List<System.Drawing.PointF>(3);
        list.Add(p1);
        list.Add(p2);
        list.Add(p3);
        return BoundsOfPoints(list);
    }

    internal static ItemCollection12 SplitIntoQuads(QuadShape2 refBox, System.Drawing.PointF horBorderDist)
    {
        ItemCollection12 result = new ItemCollection12(4);
        LineSegment6[] array = refBox.Edges();
        float[] array2 = new float[12];
        int num = 0;
        for (int i = 0; i < 4; i++)
        {
            if (array[i].IsHorizontalSegment())
            {
                array2[num++] = array[i].GetLeftEnd().Y;
                array2[num++] = horBorderDist.X;
                array2[num++] = array[i].GetRightEnd().Y;
            }
            else
            {
                array2[num++] = array[i].GetTopEnd().X;
                array2[num++] = horBorderDist.Y;
                array2[num++] = array[i].GetBottomEnd().X;
            }
        }
        // Quadrants come out top-left, top-right, bottom-right, bottom-left; e.g. box
        // (0,0)-(10,10) split at (4,6) yields left-top-right-bottom values (0,0,4,6), (4,0,10,6),
        // (4,6,10,10) and (0,6,4,10).
        result.AddItem(new QuadShape2(System.Drawing.RectangleF.FromLTRB(array2[11], array2[0], array2[1], array2[10])));
        result.AddItem(new QuadShape2(System.Drawing.RectangleF.FromLTRB(array2[1], array2[2], array2[3], array2[4])));
        result.AddItem(new QuadShape2(System.Drawing.RectangleF.FromLTRB(array2[7], array2[4], array2[5], array2[6])));
        result.AddItem(new QuadShape2(System.Drawing.RectangleF.FromLTRB(array2[9], array2[10], array2[7], array2[8])));
        for (int j = 0; j < result.GetCount(); j++)
        {
            result[j].CopyStyleFrom(refBox);
        }
        return result;
    }

    internal SegmentChain CutByEdge(LineSegment6 ip, out System.Drawing.PointF[] corners)
    {
        SegmentChain chain = new SegmentChain();
        for (int i = 0; i < 4; i++)
        {
            if (Edges()[i].Intersects(ip))
            {
                chain.Add(Edges()[i]);
            }
        }
        corners = ((chain.SegmentCount() <= 0) ? null : new System.Drawing.PointF[chain.SegmentCount()]);
        for (int j = 0; j < chain.SegmentCount(); j++)
        {
            if (ip.IsVerticalSegment())
            {
                corners[j].X = ip.GetStart().X;
                corners[j].Y = chain[j].GetStart().Y;
            }
            else
            {
                corners[j].Y = ip.GetStart().Y;
                corners[j].X = chain[j].GetStart().X;
            }
        }
        return chain;
    }

    internal LineSegment6 FindParallelEdge(LineSegment6 side)
    {
        if (side == null)
        {
            return null;
        }
        LineSegment6 result = null;
        for (int i = 0; i < 4; i++)
        {
            if (!(Edges()[i] == side) && Edges()[i].IsVerticalSegment() == side.IsVerticalSegment())
            {
                result = Edges()[i];
                break;
            }
        }
        return result;
    }

    internal SegmentChain EdgesAt(System.Drawing.PointF p)
    {
        SegmentChain chain = new SegmentChain();
        EdgesAt(p, out var beginIp, out var endIp);
        chain.Add(beginIp);
        chain.Add(endIp);
        return chain;
    }

    internal void EdgesAt(System.Drawing.PointF p, out LineSegment6 beginIp, out LineSegment6 endIp)
    {
        beginIp = null;
        endIp = null;
        for (int i = 0; i <= 1; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                if (i == 0)
                {
                    if (Edges()[j].GetStart().Y != p.Y)
                    {
                        continue;
                    }
                    if (Edges()[j].GetStart().X != p.X)
                    {
                        continue;
                    }
                    beginIp = Edges()[j];
                    break;
                }
                if (Edges()[j].GetEnd().Y == p.Y && Edges()[j].GetEnd().X == p.X)
                {
                    endIp = Edges()[j];
                    break;
                }
            }
        }
    }

    internal static bool ContainsPointIn(System.Drawing.PointF p, QuadShape2 box)
    {
        System.Drawing.RectangleF rectangleF = box.Bounds();
        return p.X >= rectangleF.Left && p.X <= rectangleF.Right && p.Y >= rectangleF.Top && p.Y <= rectangleF.Bottom;
    }

    internal static System.Drawing.Color ReadFillColor(GraphicsPath2 statement)
    {
        if ((int)statement.GetStrokePaint().GetSource() != 0)
        {
            return System.Drawing.Color.Empty;
        }
        return ((SolidFillBrush)(object)statement.GetStrokePaint()).GetSource3().ggdj();
    }

    internal static bool IsQuadrilateral(GraphicsPath2 statement)
    {
        if (statement.GetStrokePaint() == null)
        {
            return false;
        }
        if ((int)statement.GetStrokePaint().GetSource() != 0)
        {
            return false;
        }
        if (statement.__n667b7d698a93aeaba841b06a() != null)
        {
            return false;
        }
        if (statement.IsClosed() && statement.GetChildCount() == 1 && (object)statement[0] is ClosedPath && (object)((ClosedPath)(object)statement[0])[0] is PointPath)
        {
            return ((PointPath)(object)((ClosedPath)(object)statement[0])[0]).GetPoints().Count == 4;
        }
        return false;
    }

    internal static System.Drawing.RectangleF ReadBounds(GraphicsPath2 statement)
    {
        System.Drawing.RectangleF empty = System.Drawing.RectangleF.Empty;
        PointPath path = (object)((object)statement[0] as ClosedPath)[0] as PointPath;
        if (path == null || path.GetPoints().Count != 4)
        {
            return empty;
        }
        bool isRectangle = true;
        bool isFirst = true;
        bool changesX = false;
        bool changesY = false;
        // Each step to the next point, wrapping from the fourth back to the first, must move along
        // exactly one axis by more than about 0.01, and consecutive steps must switch axis.
        // Example: (0,0), (10,0), (10,5), (0,5) moves X, Y, X, Y and gives bounds 0,0,10,5; a
        // diamond moves on both axes at every step and is rejected.
        for (int i = 0; i < 4; i++)
        {
            int next = ((i != 3) ? (i + 1) : 0);
            bool previousChangesX = changesX;
            bool previousChangesY = changesY;
            changesX = !LayoutMath.WithinTolerance(path.GetPoints()[i].X, path.GetPoints()[next].X, 0.009999999776482582);
            changesY = !LayoutMath.WithinTolerance(path.GetPoints()[i].Y, path.GetPoints()[next].Y, 0.009999999776482582);
            if (changesX == changesY || (!isFirst && ((previousChangesX & changesX) || (previousChangesY & changesY))))
            {
                isRectangle = false;
                break;
            }
            isFirst = false;
        }
        if (isRectangle)
        {
            empty = BoundsOfPoints(path.GetPoints());
        }
        return empty;
    }

    private static ItemCollection12 SplitByCrossing(QuadShape2 mainBox, QuadShape2 subBox)
    {
        if (mainBox.UnionMatches(subBox))
        {
            return new ItemCollection12(0);
        }
        byte count = CollectCrossings(mainBox, subBox, out var ips, out var sides, out var corners);
        return SplitByCrossings(count, subBox, ips, sides, corners);
    }

    private static byte CollectCrossings(QuadShape2 mainBox, QuadShape2 subBox, out SegmentChain ips, out SegmentChain sides, out System.Drawing.PointF[] corners)
    {
        ips = new SegmentChain();
        sides = new SegmentChain();
        corners = new System.Drawing.PointF[4];
        int num = 0;
        byte result = 0;
        for (int i = 0; i < subBox.Edges().Length; i++)
        {
            SegmentChain chain = mainBox.CutByEdge(subBox.Edges()[i], out var corners2);
            if (chain.SegmentCount() == 0)
            {
                continue;
            }
            sides.Add(subBox.Edges()[i]);
            result = (byte)(result + 1);
            for (int j = 0; j < chain.SegmentCount(); j++)
            {
                ips.Add(chain[j]);
                corners[num] = corners2[j];
                num++;
            }
        }
        return result;
    }

    private static ItemCollection12 SplitByCrossings(byte borderEliminated, QuadShape2 refBox, SegmentChain ips, SegmentChain sides, System.Drawing.PointF[] corners)
    {
        ItemCollection12 result;
        switch (borderEliminated)
        {
            case 1:
                result = SplitAcrossOneSide(refBox, ips, sides, corners);
                break;
            case 2:
                result = SplitAcrossTwoSides(refBox, sides, corners);
                break;
            default:
                throw new System.InvalidOperationException(StringDecoder2.DecodeString(1580669208));
        }
        return result;
    }

    private static ItemCollection12 SplitAcrossOneSide(QuadShape2 refBox, SegmentChain ips, SegmentChain sides, System.Drawing.PointF[] corners)
    {
        if (ips.SegmentCount() != 2 || sides.SegmentCount() != 1)
        {
            throw new System.ArgumentOutOfRangeException(StringDecoder2.DecodeString(1580670703));
        }
        ItemCollection12 result = new ItemCollection12(3);
        System.Drawing.PointF[] array3 = new System.Drawing.PointF[2];
        System.Drawing.PointF[] array4 = new System.Drawing.PointF[2];
        for (int i = 0; i < 2; i++)
        {
            // Keeps the end of each entering edge that lies inside refBox, which is the tip of the
            // intrusion.
            array4[i] = (refBox.ContainsPoint(ips[i].GetStart()) ? ips[i].GetStart() : ips[i].GetEnd());
            array3[i] = corners[i];
        }
        for (int j = 0; j < 2; j++)
        {
            System.Drawing.PointF set = ((j != 0) ? sides[0].GetEnd() : sides[0].GetStart());
            System.Drawing.PointF pointF = NearestCorner(set, array3);
            System.Drawing.PointF pointF2 = NearestCorner(pointF, array4);
            System.Drawing.RectangleF boundaries = BoundsOf(set, pointF, pointF2);
            QuadShape2 box = new QuadShape2(boundaries);
            box.CopyStyleFrom(refBox);
            result.AddItem(box);
        }
        LineSegment6 ip = refBox.FindParallelEdge(sides[0]);
        System.Drawing.PointF set2 = ip.GetStart();
        if (ip.IsVerticalSegment())
        {
            set2.X = array4[0].X;
        }
        else
        {
            set2.Y = array4[0].Y;
        }
        System.Drawing.RectangleF boundaries2 = BoundsOf(ip.GetStart(), ip.GetEnd(), set2);
        QuadShape2 box2 = new QuadShape2(boundaries2);
        box2.CopyStyleFrom(refBox);
        result.AddItem(box2);
        return result;
    }

    private static ItemCollection12 SplitAcrossTwoSides(QuadShape2 refBox, SegmentChain sides, System.Drawing.PointF[] corners)
    {
        if (sides.SegmentCount() < 2)
        {
            throw new System.ArgumentOutOfRangeException(StringDecoder2.DecodeString(1580670703));
        }
        ItemCollection12 result = new ItemCollection12();
        SegmentChain chain = refBox.ToEdgeList();
        chain.Remove(sides[0]);
        chain.Remove(sides[1]);
        for (int i = 0; i < 2; i++)
        {
            System.Collections.Generic.List<System.Drawing.PointF> list = new System.Collections.Generic.List<System.Drawing.PointF>(4);
            list.Add(chain[i].GetStart());
            list.Add(NearestCorner(chain[i].GetStart(), corners));
            list.Add(chain[i].GetEnd());
            list.Add(NearestCorner(chain[i].GetEnd(), corners));
            QuadShape2 box = new QuadShape2(BoundsOfPoints(list));
            box.CopyStyleFrom(refBox);
            result.AddItem(box);
        }
        return result;
    }

    private static System.Drawing.PointF NearestCorner(System.Drawing.PointF p1, System.Drawing.PointF[] corners)
    {
        System.Drawing.PointF empty = System.Drawing.PointF.Empty;
        double num = double.PositiveInfinity;
        foreach (System.Drawing.PointF p2 in corners)
        {
            double num2 = LayoutMath.Distance(p1, p2);
            if (num2 < num)
            {
                empty = p2;
                num = num2;
            }
        }
        return empty;
    }

    private static bool NearlySame(float valueA, float valueB)
    {
        return LayoutMath.WithinTolerance(valueA, valueB, 0.009999999776482582);
    }

    private static ItemCollection12 SplitAroundCorner(QuadShape2 mainBox, QuadShape2 subBox, System.Drawing.PointF p)
    {
        ItemCollection12 result = SplitIntoQuads(subBox, p);
        for (int num = result.GetCount() - 1; num >= 0; num--)
        {
            if (result[num].UnionMatches(mainBox))
            {
                result.RemoveItemAt(num);
                break;
            }
        }
        return result;
    }

    private static ItemCollection12 SplitByTwoCorners(QuadShape2 mainBox, QuadShape2 subBox, System.Drawing.PointF p1, System.Drawing.PointF p2)
    {
        System.Collections.Generic.List<System.Drawing.PointF> list = new System.Collections.Generic.List<System.Drawing.PointF>(4);
        for (int i = 0; i <= 1; i++)
        {
            System.Drawing.PointF ip = ((i != 0) ? p2 : p1);
            subBox.EdgesAt(ip, out var beginIp, out var endIp);
            SegmentChain chain = mainBox.CutByEdge(beginIp, out var corners);
            if (chain.SegmentCount() >= 1)
            {
                list.Add((beginIp.GetStart() == ip) ? beginIp.GetEnd() : beginIp.GetStart());
                list.Add(corners[0]);
                continue;
            }
            if (chain.SegmentCount() != 0)
            {
                continue;
            }
            chain = mainBox.CutByEdge(endIp, out corners);
            if (chain.SegmentCount() < 1)
            {
                throw new System.InvalidOperationException(StringDecoder2.DecodeString(1580670703));
            }
            list.Add((endIp.GetStart() == ip) ? endIp.GetEnd() : endIp.GetStart());
            list.Add(corners[0]);
        }
        QuadShape2 box = new QuadShape2(BoundsOfPoints(list));
        box.CopyStyleFrom(subBox);
        ItemCollection12 result = new ItemCollection12();
        result.AddItem(box);
        return result;
    }

    private static bool IsAligned(System.Drawing.RectangleF boundaries, System.Drawing.RectangleF boundaries2, out double distance)
    {
        System.Collections.Generic.List<double> list = new System.Collections.Generic.List<double>(4);
        list.Add(System.Math.Abs(boundaries.Left - boundaries2.Left));
        list.Add(System.Math.Abs(boundaries.Right - boundaries2.Right));
        list.Add(System.Math.Abs(boundaries.Top - boundaries2.Top));
        list.Add(System.Math.Abs(boundaries.Bottom - boundaries2.Bottom));
        distance = Statistics.Mean(list);
        return distance < 3.0;
    }

    private static System.Drawing.RectangleF BoundsOfPoints(System.Collections.Generic.List<System.Drawing.PointF> corners)
    {
        if (corners.Count < 3)
        {
            throw new System.ArgumentOutOfRangeException(StringDecoder2.DecodeString(1580691413));
        }
        float num = float.PositiveInfinity;
        float num2 = float.NegativeInfinity;
        float num3 = float.PositiveInfinity;
        float num4 = float.NegativeInfinity;
        for (int i = 0; i < corners.Count; i++)
        {
            System.Drawing.PointF pointF = corners[i];
            if (pointF.X < num)
            {
                num = pointF.X;
            }
            if (pointF.X > num2)
            {
                num2 = pointF.X;
            }
            if (pointF.Y < num3)
            {
                num3 = pointF.Y;
            }
            if (pointF.Y > num4)
            {
                num4 = pointF.Y;
            }
        }
        return System.Drawing.RectangleF.FromLTRB(num, num3, num2, num4);
    }

    internal System.Drawing.RectangleF Bounds()
    {
        return bounds;
    }

    internal System.Drawing.Color FillColor()
    {
        return fillColor;
    }

    internal void SetFillColor(System.Drawing.Color newBackgroundColor)
    {
        fillColor = newBackgroundColor;
        hasFill = true;
    }

    internal System.Drawing.Color StrokeColor()
    {
        return strokeColor;
    }

    internal void SetStrokeColor(System.Drawing.Color newBorderColor)
    {
        strokeColor = newBorderColor;
        hasStroke = true;
    }

    internal bool HasStroke()
    {
        return hasStroke;
    }

    internal bool HasFill()
    {
        return hasFill;
    }

    internal virtual bool IsComposite()
    {
        return false;
    }

    internal ShapeGroup5 GetGroup()
    {
        return group;
    }

    internal void SetGroup(ShapeGroup5 value)
    {
        group = value;
    }

    internal System.Drawing.PointF[] Corners()
    {
        if (corners == null)
        {
            corners = new System.Drawing.PointF[4];
            corners[0].X = Bounds().Left;
            corners[0].Y = Bounds().Top;
            corners[1].X = Bounds().Right;
            corners[1].Y = Bounds().Top;
            corners[2].X = Bounds().Right;
            corners[2].Y = Bounds().Bottom;
            corners[3].X = Bounds().Left;
            corners[3].Y = Bounds().Bottom;
        }
        return corners;
    }

    internal bool IsDegenerate()
    {
        if (!IsComposite())
        {
            if (!(Bounds().Width <= 3f))
            {
                return Bounds().Height <= 3f;
            }
            return true;
        }
        return false;
    }

    internal LineSegment6 CreateDividingEdge()
    {
        System.Drawing.RectangleF rectangleF = Bounds();
        System.Drawing.PointF location = rectangleF.Location;
        rectangleF = Bounds();
        float width = rectangleF.Width;
        rectangleF = Bounds();
        float num;
        System.Drawing.PointF pointB;
        if (width > rectangleF.Height)
        {
            rectangleF = Bounds();
            num = rectangleF.Height;
            location.Y += num / 2f;
            rectangleF = Bounds();
            pointB = new System.Drawing.PointF(rectangleF.Right, location.Y);
        }
        else
        {
            rectangleF = Bounds();
            num = rectangleF.Width;
            location.X += num / 2f;
            float x = location.X;
            rectangleF = Bounds();
            pointB = new System.Drawing.PointF(x, rectangleF.Bottom);
        }
        LineSegment6 ip = new LineSegment6(location, pointB);
        ip.SetColor(FillColor());
        ip.SetLayer(GetLayer());
        ip.SetWidth(num);
        return ip;
    }

    internal float StrokeWidth()
    {
        return strokeWidth;
    }

    internal LineSegment6[] Edges()
    {
        if (edges == null)
        {
            int num = 4;
            edges = new LineSegment6[num];
            for (int i = 0; i < num; i++)
            {
                int num2 = ((i < num - 1) ? (i + 1) : 0);
                edges[i] = new LineSegment6(Corners()[i], Corners()[num2]);
                edges[i].SetColor(StrokeColor());
                edges[i].SetWidth(StrokeWidth());
                edges[i].SetLayer(GetLayer());
            }
        }
        return edges;
    }
}
