/*
 * Works out which worksheet cells a drawing shape covers. It starts from the shape's anchor and
 * widens the range so that rotation, line width, callout pointers, connector curves and threaded
 * comment text fit inside it. The constructor reads the anchor, may recompute the end cell, and
 * builds the CellArea once. Later calls to the offset, tilt and width setters or to Resize do not
 * rebuild that area. Widening works by turning a pixel extent into a column and row index in
 * ExtendAreaByOffset and then stretching the area with IncludeCell.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;

namespace Aspose.Cells;

internal sealed class ShapeAnchorInfo : IResizable
{
    /// <summary>
    /// These are filled only by the constructor, and only for shapes outside a group. Grouped
    /// shapes keep zeros here and keep a default cell area.
    /// </summary>
    private int startRow;
    private int startColumn;
    private double offsetX;
    private double offsetY;
    private double tilt;
    private double widthPoints;
    private int endRow;
    private double endRowOffset;
    private CellArea cellArea;
    private int endColumn;
    private double endColumnOffset;
    private Shape shape;
    private int shapeIndex;

    /// <summary>
    /// Created only for group shapes, and null for every other drawing type.
    /// </summary>
    internal ArrayList childAnchors;
    internal bool isProcessed;
    /// <summary>
    /// -1 means Resize has not been called.
    /// </summary>
    internal int resizeWidth = -1;
    internal int resizeHeight = -1;
    /// <summary>
    /// Calls cejl() on the shape before reading anything else. ceiv() gives ten values in this
    /// order: 0 is start column, 1 is offsetY, 2 is start row, 3 is offsetX, 4 and 5 are end column
    /// and its offset, 6 and 7 are end row and its offset, 8 is tilt and 9 is width. The stored
    /// width is that width plus 0.5.
    /// </summary>
    internal ShapeAnchorInfo(Shape sourceShape, int index, double[] scale)
    {
        shape = sourceShape;
        shapeIndex = index;
        sourceShape.cejl();
        if (shape.MsoDrawingType == MsoDrawingType.Group)
        {
            childAnchors = new ArrayList();
        }

        if (!shape.IsInGroup)
        {
            double[] i = sourceShape.ceiv();
            startRow = (int)i[2];
            startColumn = (int)i[0];
            offsetX = i[3];
            offsetY = i[1];
            endRow = (int)i[6];
            endRowOffset = i[7];
            endColumn = (int)i[4];
            endColumnOffset = i[5];
            tilt = i[8];
            widthPoints = i[9] + 0.5;
            ApplyScale(scale);
        }
    }
    /// <summary>
    /// The end cell is recomputed only when ceiu() equals one string-table value. In that case the
    /// ceio(true) and ceio(false) sizes are divided by c[0] and c[1], and RowColumnOffsets combines
    /// them with values from cejb().rul() to give the new end column and end row with their
    /// offsets. BuildCellArea runs afterwards in every case, so the area uses the final end cell.
    /// </summary>
    private void ApplyScale(double[] c)
    {
        if (shape.ceiu() != null && shape.ceiu() == StringTable.xjd(-301098859))
        {
            double[] e;
            double g = (double)shape.ceio(true) / c[0];
            double i = (double)shape.ceio(false) / c[1];
            int o = shape.cejb().rul().bcuk();
            double v = shape.cejb().rul().bcum();
            int x = shape.cejb().rul().bcun();
            double y = shape.cejb().rul().bcup();
            e = RowColumnOffsets.ShiftRowsInShapeDouble(shape, x, y, g);
            endColumn = (int)e[0];
            endColumnOffset = e[1];
            e = RowColumnOffsets.ShiftRowsInShape(shape, o, v, i);
            endRow = (int)e[0];
            endRowOffset = e[1];
        }

        BuildCellArea();
    }
    internal int GetShapeIndex()
    {
        return shapeIndex;
    }
    public double GetOffsetX()
    {
        return offsetX;
    }
    public void SetOffsetX(double c)
    {
        offsetX = c;
    }
    public double GetOffsetY()
    {
        return offsetY;
    }
    public void SetOffsetY(double c)
    {
        offsetY = c;
    }
    public int GetStartRow()
    {
        return startRow;
    }
    public int GetEndRow()
    {
        return endRow;
    }
    public double GetEndRowOffset()
    {
        return endRowOffset;
    }
    public int GetStartColumn()
    {
        return startColumn;
    }
    public int GetEndColumn()
    {
        return endColumn;
    }
    public double GetEndColumnOffset()
    {
        return endColumnOffset;
    }
    public double GetTilt()
    {
        return tilt;
    }
    public void SetTilt(double c)
    {
        tilt = c;
    }
    public double GetWidthPoints()
    {
        return widthPoints;
    }
    public void SetWidthPoints(double c)
    {
        widthPoints = c;
    }
    /// <summary>
    /// Converts points to pixels at the current DPI and rounds half up. For example, 1.5 points at
    /// 96 DPI gives 2.0 + 0.5, which truncates to 2, and 0.75 points gives 1.0 + 0.5, which
    /// truncates to 1.
    /// </summary>
    public int GetWidthPixels()
    {
        return (int)((double)(widthPoints * UnitConverter3.GetDpi()) / 72d + 0.5);
    }
    /// <summary>
    /// Text boxes and labels share one kind string. A rectangle gets that same string only when
    /// cein() is true, and every other type gets an empty string.
    /// </summary>
    internal string GetControlKind()
    {
        switch (shape.MsoDrawingType)
        {
            case MsoDrawingType.CheckBox:
                return StringTable.xjd(-301379287);
            case MsoDrawingType.RadioButton:
                return StringTable.xjd(-301379216);
            case MsoDrawingType.TextBox:
            case MsoDrawingType.Label:
                return StringTable.xjd(-301272455);
            case MsoDrawingType.Rectangle:
                if (!shape.cein())
                {
                    return string.Empty;
                }

                return StringTable.xjd(-301272455);
            default:
                return string.Empty;
        }
    }
    /// <summary>
    /// c joins the worksheet index and the shape index with a separator. Check boxes, rectangles,
    /// text boxes and labels put a type-specific prefix in front of c. Radio buttons use only the
    /// worksheet index, so every radio button on a sheet gets the same id.
    /// </summary>
    internal string BuildControlId()
    {
        string c = NumberFormatter.aped(shape.Worksheet.Index) + StringTable.xjd(-301353922) + NumberFormatter.aped(shapeIndex);
        switch (shape.MsoDrawingType)
        {
            case MsoDrawingType.CheckBox:
                return StringTable.xjd(-301267772) + c;
            case MsoDrawingType.RadioButton:
                return StringTable.xjd(-301173221) + NumberFormatter.aped(shape.Worksheet.Index);
            case MsoDrawingType.Rectangle:
            case MsoDrawingType.TextBox:
            case MsoDrawingType.Label:
                return StringTable.xjd(-301173239) + c;
            default:
                return string.Empty;
        }
    }
    /// <summary>
    /// Returns null for types without text, whereas GetOptionText returns an empty string. Each
    /// cast relies on MsoDrawingType matching the shape's class.
    /// </summary>
    internal string GetShapeText()
    {
        switch (shape.MsoDrawingType)
        {
            case MsoDrawingType.TextBox:
                return ((TextBox)shape).Text;
            case MsoDrawingType.Rectangle:
                return ((RectangleShape)shape).TextBody.Text;
            case MsoDrawingType.Label:
                return ((Label)shape).Text;
            case MsoDrawingType.CheckBox:
                return ((CheckBox)shape).Text;
            default:
                return null;
        }
    }
    internal string GetOptionText()
    {
        switch (shape.MsoDrawingType)
        {
            case MsoDrawingType.CheckBox:
                return ((CheckBox)shape).Text;
            case MsoDrawingType.RadioButton:
                return ((RadioButton)shape).Text;
            default:
                return string.Empty;
        }
    }
    internal MsoDrawingType GetDrawingType()
    {
        return shape.MsoDrawingType;
    }
    internal Shape GetShape()
    {
        return shape;
    }
    internal CellArea GetCellArea()
    {
        return cellArea;
    }
    /// <summary>
    /// Resets the area to the anchor's start and end cells, then widens it. A comment shape always
    /// includes its comment's own cell. If the comment is threaded and PrintComments is
    /// PrintWithThreadedComments, its text is measured in a box 267 wide with unbounded height, and
    /// the area grows by that width and the measured height. Other comment shapes are not widened
    /// further, and every non-comment shape goes through ExtendAreaForAutoShape.
    /// </summary>
    private void BuildCellArea()
    {
        cellArea = default(CellArea);
        cellArea.StartColumn = GetStartColumn();
        cellArea.EndColumn = GetEndColumn();
        cellArea.StartRow = GetStartRow();
        cellArea.EndRow = GetEndRow();
        if (GetShape() is CommentShape)
        {
            CommentShape c = (CommentShape)GetShape();
            IncludeCell(c.Comment.Column, c.Comment.Row);
            if (c != null && c.Comment.IsThreadedComment && c.Worksheet.cjaf().PrintComments == PrintCommentsType.PrintWithThreadedComments)
            {
                RectangleF e = new RectangleF(0f, 0f, 267f, float.MaxValue);
                SizeF g = ArcMath.apfe((RenderContext)null, c, e, true);
                ExtendAreaByOffset(e.Width, g.Height);
                return;
            }
        }
        else
        {
            ExtendAreaForAutoShape();
        }
    }
    /// <summary>
    /// The two sources use different scales, which is why callers divide by 100000 after cisy() and
    /// by 21600 otherwise. With cisy(), each guide whose lowercased name starts with a fixed prefix
    /// loses its first four characters and is trimmed, then parsed if DoubleFormatter.stu accepts
    /// it. Values outside the int range are divided by 20000 until they fit, so 3e10 becomes 1.5e6.
    /// Otherwise the values are the options from id 327 upward. A missing geometry gives an empty
    /// list.
    /// </summary>
    private ArrayList GetAdjustValues()
    {
        ArrayList arrayList = new ArrayList();
        if (GetShape().ceja().cjet().cisy())
        {
            Geometry o = shape.ceke();
            ShapeGuideCollection v = null;
            if (o != null)
            {
                v = o.cdre();
            }

            if (o != null && v != null)
            {
                foreach (ShapeGuide item in v)
                {
                    string text = item.cdic().ToLower();
                    if (text.StartsWith(StringTable.xjd(-301377566)))
                    {
                        string text2 = text.Substring(4).Trim();
                        if (DoubleFormatter.stu(text2))
                        {
                            double num = double.Parse(text2);
                            while (num > 2147483647.0 || num < -2147483647.0)
                            {
                                num /= 20000.0;
                            }

                            arrayList.Add((int)num);
                        }
                    }
                }
            }
        }
        else
        {
            ShapeOptions options = GetShape().cekg();
            for (int i = 0; i < options.CountOptions(); i++)
            {
                arrayList.Add(options.GetOption((ChartLabelStyle)(327 + i)));
            }
        }

        return arrayList;
    }
    /// <summary>
    /// num and num2 hold how far the drawing reaches right and down from the shape's X and Y. They
    /// stay 0 unless the drawing goes past the plain box, and unlisted shape types add nothing.
    /// </summary>
    private void ExtendAreaForAutoShape()
    {
        float num = 0f;
        float num2 = 0f;
        switch (GetShape().AutoShapeType)
        {
            case AutoShapeType.Rectangle:
                {
                    float num13 = (float)GetShape().RotationAngle;
                    if (GetShape().ceiq())
                    {
                        num13 -= 90f;
                    }

                    RectangleF rect = new RectangleF(GetShape().X, GetShape().Y, GetShape().Width, GetShape().Height);
                    RectangleF rectangleF9 = BrushFactory2.RotateRectangleAround(rect, num13);
                    // The line weight is converted from points to pixels, and half of it is added
                    // on every side, because a stroke straddles the outline.
                    float num14 = (float)((double)GetShape().Line.Weight * UnitConverter3.GetDpi() / 72.0);
                    rectangleF9.Inflate(num14 / 2f, num14 / 2f);
                    // Only overflow to the right or bottom counts, and it is measured from the
                    // unrotated left or top edge. For example, X 100 and Width 50 with a rotated
                    // right edge at 160 give num 60.
                    if (rect.Right < rectangleF9.Right)
                    {
                        num = rectangleF9.Right - rect.X;
                    }

                    if (rect.Bottom < rectangleF9.Bottom)
                    {
                        num2 = rectangleF9.Bottom - rect.Y;
                    }

                    ExtendAreaByOffset(num, num2);
                    break;
                }
            case AutoShapeType.CurvedConnector:
                {
                    Shape shape = GetShape();
                    RectangleF rectangleF = new RectangleF(shape.X, shape.Y, shape.Width, shape.Height);
                    RectangleF rectangleF2 = rectangleF;
                    if (shape.ceiq())
                    {
                        rectangleF2 = BrushFactory2.RotateRectangleAround(rectangleF, -90f);
                    }

                    ArrayList arrayList = GetAdjustValues();
                    if (arrayList.Count > 0)
                    {
                        GraphicsPath graphicsPath = new GraphicsPath();
                        graphicsPath.StartFigure();
                        // Two Bezier curves run from the top-left to the bottom-right of the box
                        // and cross its vertical middle at adj[0]/100000 of the width. For
                        // example, width 200 at X 0 with adj 50000 puts that point at 100.
                        if (shape.ceja().cjet().cisy() || shape.ceij())
                        {
                            float num3 = rectangleF2.Height / 2f + rectangleF2.Y;
                            float x = rectangleF2.X;
                            float y = rectangleF2.Y;
                            float right = rectangleF2.Width + rectangleF2.X;
                            float bottom = rectangleF2.Height + rectangleF2.Y;
                            float num4 = rectangleF2.Width * Convert.ToSingle(arrayList[0]) / 100000f + rectangleF2.X;
                            float j = (x + num4) / 2f;
                            float num5 = (right + num4) / 2f;
                            float y2 = (rectangleF2.Height * 3f) / 4f + rectangleF2.Y;
                            float y3 = rectangleF2.Height / 4f + rectangleF2.Y;
                            graphicsPath.AddBezier(x, y, j, y, num4, y3, num4, num3);
                            graphicsPath.AddBezier(num4, num3, num4, y2, num5, bottom, right, bottom);
                        }

                        float num9 = rectangleF2.X + rectangleF2.Width / 2f;
                        float num10 = rectangleF2.Y + rectangleF2.Height / 2f;
                        // Mirrors the path about the centre for each flip, then rotates it about
                        // the centre. The angle is negated when exactly one axis is flipped,
                        // because a single mirror reverses the turning direction.
                        Matrix matrix2 = new Matrix((!shape.IsFlippedHorizontally) ? 1 : (-1), 0f, 0f, (!shape.IsFlippedVertically) ? 1 : (-1), shape.IsFlippedHorizontally ? (num9 * 2f) : 0f, shape.IsFlippedVertically ? (num10 * 2f) : 0f);
                        matrix2.RotateAt((shape.IsFlippedHorizontally ^ shape.IsFlippedVertically) ? (0f - (float)shape.RotationAngle) : ((float)shape.RotationAngle), new PointF(num9, num10));
                        graphicsPath.Transform(matrix2);
                        RectangleF rectangleF7 = graphicsPath.GetBounds();
                        if (rectangleF.Right < rectangleF7.Right)
                        {
                            num = rectangleF7.Right - rectangleF.X;
                        }

                        if (rectangleF.Bottom < rectangleF7.Bottom)
                        {
                            num2 = rectangleF7.Bottom - rectangleF.Y;
                        }

                        ExtendAreaByOffset(num, num2);
                    }

                    break;
                }
            case AutoShapeType.RectangularCallout:
            case AutoShapeType.RoundedRectangularCallout:
            case AutoShapeType.OvalCallout:
                {
                    ArrayList arrayList3 = GetAdjustValues();
                    // With cisy(), values are in 100000ths of the size and measured from the
                    // centre: height 100 with adj 62000 gives 50 + 62 = 112. Otherwise they are in
                    // 21600ths and measured from the top-left. With fewer than two values, fixed
                    // fractions are used instead.
                    if (GetShape().ceja().cjet().cisy())
                    {
                        if (arrayList3.Count >= 2)
                        {
                            num2 = GetShape().Height / 2 + (float)GetShape().Height * (Convert.ToSingle(arrayList3[1]) / 100000f);
                            num = GetShape().Width / 2 + (float)GetShape().Width * (Convert.ToSingle(arrayList3[0]) / 100000f);
                        }
                        else
                        {
                            num2 = GetShape().Height / 2 + (float)GetShape().Height * 0.619570f;
                            num = GetShape().Width / 2 + (float)GetShape().Width * -0.204730f;
                        }
                    }
                    else if (arrayList3.Count >= 2)
                    {
                        num2 = (float)GetShape().Height * (Convert.ToSingle(arrayList3[1]) / 21600f);
                        num = (float)GetShape().Width * (Convert.ToSingle(arrayList3[0]) / 21600f);
                    }
                    else
                    {
                        num2 = (float)GetShape().Height * 1.20560181f;
                        num = (float)GetShape().Width * 0.0514351833f;
                    }

                    ExtendAreaByOffset(num, num2);
                    break;
                }
            case AutoShapeType.LineCalloutNoBorder2:
            case AutoShapeType.LineCalloutWithBorder2:
                {
                    // num6 and num8 are the vertical positions of the two callout points, and num7
                    // and num9 the horizontal ones. cisy() values arrive in y, x, y, x order and
                    // the others in x, y, x, y order. Fewer than four values fall back to fixed
                    // fractions.
                    float num6 = 0f;
                    float num7 = 0f;
                    float num8 = 0f;
                    float num9 = 0f;
                    ArrayList arrayList2 = GetAdjustValues();
                    if (GetShape().ceja().cjet().cisy())
                    {
                        if (arrayList2.Count >= 4)
                        {
                            num6 = Convert.ToSingle(arrayList2[0]) / 100000f * (float)GetShape().Height;
                            num7 = Convert.ToSingle(arrayList2[1]) / 100000f * (float)GetShape().Width;
                            num8 = Convert.ToSingle(arrayList2[2]) / 100000f * (float)GetShape().Height;
                            num9 = Convert.ToSingle(arrayList2[3]) / 100000f * (float)GetShape().Width;
                        }
                        else
                        {
                            num6 = 0.1875f * (float)GetShape().Height;
                            num7 = -0.08333f * (float)GetShape().Width;
                            num8 = 1.125f * (float)GetShape().Height;
                            num9 = -0.38333f * (float)GetShape().Width;
                        }
                    }
                    else if (arrayList2.Count >= 4)
                    {
                        num7 = Convert.ToSingle(arrayList2[0]) / 21600f * (float)GetShape().Width;
                        num6 = Convert.ToSingle(arrayList2[1]) / 21600f * (float)GetShape().Height;
                        num9 = Convert.ToSingle(arrayList2[2]) / 21600f * (float)GetShape().Width;
                        num8 = Convert.ToSingle(arrayList2[3]) / 21600f * (float)GetShape().Height;
                    }
                    else
                    {
                        num7 = (float)GetShape().Width * -0.083333336f;
                        num6 = (float)GetShape().Height * 1.125f;
                        num9 = (float)GetShape().Width * -0.083333336f;
                        num8 = (float)GetShape().Height * 0.1875f;
                    }

                    // Both the smallest and the largest corner are passed on, so points left of or
                    // above the shape also widen the area. A flip first mirrors them within the
                    // width or height.
                    float num15 = Math.Min(num7, num9);
                    float num16 = Math.Min(num6, num8);
                    float num17 = Math.Max(num7, num9);
                    float num18 = Math.Max(num6, num8);
                    if (GetShape().IsFlippedHorizontally)
                    {
                        num15 = (float)GetShape().Width - num15;
                        num17 = (float)GetShape().Width - num17;
                    }

                    if (GetShape().IsFlippedVertically)
                    {
                        num16 = (float)GetShape().Height - num16;
                        num18 = (float)GetShape().Height - num18;
                    }

                    ExtendAreaByOffset(num15, num16);
                    ExtendAreaByOffset(num17, num18);
                    break;
                }
        }
    }
    /// <summary>
    /// For positive c, the walk starts with the start column's pixel width minus Left and adds the
    /// widths of the following columns until the sum reaches c. It stops once the index passes
    /// 16383. For example, with width 64, Left 10 and c 100, 54 is below 100, and adding the next
    /// column's 64 gives 118, so the result is start + 1. For negative c it steps left from -Left
    /// and clamps at 0, and zero keeps the start column.
    /// </summary>
    private void ExtendAreaByOffset(float c, float e)
    {
        int num = cellArea.StartColumn;
        Cells cells = GetShape().Worksheet.Cells;
        if (c > 0f)
        {
            int num2 = cells.GetColumnWidthPixel(num) - GetShape().Left;
            while ((float)num2 < c)
            {
                num++;
                if (num > 16383)
                {
                    break;
                }

                num2 += cells.GetColumnWidthPixel(num);
            }
        }
        else if (c < 0f)
        {
            int num3 = -GetShape().Left;
            while ((float)num3 > c)
            {
                num--;
                if (num < 0)
                {
                    num = 0;
                    break;
                }

                num3 -= cells.GetColumnWidthPixel(num);
            }
        }

        // Rows follow the same walk using row heights, with a limit of 1048575 going down and a
        // clamp at 0 going up.
        int num4 = cellArea.StartRow;
        if (e > 0f)
        {
            int num5 = cells.GetRowHeightPixel(num4) - GetShape().Top;
            while ((float)num5 < e)
            {
                num4++;
                if (num4 > 1048575)
                {
                    break;
                }

                num5 += cells.GetRowHeightPixel(num4);
            }
        }
        else if (e < 0f)
        {
            int num6 = -GetShape().Top;
            while ((float)num6 > e)
            {
                num4--;
                if (num4 < 0 || num4 > 1048575)
                {
                    num4 = Math.Max(num4, 0);
                    break;
                }

                num6 -= cells.GetRowHeightPixel(num4);
            }
        }

        IncludeCell(num, num4);
    }
    /// <summary>
    /// Moves at most one edge per axis. A value before the area moves the start, one after it moves
    /// the end, and one inside changes nothing.
    /// </summary>
    private void IncludeCell(int c, int e)
    {
        if (c < cellArea.StartColumn)
        {
            cellArea.StartColumn = c;
        }
        else if (c > cellArea.EndColumn)
        {
            cellArea.EndColumn = c;
        }

        if (e < cellArea.StartRow)
        {
            cellArea.StartRow = e;
        }
        else if (e > cellArea.EndRow)
        {
            cellArea.EndRow = e;
        }
    }
    /// <summary>
    /// Only stores the size. The anchor and cell area are not recomputed.
    /// </summary>
    public void Resize(int c, int e)
    {
        resizeWidth = c;
        resizeHeight = e;
    }
}
