/*
 * Collects the path-construction operations of one path and answers geometric questions about them
 * for a PaintGroup context. AddOperation keeps the list and the closed flag in step: a rectangle
 * operator restarts the list, and a close-path operator re-runs the closed test. Bounds are
 * computed lazily in device space through the context host's matrix, then cached. The remaining
 * tests compare those bounds with a given box and cell height, and GetJoinedBox maps a merged box
 * back to user space.
 */
using System;
using System.Collections.Generic;
using DraneZo;

internal sealed class PathTracker
{
    private Boolean closed;

    private List<ColorTypes.Color2> operations;

    /// <summary>
    /// Stays null until GetBounds first runs ComputeBounds; later AddOperation or ReplaceOperation
    /// calls do not reset it.
    /// </summary>
    private Rectangle bounds;

    private PaintGroup context;

    internal PathTracker(PaintGroup context, ColorTypes.Color2 first)
    {
        this.context = context;
        this.operations = new List<ColorTypes.Color2>();
        // Routed through AddOperation so the first operation gets the same Re and ClosePath
        // handling as later ones.
        this.AddOperation(first);
    }

    internal void AddOperation(ColorTypes.Color2 operation)
    {
        if (operation.Operator is DraneZo.Operators.Re)
        {
            // A rectangle drops earlier operations so that it becomes element 0, which
            // ComputeBounds, CheckClosed and GetJoinedBox inspect.
            this.closed = true;
            if (this.operations.Count > 0)
            {
                this.operations.Clear();
            }
        }
        this.operations.Add(operation);
        if (operation.Operator is DraneZo.Operators.ClosePath)
        {
            this.closed = this.CheckClosed();
        }
    }

    internal void RefreshClosedState()
    {
        this.closed = this.CheckClosed();
    }

    internal List<ColorTypes.Color2> GetOperations()
    {
        return this.operations;
    }

    internal Rectangle GetBounds()
    {
        if (this.bounds == null)
        {
            this.ComputeBounds();
        }
        return this.bounds;
    }

    private void ComputeBounds()
    {
        Double x;
        Double y;
        if (this.operations.Count == 0)
        {
            this.bounds = Rectangle.Empty;
        }
        // Device-space bounds start at the MoveTo point as a zero-size rectangle and grow as each
        // later end point is joined.
        if (this.operations[0].Operator is DraneZo.Operators.MoveTo)
        {
            DraneZo.Operators.MoveTo moveTo = this.operations[0].Operator as DraneZo.Operators.MoveTo;
            this.context.GetHost().GetMatrix().TransformPoint(moveTo.X, moveTo.Y, out x, out y);
            this.bounds = new Rectangle(x, y, x, y, true);
            foreach (ColorTypes.Color2 item in this.operations)
            {
                // Operators are matched by name, then cast. For CurveTo1 and CurveTo2 only
                // Points[1] is joined, and for CurveTo only X3, Y3, so the other control points do
                // not widen the box.
                String name = item.Operator.GetName();
                if (name == StringDecoder2.GetString(1580665441))
                {
                    DraneZo.Operators.LineTo lineTo = item.Operator as DraneZo.Operators.LineTo;
                    this.context.GetHost().GetMatrix().TransformPoint(lineTo.X, lineTo.Y, out x, out y);
                    this.bounds = this.bounds.Join(new Rectangle(x, y, x, y, true));
                }
                else if (name == StringDecoder2.GetString(1580717684))
                {
                    DraneZo.Operators.CurveTo1 curveTo1 = item.Operator as DraneZo.Operators.CurveTo1;
                    this.context.GetHost().GetMatrix().TransformPoint(curveTo1.Points[1].X, curveTo1.Points[1].Y, out x, out y);
                    this.bounds = this.bounds.Join(new Rectangle(x, y, x, y, true));
                }
                else if (name == StringDecoder2.GetString(1580719866))
                {
                    DraneZo.Operators.CurveTo2 curveTo2 = item.Operator as DraneZo.Operators.CurveTo2;
                    this.context.GetHost().GetMatrix().TransformPoint(curveTo2.Points[1].X, curveTo2.Points[1].Y, out x, out y);
                    this.bounds = this.bounds.Join(new Rectangle(x, y, x, y, true));
                }
                else if (name == StringDecoder2.GetString(1580665465))
                {
                    DraneZo.Operators.CurveTo curveTo = item.Operator as DraneZo.Operators.CurveTo;
                    this.context.GetHost().GetMatrix().TransformPoint(curveTo.X3, curveTo.Y3, out x, out y);
                    this.bounds = this.bounds.Join(new Rectangle(x, y, x, y, true));
                }
            }
            // Stroke width widens only the vertical extent. A width of 2 under an identity matrix
            // gives y = 2, so LLY drops by 1 and URY rises by 1.
            if (this.context.GetHost().GetLineWidth() > 0.0001)
            {
                this.context.GetHost().GetMatrix().TransformVector(0.0, this.context.GetHost().GetLineWidth(), out x, out y);
                this.bounds.LLY -= Math.Abs(y) / 2.0;
                this.bounds.URY += Math.Abs(y) / 2.0;
            }
        }
        else if (this.operations[0].Operator is DraneZo.Operators.Re)
        {
            // Both opposite corners go through the matrix; e.g. re 10 20 30 40 under identity
            // gives 10, 20 to 40, 60.
            DraneZo.Operators.Re re = this.operations[0].Operator as DraneZo.Operators.Re;
            this.context.GetHost().GetMatrix().TransformPoint(re.X, re.Y, out x, out y);
            Point lowerLeft = new Point(x, y);
            this.context.GetHost().GetMatrix().TransformPoint(re.X + re.Width, re.Y + re.Height, out x, out y);
            Point upperRight = new Point(x, y);
            this.bounds = new Rectangle(lowerLeft.X, lowerLeft.Y, upperRight.X, upperRight.Y, true);
        }
        else
        {
            this.bounds = Rectangle.Empty;
        }
    }

