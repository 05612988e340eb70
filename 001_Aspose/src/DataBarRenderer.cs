/*
 * Renders a data bar for one cell value, either as a PNG bitmap (RenderImage) or as vector shapes
 * in a DrawingElement (RenderShapes). Both methods first read the rule's maximum and minimum
 * thresholds through a cursor. They turn agtx into a bar length and an axis anchor, each a
 * fraction of the cell width, resolve direction and colours, and place the bar to the left or
 * right of the anchor. RenderImage clamps the bar with ClampToCell and paints under a lock shared
 * by all instances. RenderShapes snaps the bar with SnapRectangle and can add gradient stops, a
 * border and a dashed axis line. Once the thresholds are read, any exception makes either method
 * return null.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Threading;
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed class DataBarRenderer : BarRendererBase
{
    /// <summary>
    /// Static, so the fill and border painting of every instance, on any thread, runs one at a
    /// time.
    /// </summary>
    private static readonly object renderLock = new object();

    /// <summary>
    /// Supplies the thresholds, length limits, colours, direction, axis position and border used by
    /// both render methods. It is an internal field, so it can be replaced after construction.
    /// </summary>
    internal DataBar DataBarSettings;

    /// <summary>
    /// False unless the four-argument constructor passes true. While false, SnapLength and
    /// SnapToPixel return their input unchanged.
    /// </summary>
    private bool snapToPixels;

    public DataBarRenderer(EvalContext3 context, double value, DataBar dataBar)
        : base(context, value)
    {
        DataBarSettings = dataBar;
    }

    /// <summary>
    /// Chains to the three-argument constructor first, so DataBarSettings is set before the snap
    /// flag.
    /// </summary>
    public DataBarRenderer(EvalContext3 context, double value, DataBar dataBar, bool snap)
        : this(context, value, dataBar)
    {
        snapToPixels = snap;
    }

    internal override FormatCondition DataBarFormatCondition()
    {
        return DataBarSettings.cdbe;
    }

    public override ArrayList RenderImage(RectangleF rectangle)
    {
        // num holds the maximum threshold and num2 the minimum. Each stays 0 unless nqm reports a
        // number. The minimum is read only when the maximum was numeric, so a non-numeric maximum
        // leaves both at 0 and the bar at MinLength.
        double num = 0.0;
        double num2 = 0.0;
        ICursor cursor = agty();
        FormulaValue2 cfvoValue = DataBarSettings.MaxCfvo.ccxn(cursor);
        if (cfvoValue.nqm())
        {
            num = ((NumberValue)(object)cfvoValue).aiuj();
            cfvoValue = DataBarSettings.MinCfvo.ccxn(cursor);
            if (cfvoValue.nqm())
            {
                num2 = ((NumberValue)(object)cfvoValue).aiuj();
            }
        }
        // Advance runs after both thresholds are read. It is outside the try, so a failure while
        // reading thresholds propagates instead of returning null.
        cursor.Advance();
        try
        {
            // num3 is the bar length as a fraction of the cell width before it is mapped into the
            // MinLength to MaxLength range.
            float num3 = 0f;
            // With equal thresholds, say both 5: agtx 5 gives 1 when both thresholds are automatic
            // and 0.5 otherwise, agtx 7 gives 1, and agtx 3 gives 0.
            if (num == num2)
            {
                if (num == 0.0)
                {
                    num3 = 0f;
                }
                else if (agtx == num)
                {
                    num3 = ((DataBarSettings.MaxCfvo.Type != FormatConditionValueType.AutomaticMax || DataBarSettings.MinCfvo.Type != FormatConditionValueType.AutomaticMin) ? 0.5f : 1f);
                }
                else
                {
                    num3 = ((agtx <= num) ? 0f : 1f);
                }
            }
            else if (num < num2 && num2 > 0.0)
            {
                if (DataBarSettings.MaxCfvo.Type == FormatConditionValueType.AutomaticMax && DataBarSettings.AxisPosition == DataBarAxisPosition.Automatic)
                {
                    num3 = 0f;
                }
                else if (num2 >= 0.0)
                {
                    num3 = ((DataBarSettings.MinCfvo.Type != FormatConditionValueType.AutomaticMin) ? ((float)((agtx - num2) / (num - num2))) : ((float)(agtx / num)));
                    if (DataBarSettings.AxisPosition == DataBarAxisPosition.Midpoint)
                    {
                        num3 /= 2f;
                    }
                }
            }
            else if (num2 >= 0.0)
            {
                num3 = ((DataBarSettings.MinCfvo.Type != FormatConditionValueType.AutomaticMin) ? ((float)((agtx - num2) / (num - num2))) : ((float)(agtx / num)));
                if (DataBarSettings.AxisPosition == DataBarAxisPosition.Midpoint)
                {
                    num3 /= 2f;
                }
            }
            else if (num <= 0.0)
            {
                num3 = ((DataBarSettings.MaxCfvo.Type != FormatConditionValueType.AutomaticMax) ? ((float)((Math.Abs(agtx) - Math.Abs(num)) / (num - num2))) : ((float)(Math.Abs(agtx) / Math.Abs(num2))));
                if (DataBarSettings.AxisPosition == DataBarAxisPosition.Midpoint)
                {
                    num3 /= 2f;
                }
                else if (DataBarSettings.AxisPosition == DataBarAxisPosition.None)
                {
                    num3 = 1f - num3;
                }
            }
            else
            {
                // Mixed signs, min below 0 below max. For min -20 and max 80, Automatic with agtx
                // -10 gives 10/100 = 0.1. Midpoint divides by the larger magnitude and halves, so
                // agtx 40 gives 40/80/2 = 0.25. None maps linearly over the whole range.
                switch (DataBarSettings.AxisPosition)
                {
                    case DataBarAxisPosition.Automatic:
                        num3 = (float)(Math.Abs(agtx) / (num - num2));
                        break;
                    case DataBarAxisPosition.Midpoint:
                        {
                            double num6 = Math.Max(Math.Abs(num2), Math.Abs(num));
                            num3 = (float)(Math.Abs(agtx) / num6 / 2.0);
                            break;
                        }
                    case DataBarAxisPosition.None:
                        num3 = (float)((agtx - num2) / (num - num2));
                        break;
                    default:
                        num3 = (float)(Math.Abs(agtx) / (num - num2));
                        break;
                }
            }
            // Maps the fraction into the MinLength to MaxLength percentages and then clamps. With
            // lengths 10 and 90, 0.5 becomes (40+10)/100 = 0.5. An overshoot of 1.2 becomes 1.06
            // and is clamped to 0.9.
            num3 = (num3 * (float)(DataBarSettings.MaxLength - DataBarSettings.MinLength) + (float)DataBarSettings.MinLength) / 100f;
            if (num3 > (float)DataBarSettings.MaxLength / 100f)
            {
                num3 = (float)DataBarSettings.MaxLength / 100f;
            }
            if (num3 < (float)DataBarSettings.MinLength / 100f)
            {
                num3 = (float)DataBarSettings.MinLength / 100f;
            }
            Color color;
            // Alpha is forced to 255. Negative values take the negative bar colour unless its type
            // is SameAsPositive.
            if (agtx >= 0.0)
            {
                color = Color.FromArgb(255, DataBarSettings.Color);
            }
            else
            {
                color = ((DataBarSettings.NegativeBarFormat.ColorType != DataBarNegativeColorType.SameAsPositive) ? Color.FromArgb(255, DataBarSettings.NegativeBarFormat.Color) : Color.FromArgb(255, DataBarSettings.Color));
            }
            // Opaque white is the far end of every gradient fill.
            Color color2 = Color.FromArgb(255, 255, 255, 255);
            TextDirectionType textDirectionType = DataBarSettings.Direction;
            // Context direction is resolved from DisplayRightToLeft, so later code sees only
            // LeftToRight or RightToLeft.
            if (textDirectionType == TextDirectionType.Context)
            {
                textDirectionType = ((!DataBarSettings.cdbe.cfgp.cfic.DisplayRightToLeft) ? TextDirectionType.LeftToRight : TextDirectionType.RightToLeft);
            }
            // num4 is the axis anchor as a fraction from the cell's left edge. For mixed signs -20
            // to 80 with an Automatic axis, left-to-right gives 20/100 = 0.2 and right-to-left
            // gives 80/100 = 0.8. Any axis other than Automatic or Midpoint gives 0. Non-negative
            // ranges anchor at the start edge, non-positive ranges at the opposite edge, and
            // Midpoint at 0.5.
            float num4 = 0f;
            if (num2 < 0.0 && num > 0.0)
            {
                num4 = ((DataBarSettings.AxisPosition != DataBarAxisPosition.Automatic) ? (DataBarSettings.AxisPosition != DataBarAxisPosition.Midpoint ? 0f : 0.5f) : ((textDirectionType != TextDirectionType.RightToLeft) ? ((float)(Math.Abs(num2) / (num - num2))) : ((float)(num / (num - num2)))));
            }
            else if (num2 >= 0.0)
            {
                num4 = ((textDirectionType == TextDirectionType.RightToLeft) ? 1f : 0f);
                if (DataBarSettings.AxisPosition == DataBarAxisPosition.Midpoint)
                {
                    num4 = 0.5f;
                }
            }
            else if (num <= 0.0)
            {
                num4 = ((textDirectionType != TextDirectionType.RightToLeft) ? 1f : 0f);
                if (DataBarSettings.AxisPosition == DataBarAxisPosition.Midpoint)
                {
                    num4 = 0.5f;
                }
            }
            RectangleF rect = default(RectangleF);
            System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
            Brush brush = null;
            // With mixed signs and a visible axis, the bar grows leftward from the anchor for a
            // right-to-left positive or a left-to-right negative value, and rightward otherwise.
            if (num2 < 0.0 && num > 0.0 && DataBarSettings.AxisPosition != DataBarAxisPosition.None)
            {
                if (textDirectionType == TextDirectionType.RightToLeft && agtx >= 0.0 || (textDirectionType == TextDirectionType.LeftToRight && agtx < 0.0))
                {
                    // A leftward bar starts at anchor minus length. It is inset by 1 vertically,
                    // giving height - 2, before ClampToCell trims the cell edges.
                    rect = new RectangleF(new PointF(rectangle.Location.X + rectangle.Width * num4 - rectangle.Width * num3, rectangle.Location.Y + 1f), new SizeF(rectangle.Width * num3, rectangle.Height - 2f));
                    rect = ClampToCell(rect, rectangle);
                    // After clamping, X is reset to 0 and the vertical inset is undone, so the
                    // path lies at the bitmap's left edge with the full height.
                    rect.Y -= 1f;
                    rect.X = 0f;
                    rect.Height += 2f;
                    graphicsPath.AddRectangle(rect);
                    if (DataBarSettings.BarFillType == BarFillType.Solid)
                    {
                        brush = new SolidBrush(color);
                    }
                    else
                    {
                        // At 0 degrees the gradient runs white on the left to the bar colour on
                        // the right, and 180 degrees reverses it. Only a negative bar in this
                        // branch uses 0.
                        bool flag = agtx < 0.0;
                        LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rect, color2, color, flag ? 0f : 180f);
                        brush = linearGradientBrush;
                    }
                }
                else
                {
                    rect = new RectangleF(new PointF(rectangle.Location.X + rectangle.Width * num4, rectangle.Location.Y + 1f), new SizeF(rectangle.Width * num3, rectangle.Height - 2f));
                    rect = ClampToCell(rect, rectangle);
                    rect.Y -= 1f;
                    rect.X = 0f;
                    rect.Height += 2f;
                    graphicsPath.AddRectangle(rect);
                    if (DataBarSettings.BarFillType == BarFillType.Solid)
                    {
                        brush = new SolidBrush(color);
                    }
                    else
                    {
                        LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rect, color2, color, 180f);
                        brush = linearGradientBrush;
                    }
                }
            }
            else if ((textDirectionType == TextDirectionType.RightToLeft && agtx >= 0.0) || (agtx < 0.0 && ((textDirectionType == TextDirectionType.RightToLeft && DataBarSettings.AxisPosition == DataBarAxisPosition.None) || (textDirectionType == TextDirectionType.LeftToRight && DataBarSettings.AxisPosition != DataBarAxisPosition.None))))
            {
                rect = new RectangleF(new PointF(rectangle.Location.X + rectangle.Width * num4 - rectangle.Width * num3, rectangle.Location.Y + 1f), new SizeF(rectangle.Width * num3, rectangle.Height - 2f));
                rect = ClampToCell(rect, rectangle);
                rect.Y -= 1f;
                rect.X = 0f;
                rect.Height += 2f;
                graphicsPath.AddRectangle(rect);
                if (DataBarSettings.BarFillType == BarFillType.Solid)
                {
                    brush = new SolidBrush(color);
                }
                else
                {
                    LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rect, color2, color, 180f);
                    brush = linearGradientBrush;
                }
            }
            else
            {
                rect = new RectangleF(new PointF(rectangle.Location.X + rectangle.Width * num4, rectangle.Location.Y + 1f), new SizeF(rectangle.Width * num3, rectangle.Height - 2f));
                rect = ClampToCell(rect, rectangle);
                rect.Y -= 1f;
                rect.X = 0f;
                rect.Height += 2f;
                graphicsPath.AddRectangle(rect);
                if (DataBarSettings.BarFillType == BarFillType.Solid)
                {
                    brush = new SolidBrush(color);
                }
                else
                {
                    LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rect, color2, color, 180f);
                    brush = linearGradientBrush;
                }
            }
            // The bitmap takes the truncated rect size. If either side truncates to 0, both become
            // 1, because a Bitmap cannot have a zero dimension.
            int num5 = (int)rect.Width;
            int num7 = (int)rect.Height;
            if (num5 == 0 || num7 == 0)
            {
                num5 = 1;
                num7 = 1;
            }
            Bitmap bitmap = new Bitmap(num5, num7);
            Graphics graphics = Graphics.FromImage(bitmap);
            // Monitor.Enter with the lockTaken flag makes the finally block release only a lock
            // that was actually acquired.
            object obj = renderLock;
            bool lockTaken = false;
            try
            {
                Monitor.Enter(obj, ref lockTaken);
                graphics.FillPath(brush, graphicsPath);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(obj);
                }
            }
            // The border is drawn only for a solid border type and a positive length. It is shrunk
            // by 1 in width and 2 in height so the 1-pixel stroke stays inside the bitmap.
            if (DataBarSettings.BarBorder.Type == DataBarBorderType.Solid && num3 > 0f)
            {
                Color color3 = ((agtx >= 0.0) ? Color.FromArgb(255, DataBarSettings.BarBorder.Color) : ((DataBarSettings.NegativeBarFormat.BorderColorType != DataBarNegativeColorType.SameAsPositive) ? Color.FromArgb(255, DataBarSettings.NegativeBarFormat.BorderColor) : Color.FromArgb(255, DataBarSettings.BarBorder.Color)));
                Rectangle rect2 = new Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width - 1, (int)rect.Height - 2);
                Pen pen = new Pen(color3, 1f);
                obj = renderLock;
                lockTaken = false;
                try
                {
                    Monitor.Enter(obj, ref lockTaken);
                    graphics.DrawRectangle(pen, rect2);
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(obj);
                    }
                }
                pen.Dispose();
            }
            // The Graphics is disposed before Save, so all painting is finished when the PNG is
            // written.
            graphics.Dispose();
            brush.Dispose();
            graphicsPath.Dispose();
            // After Save the stream position is at the end of the PNG data. The list holds the
            // stream, then the integer width and height.
            MemoryStream value = new MemoryStream();
            bitmap.Save(value, System.Drawing.Imaging.ImageFormat.Png);
            bitmap.Dispose();
            value.Flush();
            return new ArrayList
        {
            value,
            (int)rect.Width,
            (int)rect.Height
        };
        }
        catch
        {
            // Any failure in sizing, painting or encoding yields null instead of a partial image.
            return null;
        }
    }

    /// <summary>
    /// Builds the bar as vector shapes inside a cell inset by 1 on every side. It repeats
    /// RenderImage's length, colour and direction logic but snaps instead of clamping. It returns
    /// null on any exception after the thresholds are read.
    /// </summary>
    public override DrawingElement RenderShapes(RectangleF rectangle, double[] borderWidths, TextAlignmentType alignH, TextAlignmentType alignV)
    {
        // The 1-unit inset on each side is the area for the bar, the clip and the axis line.
        RectangleF rectangleF = new RectangleF(rectangle.X + 1f, rectangle.Y + 1f, rectangle.Width - 2f, rectangle.Height - 2f);
        double num = 0.0;
        double num2 = 0.0;
        ICursor cursor = agty();
        FormulaValue2 cfvoValue = DataBarSettings.MaxCfvo.ccxn(cursor);
        if (cfvoValue.nqm())
        {
            num = ((NumberValue)(object)cfvoValue).aiuj();
            cfvoValue = DataBarSettings.MinCfvo.ccxn(cursor);
            if (cfvoValue.nqm())
            {
                num2 = ((NumberValue)(object)cfvoValue).aiuj();
            }
        }
        cursor.Advance();
        try
        {
            float num3 = 0f;
            if (num == num2)
            {
                if (num == 0.0)
                {
                    num3 = 0f;
                }
                else if (agtx == num)
                {
                    num3 = ((DataBarSettings.MaxCfvo.Type != FormatConditionValueType.AutomaticMax || DataBarSettings.MinCfvo.Type != FormatConditionValueType.AutomaticMin) ? 0.5f : 1f);
                }
                else
                {
                    num3 = ((agtx <= num) ? 0f : 1f);
                }
            }
            else if (num < num2 && num2 > 0.0)
            {
                if (DataBarSettings.MaxCfvo.Type == FormatConditionValueType.AutomaticMax && DataBarSettings.AxisPosition == DataBarAxisPosition.Automatic)
                {
                    num3 = 0f;
                }
                else if (num2 >= 0.0)
                {
                    num3 = ((DataBarSettings.MinCfvo.Type != FormatConditionValueType.AutomaticMin) ? ((float)((agtx - num2) / (num - num2))) : ((float)(agtx / num)));
                    if (DataBarSettings.AxisPosition == DataBarAxisPosition.Midpoint)
                    {
                        num3 /= 2f;
                    }
                }
            }
            else if (num2 >= 0.0)
            {
                num3 = ((DataBarSettings.MinCfvo.Type != FormatConditionValueType.AutomaticMin) ? ((float)((agtx - num2) / (num - num2))) : ((float)(agtx / num)));
                if (DataBarSettings.AxisPosition == DataBarAxisPosition.Midpoint)
                {
                    num3 /= 2f;
                }
            }
            else if (num <= 0.0)
            {
                // As in RenderImage, a non-automatic maximum here uses magnitudes, (|value| -
                // |max|) / (max - min).
                num3 = ((DataBarSettings.MaxCfvo.Type != FormatConditionValueType.AutomaticMax) ? ((float)((Math.Abs(agtx) - Math.Abs(num)) / (num - num2))) : ((float)(Math.Abs(agtx) / Math.Abs(num2))));
                if (DataBarSettings.AxisPosition == DataBarAxisPosition.Midpoint)
                {
                    num3 /= 2f;
                }
                else if (DataBarSettings.AxisPosition == DataBarAxisPosition.None)
                {
                    num3 = 1f - num3;
                }
            }
            else
            {
                switch (DataBarSettings.AxisPosition)
                {
                    case DataBarAxisPosition.Automatic:
                        num3 = (float)(Math.Abs(agtx) / (num - num2));
                        break;
                    case DataBarAxisPosition.Midpoint:
                        {
                            double num6 = Math.Max(Math.Abs(num2), Math.Abs(num));
                            num3 = (float)(Math.Abs(agtx) / num6 / 2.0);
                            break;
                        }
                    case DataBarAxisPosition.None:
                        num3 = (float)((agtx - num2) / (num - num2));
                        break;
                    default:
                        num3 = (float)(Math.Abs(agtx) / (num - num2));
                        break;
                }
            }
            num3 = (num3 * (float)(DataBarSettings.MaxLength - DataBarSettings.MinLength) + (float)DataBarSettings.MinLength) / 100f;
            if (num3 > (float)DataBarSettings.MaxLength / 100f)
            {
                num3 = (float)DataBarSettings.MaxLength / 100f;
            }
            if (num3 < (float)DataBarSettings.MinLength / 100f)
            {
                num3 = (float)DataBarSettings.MinLength / 100f;
            }
            Color color;
            if (agtx >= 0.0)
            {
                color = Color.FromArgb(255, DataBarSettings.Color);
            }
            else
            {
                color = ((DataBarSettings.NegativeBarFormat.ColorType != DataBarNegativeColorType.SameAsPositive) ? Color.FromArgb(255, DataBarSettings.NegativeBarFormat.Color) : Color.FromArgb(255, DataBarSettings.Color));
            }
            Color color2 = Color.FromArgb(255, 255, 255, 255);
            TextDirectionType textDirectionType = DataBarSettings.Direction;
            if (textDirectionType == TextDirectionType.Context)
            {
                textDirectionType = ((!DataBarSettings.cdbe.cfgp.cfic.DisplayRightToLeft) ? TextDirectionType.LeftToRight : TextDirectionType.RightToLeft);
            }
            float num4 = 0f;
            if (num2 < 0.0 && num > 0.0)
            {
                num4 = ((DataBarSettings.AxisPosition != DataBarAxisPosition.Automatic) ? (DataBarSettings.AxisPosition != DataBarAxisPosition.Midpoint ? 0f : 0.5f) : ((textDirectionType != TextDirectionType.RightToLeft) ? ((float)(Math.Abs(num2) / (num - num2))) : ((float)(num / (num - num2)))));
            }
            else if (num2 >= 0.0)
            {
                num4 = ((textDirectionType == TextDirectionType.RightToLeft) ? 1f : 0f);
                if (DataBarSettings.AxisPosition == DataBarAxisPosition.Midpoint)
                {
                    num4 = 0.5f;
                }
            }
            else if (num <= 0.0)
            {
                num4 = ((textDirectionType != TextDirectionType.RightToLeft) ? 1f : 0f);
                if (DataBarSettings.AxisPosition == DataBarAxisPosition.Midpoint)
                {
                    num4 = 0.5f;
                }
                else if (DataBarSettings.AxisPosition == DataBarAxisPosition.None)
                {
                    // Here a None axis also flips the anchor for non-positive ranges, which
                    // RenderImage does not do.
                    num4 = 1f - num4;
                }
            }
            DrawingElement drawingElement = new DrawingElement();
            // Bar, gradient and border are added only when the visible width exceeds 0.001. The
            // axis line below can still be drawn without a bar.
            if (num3 * rectangleF.Width > 0.001f)
            {
                RectangleF rect = default(RectangleF);
                ArrayList arrayList = null;
                if (num2 < 0.0 && num > 0.0 && DataBarSettings.AxisPosition != DataBarAxisPosition.None)
                {
                    if (textDirectionType == TextDirectionType.RightToLeft && agtx >= 0.0 || (textDirectionType == TextDirectionType.LeftToRight && agtx < 0.0))
                    {
                        // Shapes keep page coordinates, so unlike RenderImage the X position is
                        // not reset after snapping.
                        rect = new RectangleF(new PointF(rectangleF.Location.X + rectangleF.Width * num4 - rectangleF.Width * num3, rectangleF.Location.Y), new SizeF(rectangleF.Width * num3, rectangleF.Height));
                        rect = SnapRectangle(rect, rectangleF);
                        if (DataBarSettings.BarFillType == BarFillType.Solid)
                        {
                            FilledShape barShape = new FilledShape(rect);
                            barShape.qkl(new SolidBrush(color));
                            drawingElement.ahqk(barShape);
                        }
                        else
                        {
                            // Gradient fills come back from BuildGradientStops as a list of shapes
                            // added below. The order of the two colours decides which end of the
                            // bar is white.
                            arrayList = GradientConverter.BuildGradientStops(color2, color, rect, GradientStyleType.Vertical, 1);
                        }
                    }
                    else
                    {
                        rect = new RectangleF(new PointF(rectangleF.Location.X + rectangleF.Width * num4, rectangleF.Location.Y), new SizeF(rectangleF.Width * num3, rectangleF.Height));
                        rect = SnapRectangle(rect, rectangleF);
                        if (DataBarSettings.BarFillType == BarFillType.Solid)
                        {
                            FilledShape barShape = new FilledShape(rect);
                            barShape.qkl(new SolidBrush(color));
                            drawingElement.ahqk(barShape);
                        }
                        else
                        {
                            arrayList = GradientConverter.BuildGradientStops(color, color2, rect, GradientStyleType.Vertical, 1);
                        }
                    }
                }
                else if ((textDirectionType == TextDirectionType.RightToLeft && agtx >= 0.0) || (agtx < 0.0 && ((textDirectionType == TextDirectionType.RightToLeft && DataBarSettings.AxisPosition == DataBarAxisPosition.None) || (textDirectionType == TextDirectionType.LeftToRight && DataBarSettings.AxisPosition != DataBarAxisPosition.None))))
                {
                    rect = new RectangleF(new PointF(rectangleF.Location.X + rectangleF.Width * num4 - rectangleF.Width * num3, rectangleF.Location.Y), new SizeF(rectangleF.Width * num3, rectangleF.Height));
                    rect = SnapRectangle(rect, rectangleF);
                    if (DataBarSettings.BarFillType == BarFillType.Solid)
                    {
                        FilledShape barShape = new FilledShape(rect);
                        barShape.qkl(new SolidBrush(color));
                        drawingElement.ahqk(barShape);
                    }
                    else
                    {
                        arrayList = GradientConverter.BuildGradientStops(color2, color, rect, GradientStyleType.Vertical, 1);
                    }
                }
                else
                {
                    rect = new RectangleF(new PointF(rectangleF.Location.X + rectangleF.Width * num4, rectangleF.Location.Y), new SizeF(rectangleF.Width * num3, rectangleF.Height));
                    rect = SnapRectangle(rect, rectangleF);
                    if (DataBarSettings.BarFillType == BarFillType.Solid)
                    {
                        FilledShape barShape = new FilledShape(rect);
                        barShape.qkl(new SolidBrush(color));
                        drawingElement.ahqk(barShape);
                    }
                    else
                    {
                        arrayList = GradientConverter.BuildGradientStops(color, color2, rect, GradientStyleType.Vertical, 1);
                    }
                }
                // Clips the drawing to the inset cell rectangle.
                drawingElement.SetClip(new FilledShape(rectangleF));
                if (arrayList != null)
                {
                    foreach (FilledShape item in arrayList)
                    {
                        drawingElement.ahqk(item);
                    }
                }
                // The stroke width is borderWidths[0]. An empty array throws there, and the catch
                // turns that into null.
                if (DataBarSettings.BarBorder.Type == DataBarBorderType.Solid)
                {
                    Color color3 = ((agtx >= 0.0) ? Color.FromArgb(255, DataBarSettings.BarBorder.Color) : ((DataBarSettings.NegativeBarFormat.BorderColorType != DataBarNegativeColorType.SameAsPositive) ? Color.FromArgb(255, DataBarSettings.NegativeBarFormat.BorderColor) : Color.FromArgb(255, DataBarSettings.BarBorder.Color)));
                    FilledShape borderShape = new FilledShape(rect);
                    borderShape.qkl(new StrokePen(color3, (float)borderWidths[0]));
                    drawingElement.ahqk(borderShape);
                }
            }
            // An axis line is drawn only for an anchor strictly inside the cell, an axis other
            // than None, and a colour that is not pure white. It is a vertical dashed line (1 on,
            // 1 off) at the anchor, spanning the inset height.
            if (num4 > 0f && num4 < 1f && DataBarSettings.AxisPosition != DataBarAxisPosition.None)
            {
                Color color4 = Color.FromArgb(255, DataBarSettings.AxisColor);
                if (color4.R != 255 || color4.G != 255 || color4.B != 255)
                {
                    StrokePen axisPen = new StrokePen(color4, (float)borderWidths[0]);
                    axisPen.bgds(System.Drawing.Drawing2D.PenType.SolidColor);
                    axisPen.bgdt(new float[2]
                    {
                        1f,
                        1f
                    });
                    float num5 = rectangleF.Location.X + rectangleF.Width * num4;
                    LineShape2 axisLine = new LineShape2(num5, rectangleF.Location.Y, num5, rectangleF.Location.Y + rectangleF.Height, axisPen);
                    drawingElement.ahqk(axisLine);
                }
            }
            return drawingElement;
        }
        catch
        {
            return null;
        }
    }

    public override bool ShouldShowValue()
    {
        return DataBarSettings.ShowValue;
    }

    /// <summary>
    /// With snapping and a solid border, width and height lose 2 when that still leaves them
    /// positive, keeping room for the stroke. Position snaps normally, while width and height snap
    /// to at least one pixel.
    /// </summary>
    private RectangleF SnapRectangle(RectangleF receiver, RectangleF baseShape)
    {
        float left = receiver.Left;
        float num = receiver.Right;
        if (snapToPixels && DataBarSettings.BarBorder.Type == DataBarBorderType.Solid)
        {
            return new RectangleF(SnapLength(left, false), SnapLength(receiver.Top, false), SnapLength((num - left - 2f > 0f) ? (num - left - 2f) : (num - left), true), SnapLength((receiver.Height - 2f > 0f) ? (receiver.Height - 2f) : receiver.Height, true));
        }
        return new RectangleF(SnapLength(left, false), SnapLength(receiver.Top, false), SnapLength(num - left, true), SnapLength(receiver.Height, true));
    }

    /// <summary>
    /// Converts points to device pixels, rounds half up, and converts back. At 96 DPI, 10 becomes
    /// 13.33 + 0.5, truncated to 13, which is 9.75 points. If atLeastOnePixel is set, a result of 0
    /// becomes 1 pixel, which is 0.75 points at that DPI.
    /// </summary>
    private float SnapLength(float length, bool atLeastOnePixel)
    {
        if (!snapToPixels)
        {
            return length;
        }
        int num = (int)(length * UnitConverter3.GetDpi() / 72f + 0.5);
        if (atLeastOnePixel && num == 0)
        {
            num = 1;
        }
        return num * 72f / UnitConverter3.GetDpi();
    }

    /// <summary>
    /// An edge within 0.1 of the cell edge is pulled 1 unit inward. Against a cell from 0 to 100, a
    /// bar from 0 to 50 becomes 1 to 50 with width 49. If pulling both edges makes the width
    /// negative, the receiver's own bounds are snapped instead.
    /// </summary>
    internal RectangleF ClampToCell(RectangleF receiver, RectangleF baseShape)
    {
        float left = receiver.Left;
        float num = receiver.Right;
        if (Math.Abs(left - baseShape.Left) <= 0.1)
        {
            left = baseShape.Left + 1f;
        }
        if (Math.Abs(num - baseShape.Right) <= 0.1)
        {
            num = baseShape.Right - 1f;
        }
        if (num - left < 0f)
        {
            if (snapToPixels && DataBarSettings.BarBorder.Type == DataBarBorderType.Solid)
            {
                return new RectangleF(SnapToPixel(receiver.X), SnapToPixel(receiver.Y), SnapToPixel((receiver.Width - 2f > 0f) ? (receiver.Width - 2f) : receiver.Width), SnapToPixel((receiver.Height - 2f > 0f) ? (receiver.Height - 2f) : receiver.Height));
            }
            return new RectangleF(SnapToPixel(receiver.X), SnapToPixel(receiver.Y), SnapToPixel(receiver.Width), SnapToPixel(receiver.Height));
        }
        if (snapToPixels && DataBarSettings.BarBorder.Type == DataBarBorderType.Solid)
        {
            return new RectangleF(SnapToPixel(left), SnapToPixel(receiver.Top), SnapToPixel((num - left - 2f > 0f) ? (num - left - 2f) : (num - left)), SnapToPixel((receiver.Height - 2f > 0f) ? (receiver.Height - 2f) : receiver.Height));
        }
        return new RectangleF(SnapToPixel(left), SnapToPixel(receiver.Top), SnapToPixel(num - left), SnapToPixel(receiver.Height));
    }

    /// <summary>
    /// Uses the same rounding as SnapLength but with no one-pixel minimum, so a very thin width can
    /// snap to 0.
    /// </summary>
    private float SnapToPixel(float length)
    {
        if (!snapToPixels)
        {
            return length;
        }
        return (int)(length * UnitConverter3.GetDpi() / 72f + 0.5) * 72f / UnitConverter3.GetDpi();
    }
}
