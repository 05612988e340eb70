/*
 * Static helpers used when rendering shapes: they copy line and fill formats onto a shape,
 * classify drawing and ActiveX control types, turn legacy 3D and shadow values into ThreeDFormat
 * and ShadowEffect settings, lay out threaded comments, and compute ellipse, arc and Bezier
 * geometry. The class holds no fields, and only the geometry methods call each other. Arc bounds
 * flow from GetRotatedRectangleBounds into GetRotatedBounds. That method samples points with
 * GetEllipsePointFromCenter and GetEllipsePointAtAngle, keeps the axis extremes the arc passes
 * using NormalizeAngle and IsAngleInRange, and boxes the points with GetBoundingRectangle.
 */
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Font = System.Drawing.Font;


internal sealed class ArcMath
{
    public ArcMath()
    {
    }

    /// <summary>
    /// When cehc is set, the line comes from an MsoLineFormatHelper built on the shape. Otherwise
    /// blad.bpzt is a 1-based index into ceil().axly, and that entry is copied through cduc. A
    /// missing link anywhere in that chain, or an index outside the list, leaves the line with
    /// FillType.None.
    /// </summary>
    internal static void ApplyLineFormat(Shape c, LineFormat e)
    {
        if (c.cehc)
        {
            MsoLineFormatHelper msoLineFormatHelper = new MsoLineFormatHelper(c);
            msoLineFormatHelper.ceaa(e);
            return;
        }
        if (c.ceib() != null && c.ceib().blad != null && c.ceib().blad.bpzt != null && c.ceil().axly != null)
        {
            CopyOptions copyOptions = new CopyOptions(0, c.ceja().cjet(), c.ceja().cjet());
            // ccyu is set for lines only, not in ApplyFillFormat, and cczw carries bpzu into the
            // copy.
            copyOptions.ccyu = true;
            copyOptions.cczw = c.ceib().blad.bpzu;
            // A bpzt of 1 selects axly[0], while a bpzt of 0 gives index -1 and falls through to
            // FillType.None.
            int index = Convert.ToInt32(c.ceib().blad.bpzt) - 1;
            if (index >= 0 && index < c.ceil().axly.Count)
            {
                e.cduc(c.ceil().axly[index], copyOptions);
                return;
            }
            e.FillType = FillType.None;
            return;
        }
        e.FillType = FillType.None;
    }

    /// <summary>
    /// Follows the same pattern as ApplyLineFormat but uses blag and ceil().axlz. A group shape
    /// never takes a listed fill and ends with FillType.None unless cehc is set.
    /// </summary>
    internal static void ApplyFillFormat(Shape c, FillFormat e)
    {
        if (c.cehc)
        {
            // The helper is built from the shape, cejb().rug() and ceja().cjet(), and cdqv
            // receives true in place of a CopyOptions.
            MsoFillFormatHelper formatHelper = new MsoFillFormatHelper(c, c.cejb().rug(), c.ceja().cjet());
            e.cdqv(formatHelper, true);
            return;
        }
        if (c.MsoDrawingType != MsoDrawingType.Group && c.ceib() != null && c.ceib().blag != null && c.ceib().blag.bpzt != null && c.ceil().axlz != null)
        {
            CopyOptions copyOptions = new CopyOptions(0, c.ceja().cjet(), c.ceja().cjet());
            copyOptions.cczw = c.ceib().blag.bpzu;
            int index = Convert.ToInt32(c.ceib().blag.bpzt) - 1;
            if (index >= 0 && index < c.ceil().axlz.Count)
            {
                e.cdqv(c.ceil().axlz[index], copyOptions);
                return;
            }
            e.FillType = FillType.None;
            return;
        }
        e.FillType = FillType.None;
    }