    internal PaintGroup GetContext()
    {
        return this.context;
    }

    internal void SetContext(PaintGroup context)
    {
        this.context = context;
    }

    internal Boolean IsClosed()
    {
        return this.closed;
    }

    internal List<ColorTypes.Color2> GetAllOperations()
    {
        // Returns a new list; the context's own operations are appended only when the context
        // holds exactly one segment.
        List<ColorTypes.Color2> result = new List<ColorTypes.Color2>();
        result.AddRange(this.operations);
        if (this.GetContext().GetSegments().Count == 1)
        {
            result.AddRange(this.GetContext().GetOperations());
        }
        return result;
    }

    private Boolean CheckClosed()
    {
        // Rule order matters: a lone Re is closed, an odd count must end in ClosePath, four or
        // five operations are decided by IsRectangle alone, and otherwise MoveTo followed by
        // LineTo counts as closed. E.g. m l l l h goes to IsRectangle, m l l is false, and m l is
        // true.
        if (this.operations.Count == 1 && this.operations[0].Operator is DraneZo.Operators.Re)
        {
            return true;
        }
        if (this.operations.Count % 2 == 1)
        {
            if (!(this.operations[this.operations.Count - 1].Operator is DraneZo.Operators.ClosePath))
            {
                return false;
            }
        }
        if (this.operations.Count == 4 || this.operations.Count == 5)
        {
            return this.IsRectangle(0);
        }
        if (this.operations.Count >= 2)
        {
            if (this.operations[0].Operator is DraneZo.Operators.MoveTo && this.operations[1].Operator is DraneZo.Operators.LineTo)
            {
                return true;
            }
        }
        return false;
    }

