/*
 * Wraps a drawing shape for rendering, caching its anchor cells, offsets and size, and the
 * rectangle of cells it covers (BoundArea). The constructor reads the display anchor only for
 * shapes outside a group, then builds the bound area from the anchor cells. Comments widen that
 * area to take in the commented cell and, for printed threaded comments, their measured text.
 * Callouts, rotated rectangles and curved connectors widen it to where their drawing reaches past
 * the anchor. Widening turns a pixel extent into a column and row by walking column widths and row
 * heights from the area's start cell. Form-field properties derive a field type, name and value
 * from the shape's drawing type.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.MsoDrawing;
using Aspose.Cells.Rendering;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.PdfFD;

internal class ShapeInfo : IShapeWidthHeightUpdater
{
    private int topRow;

    private int leftColumn;

    private double top;

    private double left;

    private double width;

    private double height;

    private int bottomRow;

    private double bottomRowOff;

    private CellArea m_BoundArea;

    private int rightColumn;

    private double rightColumnOff;

    private Aspose.Cells.Drawing.Shape shape;

    /// <summary>
    /// Position passed in by the creator; it becomes part of form-field names.
    /// </summary>
    private int index;
    
    internal bool Rendered = false;

    /// <summary>
    /// Picture size stays -1 until SetPicWidthHeight is called.
    /// </summary>
    internal int picWidth = -1;

    internal int picHeight = -1;

    /// <summary>
    /// Created only for group shapes; it stays null for every other shape.
    /// </summary>
    internal ArrayList GroupItems;

    internal int Index => index;

    public double Top
    {
        get
        {
            return top;
        }
        set
        {
            top = value;
        }
    }

    public double Left
    {
        get
        {
            return left;
        }
        set
        {
            left = value;
        }
    }

    public int TopRow => topRow;

    public int BottomRow => bottomRow;

    public double BottomRowOff => bottomRowOff;

    public int LeftColumn => leftColumn;

    public int RightColumn => rightColumn;

    public double RightColumnOff => rightColumnOff;

    public double Width
    {
        get
        {
            return width;
        }
        set
        {
            width = value;
        }
    }

    public double Height
    {
        get
        {
            return height;
        }
        set
        {
            height = value;
        }
    }

    /// <summary>
    /// Treats height as points and converts it to pixels at UnitHelper.DPI with rounding; for
    /// example, 72pt at 96 DPI gives 96.
    /// </summary>
    public int HeightPx => (int)(height * UnitHelper.DPI / 72.0 + 0.5);

    internal string FormFieldType
    {
        get
        {
            switch (shape.MsoDrawingType)
            {
                case MsoDrawingType.CheckBox:
                    return "CheckBox";
                case MsoDrawingType.RadioButton:
                    return "RadioButton";
                case MsoDrawingType.TextBox:
                case MsoDrawingType.Label:
                    {
                        return "Text";
                    }
                // A rectangle counts as a text field only when it has a text box; unsupported
                // types give an empty string.
                case MsoDrawingType.Rectangle:
                    if (shape.HasTextBox)
                    {
                        return "Text";
                    }
                    return "";
                default:
                    return "";
            }
        }
    }

    internal string FormFieldName
    {
        get
        {
            // Suffix made from the worksheet index and the shape index; for example, sheet 0,
            // shape 3 gives "checkBox_0_3".
            string text = PalFormatter.IntToStr(shape.Worksheet.Index) + "_" + PalFormatter.IntToStr(index);
            switch (shape.MsoDrawingType)
            {
                case MsoDrawingType.CheckBox:
                    return "checkBox_" + text;
                case MsoDrawingType.RadioButton:
                    // Every radio button on a worksheet gets the same name, built from the sheet
                    // index only and with no underscore.
                    return "radioButton" + PalFormatter.IntToStr(shape.Worksheet.Index);
                case MsoDrawingType.Rectangle:
                case MsoDrawingType.TextBox:
                case MsoDrawingType.Label:
                    return "text_" + text;
                default:
                    return "";
            }
        }
    }

    /// <summary>
    /// Returns null for unsupported types, including radio buttons, whereas Text and the other
    /// properties return an empty string.
    /// </summary>
    internal string FieldValue
    {
        get
        {
            switch (shape.MsoDrawingType)
            {
                case MsoDrawingType.TextBox:
                    {
                        string text2 = ((TextBox)shape).Text;
                        return text2;
                    }
                case MsoDrawingType.Rectangle:
                    {
                        FontSettingCollection textBody = ((RectangleShape)shape).TextBody;
                        return textBody.Text;
                    }
                case MsoDrawingType.Label:
                    return ((Label)shape).Text;
                case MsoDrawingType.CheckBox:
                    return ((CheckBox)shape).Text;
                default:
                    return null;
            }
        }
    }

    internal string Text
    {
        get
        {
            return shape.MsoDrawingType switch
            {
                MsoDrawingType.CheckBox => ((CheckBox)shape).Text, 
                MsoDrawingType.RadioButton => ((RadioButton)shape).Text, 
                _ => "", 
            };
        }
    }

    internal MsoDrawingType MsoDrawingType => shape.MsoDrawingType;

    internal Aspose.Cells.Drawing.Shape Shape => shape;

    internal CellArea BoundArea => m_BoundArea;

    internal ShapeInfo(Aspose.Cells.Drawing.Shape shape, int index, double[] defaultScale)
    {
        this.shape = shape;
        this.index = index;
        PlacementType placement = shape.Placement0;
        if (this.shape.MsoDrawingType == MsoDrawingType.Group)
        {
            GroupItems = new ArrayList();
        }
        // Grouped shapes skip anchor reading, so their positions stay zero and BoundArea stays
        // default.
        if (!this.shape.IsInGroup)
        {
            // Anchor layout as read here: [0] left column, [1] left offset, [2] top row, [3] top
            // offset, [4] right column, [5] right offset, [6] bottom row, [7] bottom offset, [8]
            // width, [9] height.
            double[] displayLocationAnchor = shape.GetDisplayLocationAnchor();
            topRow = (int)displayLocationAnchor[2];
            leftColumn = (int)displayLocationAnchor[0];
            top = displayLocationAnchor[3];
            left = displayLocationAnchor[1];
            bottomRow = (int)displayLocationAnchor[6];
            bottomRowOff = displayLocationAnchor[7];
            rightColumn = (int)displayLocationAnchor[4];
            rightColumnOff = displayLocationAnchor[5];
            width = displayLocationAnchor[8];
            height = displayLocationAnchor[9] + 0.5;
            CalculateBoundArea(defaultScale);
        }
    }

    private void CalculateBoundArea(double[] scaling)
    {
        // For a oneCellAnchor shape, the bottom-right cell is recomputed. The shape's relative
        // pixel size is divided by scaling[0] for width and scaling[1] for height, then added from
        // the top-left client anchor. This overwrites the anchor values read in the constructor.
        if (shape.AnchorType0 != null && shape.AnchorType0 == "oneCellAnchor")
        {
            double num = shape.GetRelativeWHPixel(isWidth: true) / scaling[0];
            double num2 = shape.GetRelativeWHPixel(isWidth: false) / scaling[1];
            int topRow = shape.SpContainer.ClientAnchor.TopRow;
            double dTop = shape.SpContainer.ClientAnchor.DTop;
            int leftColumn = shape.SpContainer.ClientAnchor.LeftColumn;
            double dLeft = shape.SpContainer.ClientAnchor.DLeft;
            double[] clientColumn = ClientAnchorHelper.GetClientColumn(shape, leftColumn, dLeft, num);
            rightColumn = (int)clientColumn[0];
            rightColumnOff = clientColumn[1];
            clientColumn = ClientAnchorHelper.GetClientRow(shape, topRow, dTop, num2);
            bottomRow = (int)clientColumn[0];
            bottomRowOff = clientColumn[1];
        }
        CreateBoundArea();
    }

    /// <summary>
    /// Collects the shape's numeric adjust values. For 2007 processing, only guide formulas
    /// starting with "val" and holding a number are used; others are skipped. The text from index 4
    /// on is parsed. Values outside the int range are divided by 20000 until they fit; for example,
    /// 5e10 becomes 2.5e6. Otherwise, CountOfAdjust values are read from property IDs counting up
    /// from 327.
    /// </summary>
    private ArrayList GetAdjustValues()
    {
        ArrayList arrayList = new ArrayList();
        if (Shape.Sheets.Workbook.Is2007Process)
        {
            Geometry internalGeometry = shape.GetInternalGeometry();
            ShapeGuideCollection shapeGuideCollection = null;
            if (internalGeometry != null)
            {
                shapeGuideCollection = internalGeometry.GetInternalShapeAdjustValues();
            }
            if (internalGeometry != null && shapeGuideCollection != null)
            {
                foreach (ShapeGuide item in shapeGuideCollection)
                {
                    string text = item.Formula.ToLower();
                    if (text.StartsWith("val"))
                    {
                        string text2 = text.Substring(4).Trim();
                        if (NumberHelper.IsInvariantCultureNumber(text2))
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
            return arrayList;
        }
        GeometryProperties03 geometryProperties = Shape.GetGeometryProperties03();
        for (int i = 0; i < geometryProperties.CountOfAdjust(); i++)
        {
            arrayList.Add(geometryProperties.GetAdjustValue((ShapePropertyID)(327 + i)));
        }
        return arrayList;
    }

    /// <summary>
    /// Widens BoundArea when the drawn shape reaches past its anchor cells. Each case computes an
    /// offset from the shape's top-left and hands it to CalculateAdjustColumnAndRow. Offsets left
    /// at 0 change nothing on that axis, and other shape types are left alone.
    /// </summary>
    private void AdjustBoundForCallout()
    {
        float num = 0f;
        float num2 = 0f;
        switch (Shape.AutoShapeType)
        {
            case AutoShapeType.RectangularCallout:
            case AutoShapeType.RoundedRectangularCallout:
            case AutoShapeType.OvalCallout:
                {
                    ArrayList adjustValues = GetAdjustValues();
                    if (Shape.Sheets.Workbook.Is2007Process)
                    {
                        if (adjustValues.Count >= 2)
                        {
                            // 2007 values are 100000ths of the size measured from the centre; for
                            // example, a width of 200 with -20000 gives 100 - 40 = 60.
                            num = shape.Width / 2 + shape.Width * (Convert.ToSingle(adjustValues[0]) / 100000f);
                            num2 = shape.Height / 2 + shape.Height * (Convert.ToSingle(adjustValues[1]) / 100000f);
                        }
                        else
                        {
                            num = shape.Width / 2 + shape.Width * -0.20473f;
                            num2 = shape.Height / 2 + shape.Height * 0.61957f;
                        }
                    }
                    else if (adjustValues.Count >= 2)
                    {
                        // Without 2007 processing, values are 21600ths of the size measured from
                        // the top-left; for example, a width of 216 with 1080 gives 10.8.
                        num = shape.Width * (Convert.ToSingle(adjustValues[0]) / 21600f);
                        num2 = shape.Height * (Convert.ToSingle(adjustValues[1]) / 21600f);
                    }
                    else
                    {
                        num = (float)shape.Width * 0.051435184f;
                        num2 = (float)shape.Height * 1.2056018f;
                    }
                    CalculateAdjustColumnAndRow(num, num2);
                    break;
                }
            case AutoShapeType.LineCalloutNoBorder1:
            case AutoShapeType.LineCalloutWithBorder1:
                {
                    float num3 = 0f;
                    float num4 = 0f;
                    float num5 = 0f;
                    float num6 = 0f;
                    // Needs four values giving two points. The smaller and larger coordinates form
                    // the two corners that each widen the area. When the shape is flipped, the
                    // corners are mirrored across the shape's width or height.
                    ArrayList adjustValues = GetAdjustValues();
                    if (Shape.Sheets.Workbook.Is2007Process)
                    {
                        if (adjustValues.Count >= 4)
                        {
                            num3 = Convert.ToSingle(adjustValues[0]) / 100000f * (float)shape.Height;
                            num4 = Convert.ToSingle(adjustValues[1]) / 100000f * (float)shape.Width;
                            num5 = Convert.ToSingle(adjustValues[2]) / 100000f * (float)shape.Height;
                            num6 = Convert.ToSingle(adjustValues[3]) / 100000f * (float)shape.Width;
                        }
                        else
                        {
                            num3 = 0.1875f * (float)shape.Height;
                            num4 = -0.08333f * (float)shape.Width;
                            num5 = 1.125f * (float)shape.Height;
                            num6 = -0.38333f * (float)shape.Width;
                        }
                    }
                    else if (adjustValues.Count >= 4)
                    {
                        num3 = Convert.ToSingle(adjustValues[0]) / 21600f * (float)shape.Width;
                        num4 = Convert.ToSingle(adjustValues[1]) / 21600f * (float)shape.Height;
                        num5 = Convert.ToSingle(adjustValues[2]) / 21600f * (float)shape.Width;
                        num6 = Convert.ToSingle(adjustValues[3]) / 21600f * (float)shape.Height;
                    }
                    else
                    {
                        num3 = (float)shape.Width * -0.083333336f;
                        num4 = (float)shape.Height * 1.125f;
                        num5 = (float)shape.Width * -0.083333336f;
                        num6 = (float)shape.Height * 0.1875f;
                    }
                    float num7 = ((num4 > num6) ? num6 : num4);
                    float num8 = ((num3 > num5) ? num5 : num3);
                    float adjustHeight = ((num4 < num6) ? num6 : num4);
                    float adjustWidth = ((num3 < num5) ? num5 : num3);
                    if (shape.IsFlippedHorizontally)
                    {
                        num7 = (float)shape.Width - num7;
                        adjustHeight = (float)shape.Width - adjustHeight;
                    }
                    if (shape.IsFlippedVertically)
                    {
                        num8 = (float)shape.Height - num8;
                        adjustWidth = (float)shape.Height - adjustWidth;
                    }
                    CalculateAdjustColumnAndRow(num7, num8);
                    CalculateAdjustColumnAndRow(adjustHeight, adjustWidth);
                    break;
                }
            case AutoShapeType.Rectangle:
                {
                    // Shapes flagged IsRotation45_135 have 90 degrees taken off before the rotated
                    // bounds are computed.
                    float num3 = (float)Shape.RotationAngle;
                    if (Shape.IsRotation45_135)
                    {
                        num3 -= 90f;
                    }
                    RectangleF originRect = new RectangleF((float)Shape.X, (float)Shape.Y, (float)Shape.Width, (float)Shape.Height);
                    RectangleF rotationRectFromOriginRect = UtilShape2003.GetRotationRectFromOriginRect(originRect, num3);
                    // Line weight converted from points to pixels; half of it is added on every
                    // side so the outline is included.
                    float num9 = (float)(Shape.Line.Weight * UnitHelper.DPI / 72.0);
                    rotationRectFromOriginRect.Inflate(num9 / 2f, num9 / 2f);
                    // Only growth to the right or downward is measured; a rotated rectangle
                    // reaching left or up leaves that axis unchanged.
                    if (originRect.Right < rotationRectFromOriginRect.Right)
                    {
                        num = rotationRectFromOriginRect.Right - originRect.X;
                    }
                    if (originRect.Bottom < rotationRectFromOriginRect.Bottom)
                    {
                        num2 = rotationRectFromOriginRect.Bottom - originRect.Y;
                    }
                    CalculateAdjustColumnAndRow(num, num2);
                    break;
                }
            case AutoShapeType.CurvedConnector:
                {
                    Aspose.Cells.Drawing.Shape shape = Shape;
                    RectangleF rectRaw = new RectangleF((float)shape.X, (float)shape.Y, (float)shape.Width, (float)shape.Height);
                    RectangleF rectRaw2 = rectRaw;
                    if (shape.IsRotation45_135)
                    {
                        rectRaw2 = UtilShape2003.GetRotationRectFromOriginRect(rectRaw, -90f);
                    }
                    ArrayList adjustValues = GetAdjustValues();
                    // The area is widened only when adjust values exist. The two-curve path is
                    // built only for 2007 processing or Is07In03. The curves meet at the vertical
                    // middle, at an x set by the first value as 100000ths of the width.
                    if (adjustValues.Count > 0)
                    {
                        using GraphicsPath graphicsPath = new GraphicsPath();
                        graphicsPath.StartFigure();
                        if (shape.Sheets.Workbook.Is2007Process || shape.Is07In03)
                        {
                            float num10 = rectRaw2.Height / 2f + rectRaw2.Y;
                            float num11 = rectRaw2.X;
                            float num12 = rectRaw2.Y;
                            float num13 = rectRaw2.Width + rectRaw2.X;
                            float num14 = rectRaw2.Height + rectRaw2.Y;
                            float num15 = rectRaw2.Width * Convert.ToSingle(adjustValues[0]) / 100000f + rectRaw2.X;
                            float num16 = (num15 + rectRaw2.X) / 2f;
                            float num17 = (rectRaw2.Width + num15 + rectRaw2.X) / 2f;
                            float num18 = rectRaw2.Height * 3f / 4f + rectRaw2.Y;
                            float num19 = rectRaw2.Height / 4f + rectRaw2.Y;
                            graphicsPath.AddBezier(num11, num12, num16, num12, num15, num19, num15, num10);
                            graphicsPath.AddBezier(num15, num10, num15, num18, num17, num14, num13, num14);
                        }
                        using Matrix matrix = new Matrix();
                        float num20 = rectRaw2.X + rectRaw2.Width / 2f;
                        float num21 = rectRaw2.Y + rectRaw2.Height / 2f;
                        using Matrix matrix2 = new Matrix(shape.IsFlippedHorizontally ? (-1) : 1, 0f, 0f, shape.IsFlippedVertically ? (-1) : 1, shape.IsFlippedHorizontally ? (num20 * 2f) : 0f, shape.IsFlippedVertically ? (num21 * 2f) : 0f);
                        // When exactly one flip is applied, the rotation is reversed so the
                        // mirrored path turns the right way.
                        matrix2.RotateAt(shape.IsFlippedHorizontally ^ shape.IsFlippedVertically ? (0f - (float)shape.RotationAngle) : ((float)shape.RotationAngle), new PointF(num20, num21));
                        graphicsPath.Transform(matrix2);
                        RectangleF rectangleF = default(RectangleF);
                        rectangleF = graphicsPath.GetBounds();
                        if (rectRaw.Right < rectangleF.Right)
                        {
                            num = rectangleF.Right - rectRaw.X;
                        }
                        if (rectRaw.Bottom < rectangleF.Bottom)
                        {
                            num2 = rectangleF.Bottom - rectRaw.Y;
                        }
                        CalculateAdjustColumnAndRow(num, num2);
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Finds the column and row reached by a pixel offset from the shape's corner, then grows
    /// BoundArea to include them. For a positive width, the walk starts with the first column's
    /// width minus Shape.Left and adds whole columns until the offset is covered. For example, with
    /// Left 20, 64-pixel columns and an offset of 150, the total runs 44, 108, 172, ending two
    /// columns right. The walk stops past column index 16383. Negative offsets walk left and stop
    /// at 0.
    /// </summary>
    private void CalculateAdjustColumnAndRow(float adjustWidth, float adjustHeight)
    {
        Cells cells = Shape.Worksheet.Cells;
        int startColumn = m_BoundArea.StartColumn;
        if (adjustWidth > 0f)
        {
            int num = cells.GetColumnWidthPixel(startColumn) - Shape.Left;
            while ((float)num < adjustWidth)
            {
                startColumn++;
                if (startColumn > 16383)
                {
                    break;
                }
                num += cells.GetColumnWidthPixel(startColumn);
            }
        }
        else if (adjustWidth < 0f)
        {
            int num2 = -Shape.Left;
            while ((float)num2 > adjustWidth)
            {
                startColumn--;
                if (startColumn < 0)
                {
                    startColumn = 0;
                    break;
                }
                num2 -= cells.GetColumnWidthPixel(startColumn);
            }
        }
        int startRow = m_BoundArea.StartRow;
        if (adjustHeight > 0f)
        {
            int num3 = cells.GetRowHeightPixel(startRow) - Shape.Top;
            while ((float)num3 < adjustHeight)
            {
                startRow++;
                // Same walk down rows, bounded by row index 1048575.
                if (startRow > 1048575)
                {
                    break;
                }
                num3 += cells.GetRowHeightPixel(startRow);
            }
        }
        else if (adjustHeight < 0f)
        {
            int num4 = -Shape.Top;
            while ((float)num4 > adjustHeight)
            {
                startRow--;
                if (startRow < 0)
                {
                    startRow = 0;
                    break;
                }
                if (startRow > 1048575)
                {
                    break;
                }
                num4 -= cells.GetRowHeightPixel(startRow);
            }
        }
        AdjustBoundByColumnAndRow(startColumn, startRow);
    }

    /// <summary>
    /// Pulls the area out to include the given cell. For each axis only one side can move, because
    /// a value below the start cannot also be above the end.
    /// </summary>
    private void AdjustBoundByColumnAndRow(int column, int row)
    {
        if (column < m_BoundArea.StartColumn)
        {
            m_BoundArea.StartColumn = column;
        }
        else if (column > m_BoundArea.EndColumn)
        {
            m_BoundArea.EndColumn = column;
        }
        if (row < m_BoundArea.StartRow)
        {
            m_BoundArea.StartRow = row;
        }
        else if (row > m_BoundArea.EndRow)
        {
            m_BoundArea.EndRow = row;
        }
    }

    private void CreateBoundArea()
    {
        m_BoundArea = default(CellArea);
        m_BoundArea.StartColumn = LeftColumn;
        m_BoundArea.EndColumn = RightColumn;
        m_BoundArea.StartRow = TopRow;
        m_BoundArea.EndRow = BottomRow;
        // A comment's area always includes the commented cell. A threaded comment printed with
        // threaded style also has its text measured at a width of 267 with unbounded height, and
        // the area is widened by that size.
        if (Shape is CommentShape)
        {
            CommentShape commentShape = (CommentShape)Shape;
            AdjustBoundByColumnAndRow(commentShape.Comment.Column, commentShape.Comment.Row);
            if (commentShape != null && commentShape.Comment.IsThreadedComment && commentShape.Worksheet.InnerPageSetup.PrintComments == PrintCommentsType.PrintWithThreadedComments)
            {
                System.Drawing.RectangleF rect = new System.Drawing.RectangleF(0f, 0f, 267f, float.MaxValue);
                System.Drawing.SizeF sizeF = ShapeHelper.CheckComment(null, commentShape, rect, returnSize: true);
                CalculateAdjustColumnAndRow(rect.Width, sizeF.Height);
            }
        }
        else
        {
            AdjustBoundForCallout();
        }
    }

    /// <summary>
    /// Records the size given for the picture; both values stay -1 until this is called.
    /// </summary>
    public void SetPicWidthHeight(int width, int height)
    {
        picWidth = width;
        picHeight = height;
    }
}