    /// <summary>
    /// RadioButton and CheckBox count here and also in IsPictureLikeType; any type not listed,
    /// including Button and Label, returns false.
    /// </summary>
    internal static bool IsGroupOrPictureType(MsoDrawingType c)
    {
        switch (c)
        {
            case MsoDrawingType.Picture:
            case MsoDrawingType.OleObject:
            case MsoDrawingType.Group:
            case MsoDrawingType.RadioButton:
            case MsoDrawingType.CheckBox:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Numbers and dates count as checked when nonzero, so 0 gives UnChecked and -1 or 0.5 give
    /// Checked. Booleans map directly, and any other cell type, such as a string or an empty cell,
    /// gives Mixed.
    /// </summary>
    internal static CheckValueType GetCheckState(Cell c)
    {
        switch (c.Type)
        {
            case CellValueType.IsNumeric:
            case CellValueType.IsDateTime:
                if (c.DoubleValue != 0.0)
                {
                    return CheckValueType.Checked;
                }
                return CheckValueType.UnChecked;

            case CellValueType.IsBool:
                if (!c.BoolValue)
                {
                    return CheckValueType.UnChecked;
                }
                return CheckValueType.Checked;

            default:
                return CheckValueType.Mixed;
        }
    }

    /// <summary>
    /// Six ActiveX control types count as interactive; any other ControlType returns false.
    /// </summary>
    internal static bool IsInteractiveControl(Aspose.Cells.Drawing.ActiveXControls.ActiveXControl c)
    {
        switch (c.Type)
        {
            case Aspose.Cells.Drawing.ActiveXControls.ControlType.CheckBox:
            case Aspose.Cells.Drawing.ActiveXControls.ControlType.ComboBox:
            case Aspose.Cells.Drawing.ActiveXControls.ControlType.ListBox:
            case Aspose.Cells.Drawing.ActiveXControls.ControlType.TextBox:
            case Aspose.Cells.Drawing.ActiveXControls.ControlType.RadioButton:
            case Aspose.Cells.Drawing.ActiveXControls.ControlType.ScrollBar:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Does nothing unless IsLineDashed() is true, so threeDFormat stays untouched in that case.
    /// The camera preset is picked from the signs of PositionX, PositionY and PositionZ. It starts
    /// as LegacyObliqueRight and changes only for the sign combinations handled below.
    /// </summary>
    internal static void ApplyThreeDSettings(Shape c, ShapeTextLayout layout, ThreeDFormat threeDFormat)
    {
        if (!layout.IsLineDashed())
        {
            return;
        }
        PresetCameraType presetCameraType = PresetCameraType.LegacyObliqueRight;
        double positionX = layout.PositionX();
        double positionY = layout.PositionY();
        double positionZ = layout.PositionZ();
        // X>0, Y>0, Z>0 gives LegacyPerspectiveBottomRight, and X=0, Y=0 gives
        // LegacyPerspectiveFront. X<0, Y<0 gives LegacyPerspectiveTopLeft when Z>0, else
        // LegacyObliqueTopLeft. Every other combination keeps LegacyObliqueRight, for example X>0
        // with Y<0, or X=0 with Y>0.
        if (positionX > 0.0)
        {
            if (positionY > 0.0)
            {
                if (positionZ > 0.0)
                {
                    presetCameraType = PresetCameraType.LegacyPerspectiveBottomRight;
                }
            }
            else if (positionY == 0.0)
            {
                presetCameraType = PresetCameraType.LegacyObliqueRight;
            }
        }
        else if (positionX == 0.0)
        {
            if (positionY <= 0.0)
            {
                if (positionY == 0.0)
                {
                    presetCameraType = PresetCameraType.LegacyPerspectiveFront;
                }
            }
        }
        else if (positionY < 0.0)
        {
            if (positionZ > 0.0)
            {
                presetCameraType = PresetCameraType.LegacyPerspectiveTopLeft;
            }
            else
            {
                presetCameraType = PresetCameraType.LegacyObliqueTopLeft;
            }
        }
        threeDFormat.PresetCameraType = presetCameraType;
        // Rotation is written only when at least one margin is nonzero, and then both axes are
        // set. A positive RotationX source r becomes 360 - r (30 gives 330), while a negative one
        // is kept. A negative RotationY source gains 360 (-45 gives 315), while a positive one is
        // kept.
        if (layout.TextMarginRight() != 0.0 || layout.TextMarginLeft() != 0.0)
        {
            double rotationX = layout.TextMarginRight();
            if (rotationX > 0.0)
            {
                rotationX = 360.0 - rotationX;
            }
            threeDFormat.RotationX = rotationX;
            double rotationY = layout.TextMarginLeft();
            if (rotationY < 0.0)
            {
                rotationY += 360.0;
            }
            threeDFormat.RotationY = rotationY;
        }
        threeDFormat.Lighting = LightRigType.LegacyHarsh3;
        // The direction defaults to Top. CropLeft>0 with CropTop>0 gives Bottom, and CropLeft=0
        // gives Left for CropTop>0 and Right for CropTop<0. All other combinations, including both
        // zero, stay Top.
        LightRigDirectionType lightingDirection = LightRigDirectionType.Top;
        int lightX = layout.CropLeft();
        int lightY = layout.CropTop();
        if (lightX > 0)
        {
            if (lightY > 0)
            {
                lightingDirection = LightRigDirectionType.Bottom;
            }
        }
        else if (lightX == 0)
        {
            if (lightY > 0)
            {
                lightingDirection = LightRigDirectionType.Left;
            }
            else if (lightY != 0)
            {
                lightingDirection = LightRigDirectionType.Right;
            }
        }
        threeDFormat.LightingDirection = lightingDirection;
        // ExtrusionHeight takes ShadowOffsetY unchanged. The material is LegacyMetal when
        // IsLineVisible() is true, otherwise LegacyMatte.
        threeDFormat.ExtrusionHeight = layout.ShadowOffsetY();
        threeDFormat.Material = (layout.IsLineVisible() ? PresetMaterialType.LegacyMetal : PresetMaterialType.LegacyMatte);
        Color color = layout.ShadowColor();
        // An empty color leaves ExtrusionColor as it was.
        if (!color.IsEmpty)
        {
            threeDFormat.ExtrusionColor.Color = color;
        }
    }

    /// <summary>
    /// Does nothing when the cejj() anchor is not visible. Otherwise it switches the effect to an
    /// outer shadow before cegi() fetches it. It then turns the anchor's offset, scales, skew and
    /// origin into distance, angle, scale, offset and alignment settings, and finally sets the
    /// shadow color.
    /// </summary>
    internal static void ApplyShadow(Shape c, ShadowEffect shadowEffect)
    {
        CommentAnchor anchor = c.cejj();
        if (!anchor.GetVisible())
        {
            return;
        }
        shadowEffect.cegg(ShadowKind.Outer);
        OuterShadowEffect outerShadow = shadowEffect.cegi();
        double offsetX = anchor.GetLeft();
        double offsetY = anchor.GetTop();
        // Distance is the length of the (GetLeft, GetTop) offset scaled by
        // UnitConverter3.EmuPerPoint, so an offset of (3, 4) gives 5 times that factor.
        double distance = Math.Sqrt(offsetX * offsetX + offsetY * offsetY);
        shadowEffect.Distance = distance * UnitConverter3.EmuPerPoint;
        RectangleAlignmentType alignment = RectangleAlignmentType.Center;
        double angle = 0.0;
        // Math.Atan only covers -90 to 90, so the angle is moved into the right quadrant. (3, 4)
        // gives 53.13 and (3, -4) gives -53.13 + 360 = 306.87. (-3, 4) gives -53.13 + 180 = 126.87
        // and (-3, -4) gives 53.13 + 180 = 233.13. A zero X offset gives 90 for positive Y and -90
        // otherwise, including a zero offset.
        if (offsetX != 0.0)
        {
            angle = Math.Atan(offsetY / offsetX) / Math.PI * 180.0;
            if (offsetX > 0.0)
            {
                if (offsetY < 0.0)
                {
                    angle += 360.0;
                }
            }
            else if (offsetY >= 0.0)
            {
                angle += 180.0;
            }
            else
            {
                alignment = RectangleAlignmentType.TopLeft;
                angle += 180.0;
            }
        }
        else if (offsetY > 0.0)
        {
            angle = 90.0;
        }
        else
        {
            angle = -90.0;
        }
        shadowEffect.Angle = angle;
        // Each scale is written only when it differs from 1.0; it is multiplied by
        // WorkbookConstants.CellCountLimit and truncated to int.
        double horizontalScale = anchor.GetOpacity();
        if (horizontalScale != 1.0)
        {
            outerShadow.SetHorizontalScale((int)(horizontalScale * WorkbookConstants.CellCountLimit));
        }
        double verticalScale = anchor.GetAlpha();
        if (verticalScale != 1.0)
        {
            outerShadow.SetVerticalScale((int)(verticalScale * WorkbookConstants.CellCountLimit));
        }
        // A nonzero skew is turned into degrees with Math.Atan and multiplied by
        // WorkbookConstants.MillisecondsPerMinute before truncation; a skew of 1 gives 45 degrees
        // before that factor.
        double skew = anchor.GetOffsetX();
        if (skew != 0.0)
        {
            outerShadow.SetOffsetX((int)(Math.Atan(skew) / Math.PI * 180.0 * WorkbookConstants.MillisecondsPerMinute));
            alignment = RectangleAlignmentType.BottomLeft;
        }
        // The alignment written below is set by the signs of GetTextLeftInset and GetTextTopInset
        // on a three-by-three grid. Positive X is right and negative X left, positive Y is bottom
        // and negative Y top, and (0, 0) is Center.
        double originX = anchor.GetTextLeftInset();
        double originY = anchor.GetTextTopInset();
        if (originX > 0.0)
        {
            if (originY > 0.0)
            {
                alignment = RectangleAlignmentType.BottomRight;
            }
            else if (originY == 0.0)
            {
                alignment = RectangleAlignmentType.Right;
            }
            else
            {
                alignment = RectangleAlignmentType.TopRight;
            }
        }
        else if (originX == 0.0)
        {
            if (originY > 0.0)
            {
                alignment = RectangleAlignmentType.Bottom;
            }
            else if (originY == 0.0)
            {
                alignment = RectangleAlignmentType.Center;
            }
            else
            {
                alignment = RectangleAlignmentType.Top;
            }
        }
        else if (originY > 0.0)
        {
            alignment = RectangleAlignmentType.BottomLeft;
        }
        else if (originY == 0.0)
        {
            alignment = RectangleAlignmentType.Left;
        }
        else
        {
            alignment = RectangleAlignmentType.TopLeft;
        }
        outerShadow.SetAlignment(alignment);
        CellsColor cellsColor = shadowEffect.Color;
        cellsColor.Color = anchor.GetLineColor();
        CellColor2.WithTint(cellsColor.cbom, 1.0 - anchor.GetLineWeight());
    }

    internal static bool IsPictureLikeType(MsoDrawingType c)
    {
        switch (c)
        {
            case MsoDrawingType.Button:
            case MsoDrawingType.CheckBox:
            case MsoDrawingType.RadioButton:
            case MsoDrawingType.Label:
            case MsoDrawingType.DialogBox:
            case MsoDrawingType.ComboBox:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Counts any AutoShapeType whose numeric value lies from 32 to 40 inclusive, plus
    /// FlowChartConnector wherever its value falls.
    /// </summary>
    internal static bool IsConnectorShape(Shape c)
    {
        AutoShapeType autoShapeType = c.AutoShapeType;
        int shapeTypeValue = (int)autoShapeType;
        if (shapeTypeValue >= 32 && shapeTypeValue <= 40 || autoShapeType == AutoShapeType.FlowChartConnector)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns a fresh two-element array on each call, so callers may change it; any type not
    /// listed gets {0, 0}.
    /// </summary>
    internal static int[] GetBevelDimensions(BevelType bevelType)
    {
        switch (bevelType)
        {
            case BevelType.Angle:
            case BevelType.Circle:
            case BevelType.Convex:
            case BevelType.RelaxedInset:
            case BevelType.Slope:
                return new int[] { 76200, 76200 };
            case BevelType.Cross:
                return new int[] { 139700, 76200 };
            case BevelType.CoolSlant:
                return new int[] { 165100, 76200 };
            case BevelType.SoftRound:
                return new int[] { 152400, 76200 };
            case BevelType.Divot:
                return new int[] { 139700, 139700 };
            case BevelType.Riblet:
                return new int[] { 101600, 76200 };
            case BevelType.ArtDeco:
            case BevelType.HardEdge:
                return new int[] { 114300, 76200 };
        }
        return new int[2];
    }

    /// <summary>
    /// Lays out the threaded comments of commentShape's comment inside bounds and returns the size
    /// used. With measureOnly true it runs the same layout but draws nothing. Each entry is written
    /// as author, notes and creation time, and each block moves down by its measured height.
    /// </summary>
    internal static SizeF DrawCommentThreads(RenderContext context, CommentShape commentShape, RectangleF bounds, bool measureOnly)
    {
        StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
        Font font = new Font(StringTable.xjd(-301378377), 11f, FontStyle.Bold);
        Font font2 = new Font(StringTable.xjd(-301378377), 11f);
        Font font3 = new Font(StringTable.xjd(-301378377), 7f);
        // Inflate with -12 shrinks every side by 12, so a 200-wide box becomes 176 wide and starts
        // 12 further right; the returned size adds these margins back.
        bounds.Inflate(-12f, -12f);
        float x = bounds.X;
        float width = bounds.Width;
        Comment comment = commentShape.Comment;
        if (!measureOnly)
        {
            // The cell reference, such as A1 for row 0 and column 0, sits 40 units left of the
            // right edge. A bold StringTable string goes 15 units left of the edge and 10 above
            // the top.
            string s = CellsHelper.CellIndexToName(comment.Row, comment.Column);
            context.DrawString(s, font3, Brushes.Black, new PointF(bounds.Right - 40f, bounds.Y), stringFormat);
            context.DrawString(StringTable.xjd(-301428818), font, Brushes.Black, new PointF(bounds.Right - 15f, bounds.Y - 10f), stringFormat);
        }
        for (int i = 0; i < comment.ThreadedComments.Count; i++)
        {
            // X is reset on each pass so the 15-unit indent for entries after the first does not
            // build up; the first entry uses the full width.
            bounds.X = x;
            if (i != 0)
            {
                bounds.X += 15f;
                bounds.Width = width - 15f;
            }
            ThreadedComment threadedComment = comment.ThreadedComments[i];
            string text = threadedComment.Author.Name.Trim();
            // Author names longer than 18 characters are cut to 18 and given the same StringTable
            // suffix used for the header mark.
            if (text.Length > 18)
            {
                text = text.Substring(0, 18) + StringTable.xjd(-301428818);
            }
            if (!measureOnly)
            {
                context.DrawString(text, font, Brushes.Black, bounds, stringFormat);
            }
            // Y advances by the height measured within the current bounds size, so a name that
            // wraps pushes the notes further down.
            float y = bounds.Y;
            SizeF sizeF = TextMetrics.MeasureStringSize(text, font, bounds.Size, stringFormat);
            bounds.Y = y + sizeF.Height;
            if (!measureOnly)
            {
                context.DrawString(threadedComment.Notes, font2, Brushes.Black, bounds, stringFormat);
            }
            float y2 = bounds.Y;
            sizeF = TextMetrics.MeasureStringSize(threadedComment.Notes, font2, bounds.Size, stringFormat);
            bounds.Y = y2 + sizeF.Height;
            // The creation time is shown in local time. It is formatted with the short date
            // pattern, a StringTable separator and the short time pattern of the FormatSettings
            // reached through the comment's shape, in that settings object's culture.
            DateTime dateTime = threadedComment.CreatedTime.ToLocalTime();
            FormatSettings formatSettings = comment.CommentShape.ceja().cjet().Settings.ciwy().xoy();
            string s3 = NumberFormatter.FormatDateWith(dateTime, formatSettings.GetShortDatePattern() + StringTable.xjd(-301352415) + formatSettings.GetShortTimePattern(), formatSettings.GetCulture());
            if (!measureOnly)
            {
                context.DrawString(s3, font3, Brushes.Black, bounds, stringFormat);
            }
            float y3 = bounds.Y;
            sizeF = TextMetrics.MeasureStringSize(s3, font3, bounds.Size, stringFormat);
            bounds.Y = y3 + sizeF.Height;
        }
        // Width is the inset width plus the 24 removed by Inflate; height is the final Y plus the
        // 12-unit bottom margin.
        SizeF result = new SizeF(width + 24f, bounds.Y + 12f);
        stringFormat.Dispose();
        font.Dispose();
        font2.Dispose();
        font3.Dispose();
        return result;
    }

    /// <summary>
    /// Finds where a line through the center at the given angle meets the ellipse with radii
    /// radiusX and radiusY. Angles run from the left point: 0 gives (centerX - radiusX, centerY)
    /// and 180 gives the right point. 90 or -270 gives the top (smaller Y), and -90 or 270 gives
    /// the bottom.
    /// </summary>
    internal static PointF GetRectangleEdgePoint(float centerX, float centerY, float radiusX, float radiusY, float angle)
    {
        double x = 0.0;
        double y = 0.0;
        double remainder = angle % 180f;
        if (0.0 == remainder)
        {
            remainder = angle % 360f;
            if (0.0 == remainder)
            {
                x = (double)(centerX - radiusX);
                y = (double)centerY;
            }
            else
            {
                x = (double)(centerX + radiusX);
                y = (double)centerY;
            }
        }
        else
        {
            remainder = angle % 360f;
            if (90.0 == remainder || -270.0 == remainder)
            {
                x = (double)centerX;
                y = (double)(centerY - radiusY);
            }
            else if (-90.0 == remainder || 270.0 == remainder)
            {
                x = (double)centerX;
                y = (double)(centerY + radiusY);
            }
            else
            {
                // deltaX is the horizontal distance from the center to where a line of slope
                // tan(angle) crosses the ellipse, with one candidate on each side. The cosine test
                // keeps the right-hand candidate when cos(angle) matches its negative direction
                // ratio. With both radii 1, 45 degrees yields the upper-left point (center -
                // 0.707, center - 0.707), and 135 degrees yields the upper-right (center + 0.707,
                // center - 0.707).
                double radians = angle / 180f * Math.PI;
                double tangent = Math.Tan(radians);
                double deltaX = radiusX * radiusY / Math.Sqrt(radiusY * radiusY + radiusX * radiusX * tangent * tangent);
                double x1 = (double)centerX - deltaX;
                double y1 = (double)centerY - tangent * ((double)centerX - x1);
                double x2 = (double)centerX + deltaX;
                double y2 = (double)centerY - tangent * ((double)centerX - x2);
                double length = Math.Sqrt(((double)centerX - x1) * ((double)centerX - x1) + ((double)centerY - y1) * ((double)centerY - y1));
                double cosine = Math.Cos(radians);
                double ratio = ((double)centerX - x2) / length;
                remainder = cosine - ratio;
                if (remainder < 1E-10 && remainder > -1E-10)
                {
                    x = x2;
                    y = y2;
                }
                else
                {
                    x = x1;
                    y = y1;
                }
            }
        }
        return new PointF((float)x, (float)y);
    }

    /// <summary>
    /// Cubic Bezier in Bernstein form: t=0 returns start, t=1 returns end, and t=0.5 returns (start
    /// + 3*control1 + 3*control2 + end) / 8.
    /// </summary>
    internal static PointF EvaluateBezierPoint(float t, PointF start, PointF control1, PointF control2, PointF end)
    {
        float x = (1f - t) * (1f - t) * (1f - t) * start.X + 3f * (1f - t) * (1f - t) * t * control1.X + 3f * (1f - t) * t * t * control2.X + t * t * t * end.X;
        float y = (1f - t) * (1f - t) * (1f - t) * start.Y + 3f * (1f - t) * (1f - t) * t * control1.Y + 3f * (1f - t) * t * t * control2.Y + t * t * t * end.Y;
        return new PointF(x, y);
    }

    /// <summary>
    /// Treats the rectangle as an ellipse centered at the rectangle's center, with radii of half
    /// its width and half its height.
    /// </summary>
    internal static PointF GetEllipsePointInRect(RectangleF rect, float angle)
    {
        float x = rect.X + rect.Width / 2f;
        float y = rect.Y + rect.Height / 2f;
        return ArcMath.GetEllipsePointAtAngle(x, y, rect.Width / 2f, rect.Height / 2f, angle);
    }

    internal static PointF GetEllipsePointFromCenter(PointF center, float radiusX, float radiusY, float angle)
    {
        return ArcMath.GetEllipsePointAtAngle(center.X, center.Y, radiusX, radiusY, angle);
    }

    /// <summary>
    /// The angle is in degrees from the positive X axis toward positive Y, so 0 gives the right
    /// point and 90 gives (centerX, centerY + radiusY). GetRectangleEdgePoint instead maps 0 to the
    /// left and 90 to the top.
    /// </summary>
    internal static PointF GetEllipsePointAtAngle(float centerX, float centerY, float radiusX, float radiusY, float angle)
    {
        double radians = (double)angle * Math.PI / 180.0;
        return new PointF((float)((double)centerX + (double)radiusX * Math.Cos(radians)), (float)((double)centerY + (double)radiusY * Math.Sin(radians)));
    }

    /// <summary>
    /// The C# remainder keeps the sign of its left operand, so -30 stays -30 and is lifted to 330,
    /// and 725 becomes 5.
    /// </summary>
    internal static float NormalizeAngle(float angle)
    {
        angle %= 360f;
        if (angle < 0f)
        {
            angle += 360f;
        }
        return angle;
    }

    /// <summary>
    /// GetRotatedBounds passes angles already normalized to 0 to 360, and both bounds are
    /// inclusive. Clockwise, a start above end wraps through 0: start 300 and end 30 accept 350 and
    /// 10 but not 100. Counterclockwise the roles flip: start 30 and end 300 accept 10 and 350 but
    /// not 100.
    /// </summary>
    internal static bool IsAngleInRange(float angle, float start, float end, bool counterClockwise)
    {
        if (!counterClockwise)
        {
            if (start <= end)
            {
                return angle >= start && angle <= end;
            }
            return angle >= start || angle <= end;
        }
        else
        {
            if (start >= end)
            {
                return angle <= start && angle >= end;
            }
            return angle <= start || angle >= end;
        }
    }

    /// <summary>
    /// Boxes an elliptical arc rather than the full ellipse. The arc's two end points are always
    /// included, and each axis extreme at 0, 90, 180 or 270 degrees is added if the arc passes it,
    /// or in every case when the sweep is 360 or more. For radii 2 and 1 at the origin, start 0 and
    /// sweep 90 give a box from (0, 0) to (2, 1).
    /// </summary>
    internal static RectangleF GetRotatedBounds(PointF center, float radiusX, float radiusY, float startAngle, float sweepAngle)
    {
        ArrayList arrayList = new ArrayList();
        PointF startPoint = ArcMath.GetEllipsePointFromCenter(center, radiusX, radiusY, startAngle);
        PointF endPoint = ArcMath.GetEllipsePointFromCenter(center, radiusX, radiusY, startAngle + sweepAngle);
        arrayList.Add(startPoint);
        arrayList.Add(endPoint);
        float start = ArcMath.NormalizeAngle(startAngle);
        float end = ArcMath.NormalizeAngle(start + sweepAngle);
        // A negative sweep runs counterclockwise: start 0 with sweep -90 gives end 270, and
        // IsAngleInRange then accepts only the quadrant angles 0 and 270.
        bool counterClockwise = sweepAngle < 0f;
        foreach (float quadrantAngle in new float[]
        {
            0f,
            90f,
            180f,
            270f
        })
        {
            if (Math.Abs(sweepAngle) >= 360f || ArcMath.IsAngleInRange(quadrantAngle, start, end, counterClockwise))
            {
                arrayList.Add(ArcMath.GetEllipsePointFromCenter(center, radiusX, radiusY, quadrantAngle));
            }
        }
        return ArcMath.GetBoundingRectangle(arrayList);
    }

    internal static RectangleF GetRotatedRectangleBounds(RectangleF rect, float startAngle, float sweepAngle)
    {
        // The center and radii come from the rectangle the same way as in GetEllipsePointInRect.
        float radiusX = rect.Width / 2f;
        float radiusY = rect.Height / 2f;
        float x = rect.Left + radiusX;
        float y = rect.Top + radiusY;
        return ArcMath.GetRotatedBounds(new PointF(x, y), radiusX, radiusY, startAngle, sweepAngle);
    }

    /// <summary>
    /// A single point yields a zero-size rectangle at that point. An empty list leaves the
    /// infinities in place, giving X and Y of positive infinity and negative infinite width and
    /// height.
    /// </summary>
    internal static RectangleF GetBoundingRectangle(ArrayList points)
    {
        float minX = float.PositiveInfinity;
        float maxX = float.NegativeInfinity;
        float minY = float.PositiveInfinity;
        float maxY = float.NegativeInfinity;
        foreach (PointF pointF in points)
        {
            if (pointF.X < minX)
            {
                minX = pointF.X;
            }
            if (pointF.X > maxX)
            {
                maxX = pointF.X;
            }
            if (pointF.Y < minY)
            {
                minY = pointF.Y;
            }
            if (pointF.Y > maxY)
            {
                maxY = pointF.Y;
            }
        }
        return new RectangleF(minX, minY, maxX - minX, maxY - minY);
    }

    /// <summary>
    /// Adding 0.5 and casting truncates toward zero, so 2.5 gives 3, 2.4 gives 2 and -2.7 gives -2.
    /// A result at or below minimum returns minimum, so 0.3 with a minimum of 1 gives 1.
    /// </summary>
    internal static int RoundAtLeast(float value, int minimum)
    {
        int rounded = (int)(value + 0.5f);
        if (rounded <= minimum)
        {
            return minimum;
        }
        return rounded;
    }

    /// <summary>
    /// Builds the corners of a band of half-width offset around the segment, using the unit normal
    /// (-dy, dx) / length. The order is start plus normal, start minus normal, end plus normal, end
    /// minus normal. So (0, 0) to (10, 0) with offset 2 gives (0, 2), (0, -2), (10, 2), (10, -2). A
    /// zero-length segment throws ArgumentException because no normal exists.
    /// </summary>
    internal static PointF[] GetOffsetCorners(PointF start, PointF end, float offset)
    {
        float dx = end.X - start.X;
        float dy = end.Y - start.Y;
        float length = (float)Math.Sqrt((double)(dx * dx + dy * dy));
        if (length == 0f)
        {
            throw new ArgumentException(StringTable.xjd(-301428828));
        }
        float normalX = -dy / length;
        float normalY = dx / length;
        PointF pointF = new PointF(start.X + normalX * offset, start.Y + normalY * offset);
        PointF pointF2 = new PointF(start.X - normalX * offset, start.Y - normalY * offset);
        PointF pointF3 = new PointF(end.X + normalX * offset, end.Y + normalY * offset);
        PointF pointF4 = new PointF(end.X - normalX * offset, end.Y - normalY * offset);
        return new PointF[]
        {
            pointF,
            pointF2,
            pointF3,
            pointF4
        };
    }

    /// <summary>
    /// Compares the signs of the cross products of the line direction with each point's offset from
    /// origin. A point exactly on the line gives 0 and makes the result false. With origin (0, 0)
    /// and lineEnd (1, 0), the points (0, 1) and (5, 2) share a side, while (0, 1) and (0, -1) do
    /// not.
    /// </summary>
    internal static bool AreOnSameSide(PointF origin, PointF lineEnd, PointF first, PointF second)
    {
        PointF pointF = new PointF(lineEnd.X - origin.X, lineEnd.Y - origin.Y);
        PointF firstVector = new PointF(first.X - origin.X, first.Y - origin.Y);
        PointF secondVector = new PointF(second.X - origin.X, second.Y - origin.Y);
        float cross1 = ArcMath.CrossProduct(pointF, firstVector);
        float cross2 = ArcMath.CrossProduct(pointF, secondVector);
        return cross1 * cross2 > 0f;
    }

    /// <summary>
    /// The Z component of the 2D cross product; its sign shows which side of first the vector
    /// second lies on.
    /// </summary>
    internal static float CrossProduct(PointF first, PointF second)
    {
        return first.X * second.Y - first.Y * second.X;
    }

    /// <summary>
    /// Returns the smallest rectangle covering both inputs, including any gap between them; a
    /// zero-size rectangle still contributes its position.
    /// </summary>
    internal static RectangleF UnionRectangles(RectangleF first, RectangleF second)
    {
        float left = Math.Min(first.Left, second.Left);
        float top = Math.Min(first.Top, second.Top);
        float right = Math.Max(first.Right, second.Right);
        float bottom = Math.Max(first.Bottom, second.Bottom);
        return new RectangleF(left, top, right - left, bottom - top);
    }
}