    private Boolean IsRectangle(Int32 start)
    {
        // Uses untransformed operands and reads elements start to start + 3; a trailing ClosePath
        // is not examined.
        Point[] points = new Point[4];
        if (!(this.operations[start].Operator is DraneZo.Operators.MoveTo))
        {
            return false;
        }
        DraneZo.Operators.MoveTo moveTo = this.operations[start].Operator as DraneZo.Operators.MoveTo;
        points[0] = new Point(moveTo.X, moveTo.Y);
        Int32 i;
        for (i = 1; i <= 3; i++)
        {
            if (!(this.operations[start + i].Operator is DraneZo.Operators.LineTo))
            {
                return false;
            }
            DraneZo.Operators.LineTo lineTo = this.operations[start + i].Operator as DraneZo.Operators.LineTo;
            points[i] = new Point(lineTo.X, lineTo.Y);
        }
        // First shape, where the closing edge is vertical: e.g. 0,0 then 10,0 then 10,5 then 0,5.
        // The last check rejects a zero-height outline.
        if (PdfUtility.AreEqualWithinTolerance(points[0].X, points[3].X, 0.0001))
        {
            if (PdfUtility.AreEqualWithinTolerance(points[1].X, points[2].X, 0.0001))
            {
                if (PdfUtility.AreEqualWithinTolerance(points[0].Y, points[1].Y, 0.0001))
                {
                    if (PdfUtility.AreEqualWithinTolerance(points[2].Y, points[3].Y, 0.0001))
                    {
                        if (!PdfUtility.AreEqualWithinTolerance(points[0].Y, points[3].Y, 0.0001))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        else
        {
            // Second shape, used whenever the first and last X differ, where the closing edge is
            // horizontal: e.g. 0,0 then 0,5 then 10,5 then 10,0.
            if (PdfUtility.AreEqualWithinTolerance(points[0].Y, points[3].Y, 0.0001))
            {
                if (PdfUtility.AreEqualWithinTolerance(points[1].Y, points[2].Y, 0.0001))
                {
                    if (PdfUtility.AreEqualWithinTolerance(points[0].X, points[1].X, 0.0001))
                    {
                        if (PdfUtility.AreEqualWithinTolerance(points[2].X, points[3].X, 0.0001))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    internal Double[] GetJoinedBox(Rectangle box)
    {
        // Only a filled path whose non-empty box comes from a leading Re can be merged; every
        // other case returns null.
        if (this.GetContext().GetPaintFlags() != PaintGroup.PaintFlags.Fill)
        {
            return null;
        }
        if (this.GetBounds().IsEmpty)
        {
            return null;
        }
        if (this.operations[0].Operator is DraneZo.Operators.MoveTo)
        {
            return null;
        }
        if (this.operations[0].Operator is DraneZo.Operators.Re)
        {
            DraneZo.Operators.Re re = this.operations[0].Operator as DraneZo.Operators.Re;
            Double x;
            Double y;
            this.context.GetHost().GetMatrix().TransformPoint(re.X, re.Y, out x, out y);
            Point lowerLeft = new Point(x, y);
            this.context.GetHost().GetMatrix().TransformPoint(re.X + re.Width, re.Y + re.Height, out x, out y);
            Point upperRight = new Point(x, y);
            Rectangle own = new Rectangle(lowerLeft.X, lowerLeft.Y, upperRight.X, upperRight.Y, true);
            // When Overlaps reports true at tolerance 0.0, nothing is merged.
            if (own.Overlaps(box, 0.0))
            {
                return null;
            }
            Rectangle joined = own.Join(box);
            // The union is mapped back through the inverse matrix and returned as x, y, width,
            // height. E.g. under identity, own 0,0 to 10,5 and box 12,0 to 20,5 give 0, 0, 20, 5.
            this.context.GetHost().GetMatrix().InverseTransformPoint(joined.LLX, joined.LLY, out x, out y);
            lowerLeft = new Point(x, y);
            this.context.GetHost().GetMatrix().InverseTransformPoint(joined.URX, joined.URY, out x, out y);
            Double width = x - lowerLeft.X;
            Double height = y - lowerLeft.Y;
            return new Double[]{lowerLeft.X, lowerLeft.Y, width, height};
        }
        return null;
    }

    internal void ReplaceOperation(ColorTypes.Color2 operation)
    {
        // Only a path that starts with Re has its first operation swapped; otherwise the call has
        // no effect.
        if (this.operations[0].Operator is DraneZo.Operators.Re)
        {
            this.operations[0] = operation;
        }
    }

    internal Boolean OverlapsHorizontally(Rectangle box, Double cellHeight)
    {
        // The intersection must cover at least half the narrower width and 70% of the smaller of
        // cellHeight and the path height. E.g. widths 10 and 6 need an overlap of 3, and heights
        // 12 and 4 need 2.8.
        if (!box.IsIntersect(this.GetBounds()))
        {
            return false;
        }
        Rectangle intersection = box.Intersect(this.GetBounds());
        Double minWidth = Math.Min(box.Width, this.GetBounds().Width);
        if (intersection.Width < minWidth / 2.0)
        {
            return false;
        }
        Double minHeight = Math.Min(cellHeight, this.GetBounds().Height);
        if (intersection.Height < minHeight * 0.7)
        {
            return false;
        }
        return true;
    }

    internal Boolean IsVerticallyCentered(Rectangle box, Double cellHeight)
    {
        // Accepts only thin shapes: height above 0.0001 and at most a fifth of cellHeight, with
        // the midpoint from box.LLY to box.LLY plus a third of cellHeight. E.g. cellHeight 12
        // allows a height up to 2.4 and a midpoint up to LLY + 4.
        if (this.GetBounds().Height < 0.0001 || this.GetBounds().Height > cellHeight * 0.2)
        {
            return false;
        }
        Double middle = (this.GetBounds().LLY + this.GetBounds().URY) / 2.0;
        if (middle < box.LLY || middle > box.LLY + cellHeight / 3.0)
        {
            return false;
        }
        return true;
    }

    internal Boolean MatchesCellHeight(Rectangle box)
    {
        // Needs a height above 0.0001 and at most half the box height, a width of at least 80% of
        // the box width, and a midpoint in the middle third. E.g. a box at LLY 100 with height 12
        // needs a midpoint from 104 to 108.
        if (this.GetBounds().Height < 0.0001 || this.GetBounds().Height > box.Height * 0.5)
        {
            return false;
        }
        if (this.GetBounds().Width < box.Width * 0.8)
        {
            return false;
        }
        Double middle = this.GetBounds().LLY + this.GetBounds().Height / 2.0;
        Double lower = box.LLY + box.Height / 3.0;
        Double upper = box.LLY + box.Height * 2.0 / 3.0;
        if (middle < lower || middle > upper)
        {
            return false;
        }
        return true;
    }

    internal Boolean IsZeroLineWidth()
    {
        // True only when the host reports an explicit width equal to 0; an absent width gives
        // false.
        Double? width = this.context.GetHost().GetExplicitLineWidth();
        if (width.HasValue)
        {
            width = this.context.GetHost().GetExplicitLineWidth();
            return width == 0.0;
        }
        return false;
    }
}
