/*
 * Lays out and draws shape outlines and text for shape rendering. GetPen turns a ShapeLineFormat
 * into a pen with its color, dash pattern, compound stripes, line joins and arrowhead caps. The
 * text entry points, GetSizeOfText and DrawText, pick one of three layouts: stacked
 * (top-to-bottom) text, rich text through RichTextShape2007, or a single rotated string. The
 * sizing path follows the same branches as the drawing path. The stacked layout splits text on
 * runs of newlines and collects TextRecordInfo entries into a list. It then offsets or spaces
 * those entries for alignment and passes them to DrawingWord.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Drawing.Texts;
using System.Text.RegularExpressions;
using System.Drawing.Text;
using Aspose.Cells.Rendering;
namespace Aspose.Cells.Rendering
{
    internal partial struct UtilShape2007
    {
        /// <summary>
        /// Passes a null path, so a gradient line never gets a gradient brush here and falls back
        /// to a solid pen in the line's fore color.
        /// </summary>
        internal static GarmenixPen GetPen(ShapeLineFormat lineFormat)
        {
            return GetPen(lineFormat, null);
        }

        /// <summary>
        /// Each call builds a new converter; isShapeFill chooses which conversion the converter
        /// applies.
        /// </summary>
        private ColorBlackWhiteConvert CreateBlackWhiteConvert(bool isShapeFill)
        {
            return new ColorBlackWhiteConvert(isShapeFill);
        }
        /// <summary>
        /// The result is never null. A "no line" format yields a pen with Color.Empty, and every
        /// other path builds a pen and then layers dash, cap, compound and arrow settings onto it
        /// in that order.
        /// </summary>
        internal static GarmenixPen GetPen(ShapeLineFormat lineFormat, GraphicsPath path)
        {
            if (lineFormat.IsNoLine)
            {
                return new GarmenixPen(Color.Empty);
            }
            GarmenixPen pen = null;
            Color lineColor = lineFormat.ForeColor;
            // In black-and-white mode the color is mapped through a converter built with
            // isShapeFill set to false. This is the line variant; the shape's fill color is not
            // taken into account.
            if (lineFormat.IsWhiteBlack)
            {
                //do not support shape.FillColor.
                UtilShape2007 utilShape2007 = new UtilShape2007();
                lineColor = utilShape2007.CreateBlackWhiteConvert(false).Convert(lineColor);
            }
            // A non-zero Pattern gets a plain solid pen of the line's weight and skips the whole
            // dash-style switch below. Cap, compound and arrow settings still apply to it.
            if (lineFormat.Pattern != 0)
            {
                pen = new GarmenixPen(lineColor, (float)lineFormat.Weight);
            }
            else
            {
                // A gradient brush needs the path's bounds to lay out its colors, so the gradient
                // pen is only possible when a path is supplied.
                if (lineFormat.FillType == FillType.Gradient && path != null)
                {

                    Brush gradientBrush = lineFormat.GradientFill.GetBrush(path, null, false, 1.0f);
                    if (lineFormat.IsWhiteBlack)
                    {
                        gradientBrush = UtilShape2007.ConvertBrushToBlackWhite(gradientBrush, false);
                    }
                    pen = new GarmenixPen(gradientBrush, lineFormat.Weight);
                }
                else
                {
                    pen = new GarmenixPen(lineColor, (float)lineFormat.Weight);
                }
                // For the custom patterns, GDI+ reads each DashPattern entry as a multiple of the
                // pen width, alternating dash and gap. For example, {4, 3} on a 2-unit pen draws
                // 8-unit dashes with 6-unit gaps.
                switch (lineFormat.DashStyle)
                {
                    case LineDashStyleType.Solid:
                        pen.DashStyle = DashStyle.Solid;
                        break;
                    case LineDashStyleType.RoundDot:
                        pen.DashStyle = DashStyle.Dot;
                        pen.DashCap = DashCap.Round;
                        break;
                    case LineDashStyleType.SquareDot:
                        pen.DashStyle = DashStyle.Custom;
                        pen.DashPattern = new float[] { 3, 1 };
                        break;
                    case LineDashStyleType.Dash:
                        pen.DashStyle = DashStyle.Custom;
                        pen.DashPattern = new float[] { 4, 3 };
                        break;
                    case LineDashStyleType.DashDot:
                        pen.DashStyle = DashStyle.Custom;
                        pen.DashPattern = new float[] { 4, 3, 1, 3 };
                        break;
                    case LineDashStyleType.DashLongDash:
                        pen.DashStyle = DashStyle.Custom;
                        pen.DashPattern = new float[] { 8, 3 };
                        break;
                    case LineDashStyleType.DashLongDashDot:
                        pen.DashStyle = DashStyle.Custom;
                        pen.DashPattern = new float[] { 8, 3, 1, 3 };
                        break;
                    case LineDashStyleType.DashLongDashDotDot:
                        pen.DashStyle = DashStyle.Custom;
                        pen.DashPattern = new float[] { 8, 3, 1, 3, 1, 3 };
                        break;
                    // Each DashStop becomes one dash entry and one gap entry, both divided by
                    // 100000. A stop with DashLength 300000 and SpaceLength 100000 becomes {3, 1}.
                    // An empty DashStops collection yields an empty pattern array.
                    case LineDashStyleType.Custom:
                        pen.DashStyle = DashStyle.Custom;
                        float[] dashArray = new float[lineFormat.DashStops.Count * 2];
                        for (int i = 0; i < lineFormat.DashStops.Count; i++)
                        {
                            DashStop dashStop = lineFormat.DashStops[i] as DashStop;
                            dashArray[i * 2] = dashStop.DashLength / 100000f;
                            dashArray[i * 2 + 1] = dashStop.SpaceLength / 100000f;
                        }
                        pen.DashPattern = dashArray;
                        break;
                    default:
                        break;
                }
            }
            // A round cap here only rounds the dash ends. SetPenArrow rounds the line's two ends,
            // and only where no arrowhead is set.
            switch (lineFormat.LineCap)
            {
                case LineCapType.Round:
                    pen.DashCap = DashCap.Round;
                    break;
                default:
                    break;
            }
            // CompoundArray values are positions across the pen width, taken in pairs as drawn
            // stripes. ThinThick {0, 0.2, 0.4, 1} draws a thin stripe over the first fifth, leaves
            // a gap, then draws a thick stripe over the last three fifths. ThickBetweenThin gives
            // three stripes.
            switch (lineFormat.Compound)
            {
                case MsoLineStyle.ThinThin:
                    pen.CompoundArray = new float[] { 0f, 1.0f / 3, 2.0f / 3, 1 };
                    break;
                case MsoLineStyle.ThinThick:
                    pen.CompoundArray = new float[] { 0f, 1.0f / 5, 2.0f / 5, 1 };
                    break;
                case MsoLineStyle.ThickThin:
                    pen.CompoundArray = new float[] { 0f, 3.0f / 5, 4.0f / 5, 1 };
                    break;
                case MsoLineStyle.ThickBetweenThin:
                    pen.CompoundArray = new float[] { 0f, 1.0f / 6, 2.0f / 6, 4.0f / 6, 5.0f / 6, 1 };
                    break;
                default:
                    break;
            }
            // Arrowheads are set last, so a custom start or end cap replaces any plain cap on that
            // end.
            SetPenArrow(pen, lineFormat);
            return pen;
        }

        /// <summary>
        /// An arrowhead style of 0 means no head. Only in that case can a Round line cap round that
        /// end. The join type is mapped separately for every pen, and unknown join values leave the
        /// pen's default.
        /// </summary>
        private static void SetPenArrow(GarmenixPen pen, ShapeLineFormat lineFormat)
        {
            if (lineFormat.BeginheadStyle != 0)
            {
                GetCustomCap(pen, lineFormat.BeginheadStyle, lineFormat.BeginheadWidth, lineFormat.BeginheadLength, true, lineFormat);
            }
            else
            {
                if (lineFormat.LineCap == LineCapType.Round)
                {
                    pen.StartCap = LineCap.Round;
                }
            }
            if (lineFormat.EndheadStyle != 0)
            {
                GetCustomCap(pen, lineFormat.EndheadStyle, lineFormat.EndheadWidth, lineFormat.EndheadLength, false, lineFormat);
            }
            else
            {
                if (lineFormat.LineCap == LineCapType.Round)
                {
                    pen.EndCap = LineCap.Round;
                }
            }
            switch (lineFormat.LineJoin)
            {
                case LineJoinType.Bevel:
                    pen.LineJoin = LineJoin.Bevel;
                    break;
                case LineJoinType.Miter:
                    pen.LineJoin = LineJoin.Miter;
                    break;
                case LineJoinType.Round:
                    pen.LineJoin = LineJoin.Round;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The head size comes from GetLineCapHeadSize. Width and height are then used as the cap's
        /// extent across and along the line. Styles not listed in the switch leave the pen's cap
        /// unchanged.
        /// </summary>
        private static void GetCustomCap(GarmenixPen pen, ArrowheadStyleType headStyle, ArrowheadWidthType headWidth, ArrowheadLengthType headLength, bool isStart, ShapeLineFormat line)
        {
            SizeF headSize = GetLineCapHeadSize(headStyle, headWidth, headLength, line);
            float w = headSize.Width;
            float h = headSize.Height;
            AdjustableArrowCap cap;
            switch (headStyle)
            {
                case ArrowheadStyleType.Arrow:
                    // AdjustableArrowCap draws a filled triangle whose width and height are in
                    // pen-width units.
                    cap = new AdjustableArrowCap(w, h);
                    if (isStart)
                    {
                        pen.CustomStartCap = cap;
                    }
                    else
                    {
                        pen.CustomEndCap = cap;
                    }
                    break;
                // The diamond is built as a fill path centered on the line's end point. Its
                // corners sit at ±w/2 across and ±h/2 along the line.
                case ArrowheadStyleType.ArrowDiamond:
                    GraphicsPath diamondCap = new GraphicsPath();
                    PointF[] points = new PointF[4];
                    points[0] = new PointF(-w / 2, 0);
                    points[1] = new PointF(0, -h / 2);
                    points[2] = new PointF(w / 2, 0);
                    points[3] = new PointF(0, h / 2);
                    diamondCap.AddPolygon(points);
                    CustomLineCap cli = new GarmenixCustomLineCap(diamondCap, null);
                    if (isStart)
                    {
                        pen.CustomStartCap = cli;
                    }
                    else
                    {
                        pen.CustomEndCap = cli;
                    }
                    break;
                // The open arrow is a stroke path, not a fill, so it is drawn as two lines meeting
                // at the end point. Both dimensions are reduced by 1 first. A 3×3 head therefore
                // becomes lines from (1, -2) and (-1, -2) to the origin.
                case ArrowheadStyleType.ArrowOpen:
                    w--;
                    h--;
                    GraphicsPath openCap = new GraphicsPath();

                    openCap.AddLine(new PointF(w / 2, -h), new PointF(0, 0));
                    openCap.AddLine(new PointF(0, 0), new PointF(-w / 2, -h));
                    CustomLineCap clio = new GarmenixCustomLineCap(null, openCap);
                    // The miter join keeps the tip pointed where the two lines meet, and the round
                    // caps soften their open ends.
                    clio.StrokeJoin = LineJoin.Miter;
                    clio.SetStrokeCaps(LineCap.Round, LineCap.Round);
                    if (isStart)
                    {
                        pen.CustomStartCap = clio;
                    }
                    else
                    {
                        pen.CustomEndCap = clio;
                    }
                    break;
                // The ellipse fills a w×h box centered on the line's end point.
                case ArrowheadStyleType.ArrowOval:
                    GraphicsPath ovalCap = new GraphicsPath();
                    RectangleF re = new RectangleF(-w / 2, -h / 2, w, h);
                    ovalCap.AddEllipse(re);

                    CustomLineCap circLineCap = new GarmenixCustomLineCap(ovalCap, null);
                    if (isStart)
                    {
                        pen.CustomStartCap = circLineCap;
                    }
                    else
                    {
                        pen.CustomEndCap = circLineCap;
                    }
                    break;
                // Same triangle as Arrow, but a MiddleInset of 0.9 cuts deep into its back edge.
                // This gives the narrow stealth shape.
                case ArrowheadStyleType.ArrowStealth:
                    cap = new AdjustableArrowCap(w, h);
                    cap.MiddleInset = 0.9f;
                    if (isStart)
                    {
                        pen.CustomStartCap = cap;
                    }
                    else
                    {
                        pen.CustomEndCap = cap;
                    }
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Returns SizeF.Empty when no branch applies, for example when plain text is null, empty
        /// or exactly "\n". The graphics state is saved and restored because the measuring helpers
        /// may change transforms. The branch order matches DrawText, so measured and drawn layouts
        /// agree. Unlike DrawText, this method does not trim trailing whitespace from plain text.
        /// </summary>
        internal static SizeF GetSizeOfText(AbstractGraphics g, BaseShapeDrawing shape, RectangleF rect, string text,
              TextOrientationType textOrientation, Font font, Color fontColor,
              TextAlignmentType horizontalAlignment, TextAlignmentType verticalAlignment, TextDirectionType directoryType)
        {
            GraphicsState state = g.Save();
            SizeF size = SizeF.Empty;

            if (textOrientation == TextOrientationType.TopToBottom)
            {
                Size sz = GetStackedTextSize(g, shape.IsCallByPdf, text, font, new SizeF(rect.Width, rect.Height));
                size.Width = sz.Width;
                size.Height = sz.Height;
            }
            else if ((shape.CharsList.Count > 0 || horizontalAlignment == TextAlignmentType.Distributed)
                || horizontalAlignment == TextAlignmentType.Justify)
            {
                size = GetRichTextSize(g, shape, rect);
            }
            else if (!string.IsNullOrEmpty(text) && !text.Equals("\n"))
            {
                int angle = 0;
                switch (textOrientation)
                {
                    case TextOrientationType.ClockWise:
                        angle = -90;
                        break;
                    case TextOrientationType.CounterClockWise:
                        angle = 90;
                        break;
                    case TextOrientationType.NoRotation:
                        angle = 0;
                        break;
                    default:
                        angle = 0;
                        break;
                }
                // The shape's own text rotation is subtracted from the orientation angle.
                // ClockWise (-90) with a TextRotation of 30 gives -120.
                angle -= (int)shape.TextRotation;
                Size sz = GetStringSize(g, shape, new SizeF(rect.Width, rect.Height), text,
                    angle, font, fontColor, horizontalAlignment, verticalAlignment);
                size.Width = sz.Width;
                size.Height = sz.Height;
            }
            g.Restore(state);
            return size;
        }

        /// <summary>
        /// Draws nothing when both overflows clip and the rectangle is too thin (width ≤ 1) or has
        /// no height. Otherwise it saves state, turns on anti-aliasing, and dispatches like
        /// GetSizeOfText. It restores the state afterwards so callers keep their own transform and
        /// smoothing.
        /// </summary>
        internal static void DrawText(AbstractGraphics g, BaseShapeDrawing shape, RectangleF rect, string text,
             TextOrientationType textOrientation, Font font, Color fontColor,
             TextAlignmentType horizontalAlignment, TextAlignmentType verticalAlignment, TextDirectionType directoryType)
        {
            if (shape.SourceShape.TextVerticalOverflow == TextOverflowType.Clip
                && shape.SourceShape.TextHorizontalOverflow == TextOverflowType.Clip)
            {
                if (rect.Width <= 1 || rect.Height <= 0)
                {
                    return;
                }
            }
            GraphicsState state = g.Save();
            g.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            if (textOrientation == TextOrientationType.TopToBottom)
            {
                RenderStackedText(g, shape, rect, horizontalAlignment, verticalAlignment, directoryType);
            }
            else if ((shape.CharsList.Count > 0 || horizontalAlignment == TextAlignmentType.Distributed)
                || horizontalAlignment == TextAlignmentType.Justify)
            {
                DrawRichText(g, shape, rect);
            }
            else if (!string.IsNullOrEmpty(text) && !text.Equals("\n"))
            {
                // Trailing spaces and newlines are trimmed before drawing, so they cannot shift
                // the aligned position of the string.
                text = text.TrimEnd();
                int angle = 0;
                switch (textOrientation)
                {
                    case TextOrientationType.ClockWise:
                        angle = -90;
                        break;
                    case TextOrientationType.CounterClockWise:
                        angle = 90;
                        break;
                    case TextOrientationType.NoRotation:
                        angle = 0;
                        break;
                    default:
                        angle = 0;
                        break;
                }
                angle -= (int)shape.TextRotation;
                float pageScale = PageHelper.GetPageScale(shape.SourceShape.Worksheet, shape.IsExportShapeByRender);
                // When the page is scaled and the text wraps, the font is shrunk by the same
                // factor. A 12 pt font at page scale 2 is drawn at 6 pt.
                if (pageScale != 1 && shape.IsTextWrapped)
                {
                    font = new Font(font.FontFamily, font.Size / pageScale, font.Style, font.Unit);
                }
                DrawString(g, shape, rect, text, angle, font, fontColor, horizontalAlignment, verticalAlignment);
            }
            g.Restore(state);
        }

        /// <summary>
        /// Builds the alignment settings and a RichTextShape2007 over a rectangle rotated by the
        /// orientation angle, then renders. If CharsList is empty and the alignment is Distributed
        /// or Justify, it adds a single temporary run holding the whole text. That run is removed
        /// again afterwards, so the shape's list ends as it started.
        /// </summary>
        private static void DrawRichText(AbstractGraphics g, BaseShapeDrawing shape, RectangleF rect)
        {
            RichAlignment align = new RichAlignment();
            align.TextDirection = shape.TextDirection;
            align.TextHorizontalAlignment = GetStringAlignment(shape.TextHorizontalAlignment);
            align.TextOrientation = shape.TextOrientation;
            align.TextVerticalAlignment = GetStringAlignment(shape.TextVerticalAlignment);
            align.IsDistributed = (shape.TextHorizontalAlignment == TextAlignmentType.Distributed);
            align.IsJustify = (shape.TextHorizontalAlignment == TextAlignmentType.Justify);
            align.NumberOfColumns = shape.SourceShape.TextAlignment.NumberOfColumns;
            align.SpaceOfColumns = shape.SourceShape.TextAlignment.SpaceOfColumns;

            bool isTemp = false;
            if (shape.CharsList.Count == 0 && (shape.TextHorizontalAlignment == TextAlignmentType.Distributed
                 || shape.TextHorizontalAlignment == TextAlignmentType.Justify))
            {
                RichCharacter @char = new RichCharacter(shape.Text, shape.Font, shape.FontColor,
                    shape.FontEffect, RichTextType.Word, shape.TextHorizontalAlignment);
                @char.TextOptions = shape.TextOptions;
                shape.CharsList.Clear();
                shape.CharsList.Add(@char);
                isTemp = true;
            }

            int angle = 0;
            switch (shape.TextOrientation)
            {
                case TextOrientationType.ClockWise:
                    angle = -90;
                    break;
                case TextOrientationType.CounterClockWise:
                    angle = 90;
                    break;
                default:
                    angle = 0;
                    break;
            }
            // The layout rectangle is rotated only by the orientation angle. The extra
            // TextRotation is applied later, at Render, together with the orientation.
            RectangleF newRect = UtilShape2003.GetRotationRectFromOriginRect(rect, -angle);
            RichTextShape2007 shapeDrawing = new RichTextShape2007(g, shape.IsCallByPdf, newRect,
            align, shape.CharsList, shape.Font, shape.IsRtl, shape.IsInGroup, shape.AutoShapeType);
            shapeDrawing.TextVerticalOverflow = shape.SourceShape.TextVerticalOverflow;
            shapeDrawing.TextHorizontalOverflow = shape.SourceShape.TextHorizontalOverflow;
            shapeDrawing.IsTextWrap = shape.IsTextWrapped;
            shapeDrawing.AnchorCtr = shape.SourceShape.TextAlignment.TextHorizontalAlignment == TextAlignmentType.Center;
            shapeDrawing.TextVertType = shape.SourceShape.TextAlignment.TextVerticalType;
            shapeDrawing.IsAutoFit = shape.IsAutoFit;
            float pageScale = PageHelper.GetPageScale(shape.SourceShape.Worksheet, shape.IsExportShapeByRender);
            RichCharacter chars = null;
            // With a page scale other than 1 and wrapped text, the drawer is rebuilt with the same
            // settings and every run's font is divided by the scale. Each run's original size is
            // recorded in OriginalFontSize before the font is replaced.
            if (pageScale != 1 && shape.IsTextWrapped)
            {
                shapeDrawing = new RichTextShape2007(g, shape.IsCallByPdf, newRect,
                align, shape.CharsList, shape.Font, shape.IsRtl, shape.IsInGroup, shape.AutoShapeType);
                shapeDrawing.TextVerticalOverflow = shape.SourceShape.TextVerticalOverflow;
                shapeDrawing.TextHorizontalOverflow = shape.SourceShape.TextHorizontalOverflow;
                shapeDrawing.IsTextWrap = shape.IsTextWrapped;
                shapeDrawing.AnchorCtr = shape.SourceShape.TextAlignment.TextHorizontalAlignment == TextAlignmentType.Center;
                shapeDrawing.TextVertType = shape.SourceShape.TextAlignment.TextVerticalType;
                shapeDrawing.IsAutoFit = shape.IsAutoFit;
                for (int j = 0; j < shapeDrawing.CharsList.Count; j++)
                {
                    chars = shapeDrawing.CharsList[j] as RichCharacter;
                    chars.OriginalFontSize = chars.Font.Size;
                    float fontSize = chars.Font.Size / pageScale;
                    chars.Font = new Font(chars.Font.FontFamily, fontSize, chars.Font.Style, chars.Font.Unit);
                }
            }
            angle -= (int)shape.TextRotation;
            // The sign is flipped for Render. CounterClockWise (90) with no TextRotation renders
            // at -90.
            shapeDrawing.Render(-angle, shape.SourceShape.TextShapeType);

            if (isTemp)
            {
                shape.CharsList.Clear();
            }
        }

        /// <summary>
        /// Mirrors DrawRichText's setup, including the temporary single run for Distributed or
        /// Justify, but only calls Calculate. It returns the size of the computed text rectangle.
        /// Column settings, anchoring, autofit and page scaling are not applied here.
        /// </summary>
        private static SizeF GetRichTextSize(AbstractGraphics g, BaseShapeDrawing shape, RectangleF rect)
        {
            RichAlignment align = new RichAlignment();
            align.TextDirection = shape.TextDirection;
            align.TextHorizontalAlignment = GetStringAlignment(shape.TextHorizontalAlignment);
            align.TextOrientation = shape.TextOrientation;
            align.TextVerticalAlignment = GetStringAlignment(shape.TextVerticalAlignment);
            align.IsDistributed = (shape.TextHorizontalAlignment == TextAlignmentType.Distributed);
            align.IsJustify = (shape.TextHorizontalAlignment == TextAlignmentType.Justify);

            bool isTemp = false;
            if (shape.CharsList.Count == 0 && (shape.TextHorizontalAlignment == TextAlignmentType.Distributed
                || shape.TextHorizontalAlignment == TextAlignmentType.Justify))
            {
                RichCharacter @char = new RichCharacter(shape.Text, shape.Font, shape.FontColor,
                    shape.FontEffect, RichTextType.Word, shape.TextHorizontalAlignment);
                @char.TextOptions = shape.TextOptions;
                shape.CharsList.Clear();
                shape.CharsList.Add(@char);
                isTemp = true;
            }

            int angle = 0;
            switch (shape.TextOrientation)
            {
                case TextOrientationType.ClockWise:
                    angle = -90;
                    break;
                case TextOrientationType.CounterClockWise:
                    angle = 90;
                    break;
                default:
                    angle = 0;
                    break;
            }
            RectangleF newRect = UtilShape2003.GetRotationRectFromOriginRect(rect, -angle);
            RichTextShape2007 shapeDrawing = new RichTextShape2007(g, shape.IsCallByPdf, newRect,
            align, shape.CharsList, shape.Font, shape.IsRtl, shape.IsInGroup, shape.AutoShapeType);
            shapeDrawing.TextVerticalOverflow = shape.SourceShape.TextVerticalOverflow;
            shapeDrawing.TextHorizontalOverflow = shape.SourceShape.TextHorizontalOverflow;
            shapeDrawing.IsTextWrap = shape.IsTextWrapped;
            angle -= (int)shape.TextRotation;
            RectangleF newRc = shapeDrawing.Calculate(-angle);
            if (isTemp)
            {
                shape.CharsList.Clear();
            }
            return newRc.Size;
        }

        #region STACKED

        /// <summary>
        /// Stacked text is laid out one character under another, using the ceiling-rounded size of
        /// "H" as the character cell. Segments between newline runs go to HandlingText and each
        /// newline run goes to HandlingLineBreaks, all appending to textRecordInfoList and sharing
        /// the size array. Alignment offsets are then computed and DrawingWord paints the records
        /// with a solid brush, which is disposed afterwards.
        /// </summary>
        public static void RenderStackedText(AbstractGraphics g, bool isCallByPdf,
                                              string text, Font font, Color fontColor, RectangleF rect,
             TextAlignmentType horizontalAlignment, TextAlignmentType verticalAlignment,
             TextAlignmentType paragraphAlignment, TextDirectionType directoryType, bool isDoubleStrike)
        {
            SizeF charSize = g.MeasureString("H", font);
            charSize.Width = ToCeilingInt(charSize.Width);
            charSize.Height = ToCeilingInt(charSize.Height);
            text = text.TrimEnd();

            float left = rect.X;
            float top = rect.Y;
            float width = rect.Width;
            float height = rect.Height;

            float x = left;
            // Right-to-left text starts one character cell in from the right edge.
            if (directoryType == TextDirectionType.RightToLeft)
            {
                x = left + width - charSize.Width;
            }
            float y = top;

            float[] size = { y, x, charSize.Width, 0 }; //size[0]:distance from 0, [1]:?, [2]:char's width, [3]:?
            ArrayList textRecordInfoList = new ArrayList();
            // One match covers a whole run of consecutive newlines. With "ab\n\ncd" there is one
            // match at index 2 of length 2, so "ab" is handled, then the break, then "cd".
            Regex regex = new Regex(@"(\n){1,}");
            MatchCollection mlist = regex.Matches(text);

            // TrimEnd has removed trailing newlines, so the last match always ends before the end
            // of the text and the final segment is non-empty. A leading newline run has no segment
            // before it, which is why the first match checks Index != 0.
            if (mlist.Count > 0)
            {
                string defaultText1 = "";
                for (int i = 0; i < mlist.Count; i++)
                {
                    if (i == 0)
                    {
                        if (mlist[i].Index != 0)
                        {
                            defaultText1 = text.Substring(0, mlist[i].Index);
                            HandlingText(g, defaultText1, font, isCallByPdf, width, height, charSize, directoryType,
                                y, textRecordInfoList, paragraphAlignment, size);
                        }
                    }
                    else
                    {
                        defaultText1 = text.Substring(mlist[i - 1].Index + mlist[i - 1].Length,
                            mlist[i].Index - (mlist[i - 1].Index + mlist[i - 1].Length));
                        HandlingText(g, defaultText1, font, isCallByPdf, width, height, charSize, directoryType,
                            y, textRecordInfoList, paragraphAlignment, size);
                    }
                    HandlingLineBreaks(mlist[i], charSize, directoryType, y, textRecordInfoList, size);
                }
                defaultText1 = text.Substring(mlist[mlist.Count - 1].Index + mlist[mlist.Count - 1].Length,
                    text.Length - (mlist[mlist.Count - 1].Index + mlist[mlist.Count - 1].Length));
                HandlingText(g, defaultText1, font, isCallByPdf, width, height, charSize, directoryType,
                            y, textRecordInfoList, paragraphAlignment, size);
            }
            else
            {
                HandlingText(g, text, font, isCallByPdf, width, height, charSize, directoryType,
                y, textRecordInfoList, paragraphAlignment, size);
            }

            //Considering TextAlignment
            float w = 0;
            float top1 = 0;

            // Stacked text runs in columns, so vertical alignment moves the block sideways. With
            // width 100 and size[2] of 40, Bottom gives w = 60 and Center gives 30. For
            // right-to-left text the same cases give negative offsets, which move the block left.
            if (directoryType == TextDirectionType.RightToLeft)
            {
                if (verticalAlignment == TextAlignmentType.Bottom)
                {
                    w = size[2] - width;
                }
                else if (verticalAlignment == TextAlignmentType.Center)
                {
                    w = (size[2] - width) / 2;
                }
            }
            else
            {
                if (verticalAlignment == TextAlignmentType.Bottom)
                {
                    w = width - size[2];
                }
                else if (verticalAlignment == TextAlignmentType.Center)
                {
                    w = (width - size[2]) / 2;
                }
            }

            // Horizontal alignment moves the block down instead. With height 100 and size[3] of
            // 30, Right gives top1 = 70 and Center gives 35.
            if (horizontalAlignment == TextAlignmentType.Right)
            {
                top1 = height - size[3];
            }
            else if (horizontalAlignment == TextAlignmentType.Center)
            {
                top1 = (height - size[3]) / 2;
            }
            else if (horizontalAlignment == TextAlignmentType.Distributed)
            {
                bool hasLineBreak = false;
                int oldIndex = 0;
                TextRecordInfo tempRecordInfo = null;
                for (int i = 0; i < textRecordInfoList.Count; i++)
                {
                    TextRecordInfo recordInfo = (TextRecordInfo)textRecordInfoList[i];
                    if (i > 0)
                    {
                        if (recordInfo.top <= tempRecordInfo.top)
                        {
                            hasLineBreak = true;
                            i--;
                        }
                    }
                    tempRecordInfo = recordInfo;
                    // At the last record, that record is pinned to the bottom edge. The records
                    // from oldIndex on are stacked from the top with an equal gap, avg, between
                    // them. For height 100 and three 10-high records: avg = (100 - 10 - 10 - 10) /
                    // 2 = 35, giving tops at 0, 45 and 90 from the top.
                    if (i == textRecordInfoList.Count - 1)
                    {
                        float totalHeight = 0;
                        recordInfo = (TextRecordInfo)textRecordInfoList[i];
                        recordInfo.top = top + height - recordInfo.height;

                        for (int j = oldIndex + 1; j < i; j++)
                        {
                            recordInfo = (TextRecordInfo)textRecordInfoList[j];
                            totalHeight += recordInfo.height;
                        }
                        recordInfo = (TextRecordInfo)textRecordInfoList[i];
                        // The divisor is at least 2, so a group of only two records still gets a
                        // finite gap.
                        float avg = (height - totalHeight - recordInfo.height - ((TextRecordInfo)textRecordInfoList[oldIndex]).height) / System.Math.Max(2, (i - oldIndex));
                        y = top;
                        for (int j = oldIndex; j < i; j++)
                        {
                            recordInfo = (TextRecordInfo)textRecordInfoList[j];
                            recordInfo.top = y;
                            y = recordInfo.top + recordInfo.height + avg;
                        }
                    }
                    if (hasLineBreak)
                    {
                        hasLineBreak = false;
                        i++;
                        oldIndex = i;
                    }
                }
            }

            Brush textBrush = new SolidBrush(fontColor);
            DrawingWord(g, font, textBrush, charSize, textRecordInfoList, w, top1, isDoubleStrike);
            textBrush.Dispose();
        }

        /// <summary>
        /// Overload driven by the shape's own text, font and paragraphs. Each newline run picks up
        /// the paragraph with the same index, when one exists, and that paragraph's font settings
        /// are used for the following segment. paragraphs[0] is read unconditionally, so the text
        /// body needs at least one paragraph.
        /// </summary>
        public static void RenderStackedText(AbstractGraphics g, BaseShapeDrawing shape, RectangleF rect, TextAlignmentType horizontalAlignment,
               TextAlignmentType verticalAlignment, TextDirectionType directoryType)
        {
            bool isCallByPDF = shape.IsCallByPdf;
            Font font = shape.Font;
            SizeF charSize = g.MeasureString("H", font);
            charSize.Width = ToCeilingInt(charSize.Width);
            charSize.Height = ToCeilingInt(charSize.Height);
            string text = shape.Text.TrimEnd();

            float left = rect.X;
            float top = rect.Y;
            float width = rect.Width;
            float height = rect.Height;
            float x = left;
            if (directoryType == TextDirectionType.RightToLeft)
            {
                // Unlike the other overload, right-to-left text starts at the right edge itself,
                // and size[2] starts at 0 rather than one character width.
                x = left + width;
            }
            float y = top;

            float[] size = { y, x, 0, 0 }; //size[0]:distance from 0, [1]:?, [2]:all chars' width, [3]:?
            ArrayList textRecordInfoList = new ArrayList();
            Aspose.Cells.Drawing.Texts.TextParagraphCollection paragraphs = shape.SourceShape.TextBody.TextParagraphs;
            Regex regex = new Regex(@"(\n){1,}");
            MatchCollection mlist = regex.Matches(text);
            TextParagraph paragraph = shape.SourceShape.TextBody.FirstParagraph;
            TextAlignmentType paragraphAlignmentType = paragraphs[0].TextVerticalAlignment;

            if (mlist.Count > 0)
            {
                for (int i = 0; i < mlist.Count; i++)
                {
                    // When there are more newline runs than paragraphs, the last paragraph found
                    // keeps being reused for the remaining segments.
                    if (i < paragraphs.Count)
                    {
                        paragraph = paragraphs[i];
                        paragraphAlignmentType = paragraph.TextVerticalAlignment;
                    }
                    if (i == 0)
                    {
                        if (mlist[i].Index != 0)
                        {
                            HandlingStackedTextWithFontSettings(g, text, 0, mlist[i].Index, isCallByPDF, height,
                                charSize, directoryType, y, textRecordInfoList, shape.SourceShape.TextBody, paragraph, size,shape.SourceShape.IsTextWrapped);
                        }
                    }
                    else
                    {
                        HandlingStackedTextWithFontSettings(g, text, mlist[i - 1].Index + mlist[i - 1].Length, mlist[i].Index - (mlist[i - 1].Index + mlist[i - 1].Length), isCallByPDF, height,
                            charSize, directoryType, y, textRecordInfoList, shape.SourceShape.TextBody, paragraph, size, shape.SourceShape.IsTextWrapped);
                    }
                    HandlingLineBreaks(g, mlist[i], shape.SourceShape.TextBody, directoryType, y, textRecordInfoList, size);
                }
                HandlingStackedTextWithFontSettings(g, text, mlist[mlist.Count - 1].Index + mlist[mlist.Count - 1].Length,
                  text.Length - (mlist[mlist.Count - 1].Index + mlist[mlist.Count - 1].Length),
                    isCallByPDF, height, charSize, directoryType, y, textRecordInfoList, shape.SourceShape.TextBody, paragraph, size, shape.SourceShape.IsTextWrapped);
            }
            else
            {
                HandlingStackedTextWithFontSettings(g, text,0, text.Length, isCallByPDF, height,
                    charSize, directoryType, y, textRecordInfoList, shape.SourceShape.TextBody, paragraph, size, shape.SourceShape.IsTextWrapped);
            }

            // The paragraph passed here is the last one selected in the loop above. Its alignment
            // is used to adjust the collected records before the block offsets are computed.
            HandlingTextList(textRecordInfoList, directoryType, paragraph.AlignmentType, height, y, size);

            //Considering TextAlignment
            float w = 0;
            float top1 = 0;

            if (directoryType == TextDirectionType.RightToLeft)
            {
                if (verticalAlignment == TextAlignmentType.Bottom)
                {
                    w = size[2] - width;
                }
                else if (verticalAlignment == TextAlignmentType.Center)
                {
                    w = (size[2] - width) / 2;
                }
            }
            else
            {
                if (verticalAlignment == TextAlignmentType.Bottom)
                {
                    w = width - size[2];
                }
                else if (verticalAlignment == TextAlignmentType.Center)
                {
                    w = (width - size[2]) / 2;
                }
            }

            // Here the offsets are clamped: top1 stays 0 when the text is at least as tall as the
            // area. Center applies only when that last paragraph is left-aligned.
            if (horizontalAlignment == TextAlignmentType.Right)
            {
                if (height > size[3])
                    top1 = height - size[3];
            }
            else if (horizontalAlignment == TextAlignmentType.Center && paragraph.AlignmentType == TextAlignmentType.Left)
            {
                if (height > size[3]) top1 = (height - size[3]) / 2;
            }
            else if (horizontalAlignment == TextAlignmentType.Distributed)
            {
                bool hasLineBreak = false;
                int oldIndex = 0;
                TextRecordInfo tempRecordInfo = null;
                for (int i = 0; i < textRecordInfoList.Count; i++)
                {
                    TextRecordInfo recordInfo = (TextRecordInfo)textRecordInfoList[i];
                    if (i > 0)
                    {
                        if (recordInfo.top <= tempRecordInfo.top)
                        {
                            hasLineBreak = true;
                            i--;
                        }
                    }
                    tempRecordInfo = recordInfo;
                    if (i == textRecordInfoList.Count - 1)
                    {
                        float totalHeight = 0;
                        recordInfo = (TextRecordInfo)textRecordInfoList[i];
                        recordInfo.top = top + height - recordInfo.height;

                        for (int j = oldIndex + 1; j < i; j++)
                        {
                            recordInfo = (TextRecordInfo)textRecordInfoList[j];
                            totalHeight += recordInfo.height;
                        }
                        recordInfo = (TextRecordInfo)textRecordInfoList[i];
                        float avg = (height - totalHeight - recordInfo.height - ((TextRecordInfo)textRecordInfoList[oldIndex]).height) / System.Math.Max(2, (i - oldIndex));
                        y = top;
                        for (int j = oldIndex; j < i; j++)
                        {
                            recordInfo = (TextRecordInfo)textRecordInfoList[j];
                            recordInfo.top = y;
                            y = recordInfo.top + recordInfo.height + avg;
                        }
                    }
                    if (hasLineBreak)
                    {
                        hasLineBreak = false;
                        i++;
                        oldIndex = i;
                    }
                }
            }

            // No brush is passed; double strike comes from the source shape's font strike type.
            DrawingWord(g, font, null, charSize, textRecordInfoList, w, top1, shape.SourceShape.Font.StrikeType == TextStrikeType.Double);
        }
        #endregion
    }
}
