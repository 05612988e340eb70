/*
 * Turns a worksheet shape into a ShapeShape2007 render description, then renders that description
 * to an image file, a stream, a Bitmap or a GarmenixCanvas. Chart shapes skip the converter and
 * are passed to their embedded chart's own renderer. For other shapes the entry points call
 * ToDisplayShape, build a ShapeShape2007 from GetShapeType, fill it with SetShape, run Check, and
 * create a surface through GraphicsFactory whose SaveImage or GetBitmap produces the output.
 * SetShape recurses through group members in z-order and calls the Set* helpers for text, fill,
 * line, arrows, paths, adjust values, shadow and control state. Text runs go through SetTxo and
 * GetRichTextList, which share bullet-numbering state through stacks and ref parameters.
 */
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.ActiveXControls;
using Aspose.Cells.Drawing.Equations;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Ods.DataInfo;
using Aspose.Cells.PdfFD;
using Aspose.Cells.TextureDevelop;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;

namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Every member is static and the class has no fields. Calls only share state through the Shape
    /// and ShapeShape2007 objects passed in, including the one-shot flags that SetShape clears on
    /// the source shape.
    /// </summary>
    internal class ShapesToImageShape2007
    {
        /// <summary>
        /// Returns the rectangle a shape would occupy when rendered. Charts report their chart
        /// object's Left, Top, Width and Height as they are. Other shapes are converted with
        /// SetShape using null options, which SetShape swaps for defaults, and are then measured by
        /// CalculatePDF. Unlike the image paths, this method neither calls ToDisplayShape nor
        /// resets X and Y, so the rectangle keeps the position SetShape assigned.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXDetachLocalMemberReturn]
        internal static System.Drawing.RectangleF Calculate(Shape source)
        {
            // The cast relies on a shape of drawing type Chart being a ChartShape; any other
            // object of that type would make the cast throw.
            if (source.MsoDrawingType == MsoDrawingType.Chart)
            {
                Aspose.Cells.Charts.Chart chart = ((ChartShape)source).Embedded;
                return new System.Drawing.RectangleF((float)chart.ChartObject.Left, (float)chart.ChartObject.Top, (float)chart.ChartObject.Width, (float)chart.ChartObject.Height);
            }
            // The render type is fixed here, before SetShape fills the object in. SetShape stops
            // right after attaching the text frame when this type is None.
            ShapeShape2007 sh = new ShapeShape2007(GetShapeType(source.MsoDrawingType));
            SetShape(source, sh, null);
            // CalculatePDF has to run before ActualRectPDF is read, because that property holds
            // the result of the calculation.
            sh.CalculatePDF();
            return sh.ActualRectPDF;
        }

        /// <summary>
        /// Renders one shape into the caller's stream in options.ImageType and returns the point at
        /// which the image belongs. Charts render themselves and report (0,0). For other shapes, X
        /// and Y are not reset here as they are in the ToImage overloads. The returned point is
        /// therefore the position SetShape computed: sheet Left and Top for a top-level shape, or
        /// the ToXY offset for a grouped one. PointF.Empty is also (0,0), so a rejected shape
        /// cannot be told apart from one placed at the origin.
        /// </summary>
        internal static System.Drawing.PointF ToImageInternal(System.IO.Stream stream, ImageOrPrintOptions options, Shape source)
        {
            if (source.MsoDrawingType == MsoDrawingType.Chart)
            {
                Aspose.Cells.Charts.Chart chart = ((ChartShape)source).Embedded;
                chart.ToImage(stream, options);
                return new System.Drawing.PointF(0, 0);
            }
            // ToDisplayShape may return a different shape from the one passed in. The returned
            // shape, not the original, drives the type lookup and the conversion below.
            source = source.ToDisplayShape();
            ShapeShape2007 sh = new ShapeShape2007(GetShapeType(source.MsoDrawingType));
            SetShape(source, sh, options);
            // Check validates the converted shape before any graphics surface is allocated. When
            // it fails, nothing is written to the stream.
            if (!sh.Check())
            {
                return System.Drawing.PointF.Empty;
            }
            // The output format comes from the options here, unlike the file overload, which reads
            // it from the file extension.
            ImageType iType = options.ImageType;
            AbstractGraphics g = GetGraphics(source, sh, stream, iType, options);
            if (g != null)
            {
                // SaveImage writes into the stream that was handed to GetGraphics. The returned
                // offset comes from the converted shape, not from the image.
                g.SaveImage();
                return new System.Drawing.PointF(sh.X, sh.Y);
            }
            return System.Drawing.PointF.Empty;
        }
        /// <summary>
        /// Renders a shape to a file path. The image format comes from the file extension through
        /// ParseImageFormat, with Bmp passed as the default, so options.ImageType is ignored on
        /// this path. Charts write the file themselves through their own ToImage.
        /// </summary>
        internal static void ToImage(string imageFile, ImageOrPrintOptions options, Shape source)
        {
            if (source.MsoDrawingType == MsoDrawingType.Chart)
            {
                Aspose.Cells.Charts.Chart chart = ((ChartShape)source).Embedded;
                chart.ToImage(imageFile, options);
                return;
            }
            source = source.ToDisplayShape();
            ShapeShape2007 sh = new ShapeShape2007(GetShapeType(source.MsoDrawingType));
            SetShape(source, sh, options);
            // Unless the converted shape reports being inside a group, its position is reset to
            // (0,0). Drawing then starts at the image's top-left corner instead of at the sheet
            // position SetShape copied in.
            if (!sh.IsInGroup)
            {
                sh.X = 0;
                sh.Y = 0;
            }
            // The check runs before the file is opened, so a rejected shape leaves no file behind.
            if (!sh.Check())
            {
                return;
            }
            ImageType iType = ImageType.Bmp;
            iType = UtilDrawing.ParseImageFormat(System.IO.Path.GetExtension(imageFile), iType);
            // FileMode.Create creates the file or truncates an existing one. The using block
            // closes the stream even if rendering throws.
            using (System.IO.FileStream stream = new System.IO.FileStream(imageFile, System.IO.FileMode.Create))
            {
                AbstractGraphics g = GetGraphics(source, sh, stream, iType, options);
                if (g != null)
                {
                    g.SaveImage();
                }
            }
        }

        /// <summary>
        /// Stream counterpart of the file overload. It takes the format from options.ImageType and
        /// returns quietly when ToDisplayShape yields null; the other entry points do not make that
        /// null check.
        /// </summary>
        internal static void ToImage(System.IO.Stream stream, ImageOrPrintOptions options, Shape source)
        {
            if (source.MsoDrawingType == MsoDrawingType.Chart)
            {
                Aspose.Cells.Charts.Chart chart = ((ChartShape)source).Embedded;
                chart.ToImage(stream, options);
                return;
            }
            source = source.ToDisplayShape();
            if (source == null)
            {
                return;
            }
            ShapeShape2007 sh = new ShapeShape2007(GetShapeType(source.MsoDrawingType));
            SetShape(source, sh, options);
            // Same origin reset as the file overload: a top-level shape is drawn from (0,0) of the
            // image.
            if (!sh.IsInGroup)
            {
                sh.X = 0;
                sh.Y = 0;
            }
            if (!sh.Check())
            {
                return;
            }
            ImageType iType = options.ImageType;
            AbstractGraphics g = GetGraphics(source, sh, stream, iType, options);
            if (g != null)
            {
                g.SaveImage();
            }
        }

        /// <summary>
        /// Returns an in-memory Bitmap instead of writing to a destination. GetGraphics gets a null
        /// stream and the Bmp format, and GetBitmap supplies the result. Null is returned when
        /// Check fails or no graphics are created; a chart returns whatever its own ToImage gives.
        /// </summary>
        internal static System.Drawing.Bitmap ToImage(ImageOrPrintOptions options, Shape source)
        {
            if (source.MsoDrawingType == MsoDrawingType.Chart)
            {
                Aspose.Cells.Charts.Chart chart = ((ChartShape)source).Embedded;
                return chart.ToImage(options);
            }
            source = source.ToDisplayShape();
            ShapeShape2007 sh = new ShapeShape2007(GetShapeType(source.MsoDrawingType));
            SetShape(source, sh, options);
            if (!sh.IsInGroup)
            {
                sh.X = 0;
                sh.Y = 0;
            }
            if (!sh.Check())
            {
                return null;
            }
            ImageType iType = ImageType.Bmp;
            // A null save stream tells the graphics layer there is no output target; only
            // GetBitmap is used afterwards.
            AbstractGraphics g = GetGraphics(source, sh, null, iType, options);
            if (g != null)
            {
                System.Drawing.Bitmap bmp = g.GetBitmap();
                return bmp;
            }
            return null;
        }

        /// <summary>
        /// Builds a GarmenixCanvas for the shape. Charts get a fresh ImageOrPrintOptions that
        /// carries only the caller's WarningCallback, so no other caller setting reaches chart
        /// rendering. Other shapes are converted with null options, which SetShape replaces with
        /// defaults, and are drawn by a GarmenixGraphics sized to the shape's ActualRect. The
        /// caller's options are still used to build the text handler. A shape that fails Check
        /// yields an empty canvas, never null.
        /// </summary>
        internal static GarmenixCanvas ToGarmenixCanvas(Shape source, bool isBlackAndWhite, ImageOrPrintOptions options)
        {
            if (source.MsoDrawingType == MsoDrawingType.Chart)
            {
                Aspose.Cells.Charts.Chart chart = ((ChartShape)source).Embedded;
                ImageOrPrintOptions dOptions = new ImageOrPrintOptions();
                dOptions.WarningCallback = options.WarningCallback;
                return chart.ToGarmenixCanvas(isBlackAndWhite, dOptions);
            }

            {
                source = source.ToDisplayShape();
                ShapeShape2007 shape2007 = new ShapeShape2007(GetShapeType(source.MsoDrawingType));
                SetShape(source, shape2007, null);

                if (!shape2007.IsInGroup)
                {
                    shape2007.X = 0;
                    shape2007.Y = 0;
                }
                if (!shape2007.Check())
                {
                    // An empty canvas rather than null lets callers process a shape with no
                    // drawable size without a null check.
                    return new GarmenixCanvas();
                }
                // ActualRect, not ActualRectPDF, sizes the canvas, so it matches the image paths
                // rather than Calculate.
                System.Drawing.SizeF size = shape2007.ActualRect.Size;
                int it = GraphicsFactory.GarmenixGraphcis;
                // Each side is rounded up, so a 10.2 x 4.7 shape gets an 11 x 5 surface and no
                // edge pixel is lost. No size cap is applied here, unlike in GetGraphics.
                GarmenixGraphics ag = (GarmenixGraphics)GraphicsFactory.CreateGraphics(it, (int)(System.Math.Ceiling(size.Width)), (int)(System.Math.Ceiling(size.Height)),
                    System.Drawing.Imaging.ImageFormat.Bmp, null, null, shape2007, options.GetTextHandler(source.Worksheet.Workbook.Worksheets.DefaultFont.Name));
                return ag.ToGarmenixCanvas();
            }
        }
        /// <summary>
        /// Returns a new bitmap of the same size with the source drawn on it, rotated by the given
        /// degrees about its centre. The canvas is not enlarged, so corners that rotate out of the
        /// original bounds are cut off, and areas left uncovered keep the new bitmap's transparent
        /// background. The centre is computed with integer halves, so a 101-pixel-wide image pivots
        /// at x 50.
        /// </summary>
        private static System.Drawing.Bitmap GroupRotation(System.Drawing.Bitmap userimage, float rotation)
        {
            System.Drawing.Bitmap transformBmp = new System.Drawing.Bitmap(userimage.Width, userimage.Height);
            System.Drawing.Graphics grp = System.Drawing.Graphics.FromImage(transformBmp);
            System.Drawing.PointF point = new System.Drawing.PointF((float)(userimage.Width / 2), (float)(userimage.Height / 2));

            // Translate, rotate, then translate back: this order makes the rotation pivot on the
            // centre point instead of the top-left origin.
            grp.TranslateTransform(point.X, point.Y);
            grp.RotateTransform(rotation);
            grp.TranslateTransform(-point.X, -point.Y);

            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, transformBmp.Width, transformBmp.Height);
            grp.DrawImage(userimage, rect);
            // The transform is reset after drawing so nothing else drawn through this Graphics
            // object inherits the rotation.
            grp.ResetTransform();

            return transformBmp;
        }
        /// <summary>
        /// Creates the native graphics surface that draws dest. Its size comes from
        /// dest.ActualRect, rounded up to whole pixels. The options are dereferenced for the text
        /// handler, so this method needs a non-null options object. The text handler is keyed on
        /// the workbook's default font name.
        /// </summary>
        private static AbstractGraphics GetGraphics(Shape source, ShapeShape2007 dest, System.IO.Stream saveStream, ImageType imageFormat, ImageOrPrintOptions options)
        {
            int it = GraphicsFactory.NativeGraphics;
            SizeF size = dest.ActualRect.Size;
            float width = size.Width;
            float height = size.Height;
            // Large sizes are capped. When both sides exceed 20000, both become 20000, so 25000 x
            // 25000 becomes 20000 x 20000. Otherwise only a width above 32000 is capped: 40000 x
            // 100 becomes 32000 x 100, while 25000 x 10000 is left unchanged.
            if (width > 20000 && height > 20000)
            {
                width = 20000;
                height = 20000;
            }
            else
                if (width > 32000)
                {
                    width = 32000;
                }

            AbstractGraphics g = GraphicsFactory.CreateGraphics(it, (int)(System.Math.Ceiling(width)), (int)(System.Math.Ceiling(height)),
                ImageHelper.ImageTypeToImageFormat(imageFormat), options, saveStream, dest, options.GetTextHandler(source.Worksheet.Workbook.Worksheets.DefaultFont.Name));

            return g;
        }

        /// <summary>
        /// Computes a grouped shape's position in pixels. It walks up through the parent containers
        /// and, at each level, adds the shape's relative scale times the container's size. For
        /// example, x scale 0.25 inside a 400-wide group adds 100; if that group sits at x scale
        /// 0.5 in an 800-wide outer group, 400 more is added, giving 500. The walk stops at the
        /// outermost group, whose own sheet position is not added.
        /// </summary>
        private static float[] ToXY(Shape source)
        {
            float x = 0f;
            float y = 0f;
            Shape shape = source;
            while (shape.IsInGroup || shape.IsInChart)
            {
                Shape group;
                // Inside a chart, a group whose parent is a ShapeCollection has no Shape parent.
                // The chart object of the collection's chart is used as its container instead.
                if (shape.IsInChart && shape.IsGroup && shape.ShapeParent is ShapeCollection)
                {
                    group = ((Chart)((ShapeCollection)shape.ShapeParent).Parent).ChartObject;
                }
                else
                {
                    group = (Shape)shape.ShapeParent;
                }
                // For a container rotated into the 45 to 135 degree band, the x scale is
                // multiplied by the container's height and the y scale by its width, which swaps
                // the two dimensions.
                if (group.IsRotation45_135)
                {
                    x += shape.GetRelavtiveXYScale(true) * group.Height;
                    y += shape.GetRelavtiveXYScale(false) * group.Width;
                }
                else
                {
                    x += shape.GetRelavtiveXYScale(true) * group.Width;
                    y += shape.GetRelavtiveXYScale(false) * group.Height;
                }
                shape = group;
                // Reaching a ChartShape ends the walk, so positions inside a chart are measured
                // from the chart and go no further out.
                if (shape is ChartShape)
                {
                    break;
                }
            }
            // A straight connector in a group whose summed y is negative gets a vertical
            // correction. Its height as implied by its group scale (GetWHScale(false) times the
            // group height) has its own Height subtracted, and half of the difference is added to
            // y. A scaled height of 40 against a Height of 10 moves y down by 15.
            if (y < 0 && source.IsInGroup && source.Type == AutoShapeType.StraightConnector)
            {
                Shape group = (Shape)source.ShapeParent;
                float width = (float)(source.GetWHScale(false) * group.Height);
                y += (width - source.Height) / 2f;
            }
            return new float[] { x, y };
        }

        /// <summary>
        /// Shifts the origin of some top-level shapes that are rotated into the 45 to 135 degree
        /// band. The affected shapes are lines, straight connectors, snipped-corner and rounded
        /// rectangles, left braces and the four block arrows, plus plain rectangles inside charts;
        /// grouped shapes are never shifted. For a shape 100 wide and 40 high the difference is 60,
        /// so X grows by 30 and Y shrinks by 30; a taller shape moves the other way. Integer
        /// halving drops the remainder, so a difference of 61 still shifts by 30.
        /// </summary>
        private static void ChangePosForRotion(Shape source, ShapeShape2007 dest)
        {
            bool needChange = false;
            if (!source.IsInGroup)
            {
                if (source.Type == AutoShapeType.Line || source.Type == AutoShapeType.StraightConnector
                    || source.Type == AutoShapeType.SnipSameSideCornerRectangle || source.Type == AutoShapeType.RoundedRectangle
                    || source.Type == AutoShapeType.LeftBrace || source.Type == AutoShapeType.RightArrow
                    || source.Type == AutoShapeType.DownArrow || source.Type == AutoShapeType.LeftArrow
                    || source.Type == AutoShapeType.UpArrow)
                {
                    needChange = true;
                }

                if (source.IsInChart && source.Type == AutoShapeType.Rectangle)
                {
                    needChange = true;
                }
            }
            if (needChange)
            {
                int width = source.Width;
                int height = source.Height;
                // Square shapes give a distance of 0, so the shift has no effect on them even when
                // they qualify.
                int distance = Math.Abs(width - height);
                if (width > height)
                {
                    if (source.IsRotation45_135)
                    {
                        dest.X += distance / 2;
                        dest.Y -= distance / 2;
                    }
                }
                else
                {
                    if (source.IsRotation45_135)
                    {

                        dest.X -= distance / 2;
                        dest.Y += distance / 2;
                    }
                }
            }
        }

        /// <summary>
        /// Copies everything the renderer needs from a worksheet shape into dest: text-frame
        /// margins, the smart text rectangle, position and size, data specific to the drawing type,
        /// line style, fill, borders, flips and ActiveX state. It returns early, leaving dest
        /// partly filled, when the render type is None, when a hidden shape is not a printable
        /// threaded comment, or when CheckShape rejects the size. Groups recurse into their
        /// members. Null options are replaced by a default instance, which is why Calculate and
        /// ToGarmenixCanvas can pass null.
        /// </summary>
        internal static void SetShape(Shape source, ShapeShape2007 dest, ImageOrPrintOptions options)
        {
            if (options == null)
            {
                options = new ImageOrPrintOptions();
            }
            // Margins are set first, so every dest gets a TextFrame, including dests that are
            // later abandoned by an early return.
            Aspose.Cells.Drawing.Texts.ShapeTextAlignment sta = source.TextBody.TextAlignment;
            ShapeTextFrame stf = new ShapeTextFrame();
            dest.SourceShape = source;
            dest.OdsGeometry = source.m_OdsGeomotry;
            // With auto margins on a shape flagged Is07In03, a single offset derived from the font
            // size replaces the stored insets. Left alignment, or Top alignment without
            // top-to-bottom text, sets left and right margins. Top alignment with top-to-bottom
            // text reaches the second branch and also sets a top margin. Right alignment sets only
            // the right margin.
            if (sta.IsAutoMargin && source.Is07In03)
            {
                float margin = UtilShape2003.GetTextOffSetWidth(source.Font.Size);
                if (
                    (
                     source.TextBody.DisplayTextHorizontalAlignment == TextAlignmentType.Left
                     || source.TextBody.DisplayTextHorizontalAlignment == TextAlignmentType.Top
                    )
                    && !(source.TextOrientationType == TextOrientationType.TopToBottom)
                   )
                {
                    stf.LeftMargin = margin;
                    stf.RightMargin = margin;
                }
                else if (
                      source.TextBody.DisplayTextHorizontalAlignment == TextAlignmentType.Top
                        )
                {
                    stf.LeftMargin = margin;
                    stf.RightMargin = margin;
                    stf.TopMargin = margin;
                }
                else
                    if (source.TextBody.DisplayTextHorizontalAlignment == TextAlignmentType.Right)
                    {
                        stf.RightMargin = margin;
                    }
                    else
                    {
                        // Any other alignment under auto margins uses the stored point insets,
                        // converted the same way as in the normal branch below.
                        stf.LeftMargin = (int)(sta.LeftMarginPt * UnitHelper.DPI / 72.0);
                        stf.TopMargin = (int)(sta.TopMarginPt * UnitHelper.DPI / 72.0);
                        stf.RightMargin = (int)(sta.RightMarginPt * UnitHelper.DPI / 72.0);
                        stf.BottomMargin = (int)(sta.BottomMarginPt * UnitHelper.DPI / 72.0);
                    }
            }
            else
            {
                // Each stored inset in points is turned into pixels by multiplying by DPI/72 and
                // truncating. At 96 DPI a 7.2 pt inset gives 9.6, which is stored as 9.
                stf.LeftMargin = (int)(sta.LeftMarginPt * UnitHelper.DPI / 72.0);
                stf.TopMargin = (int)(sta.TopMarginPt * UnitHelper.DPI / 72.0);
                stf.RightMargin = (int)(sta.RightMarginPt * UnitHelper.DPI / 72.0);
                stf.BottomMargin = (int)(sta.BottomMarginPt * UnitHelper.DPI / 72.0);

            }
            dest.TextFrame = stf;
            // A stored text transform holds x, y, width and height in EMUs, which are converted to
            // pixels. For a grouped shape, the parent's ToXY offset is added to x and y so the
            // text rectangle uses the same group-relative origin as the shape.
            double[] smartTextRect = source.TextBody.m_txXfrm;
            if (smartTextRect != null)
            {
                float[] floatXY = new float[2];
                if (source.IsInGroup)
                {
                    floatXY = ToXY((Shape)source.ShapeParent);
                }
                dest.SmartTextRect = new RectangleF((float)UnitHelper.EmuToPx(smartTextRect[0]) + floatXY[0], (float)UnitHelper.EmuToPx(smartTextRect[1]) + floatXY[1],
                    (float)UnitHelper.EmuToPx(smartTextRect[2]), (float)UnitHelper.EmuToPx(smartTextRect[3]));
            }
            // A None render type needs no geometry or styling, so conversion ends once the text
            // frame and text rectangle are attached.
            if (dest.Type == ShapeType.None)
            {
                return;
            }
            // Hidden shapes are dropped, with one exception. A threaded comment on a sheet that
            // prints comments together with threaded comments falls through the empty branch and
            // is rendered.
            if (source.IsHidden)
            {
                CommentShape comment = source as CommentShape;
                if (comment != null && comment.Comment.IsThreadedComment && source.Worksheet.InnerPageSetup.PrintComments == PrintCommentsType.PrintWithThreadedComments)
                {
                }
                else
                {
                    return;
                }
            }
            // GetXfrm is evaluated at the current rotation. Entries 2 and 3 later become a
            // top-level shape's width and height, and entries 4 and 5 are the values CheckShape
            // tests.
            float[] xfrm = source.GetXfrm(source.RotationAngle);
            if (!CheckShape(source, xfrm[4], xfrm[5]))
            {
                return;
            }
            // Top-level shapes take their sheet Left and Top; grouped shapes take the offset
            // summed by ToXY. ChangePosForRotion has to run after this assignment because it
            // adjusts these same values.
            if (!source.IsInGroup)
            {
                dest.X = source.Left;
                dest.Y = source.Top;
            }
            else
            {
                float[] xy = ToXY(source);
                dest.X = xy[0];
                dest.Y = xy[1];
            }
            ChangePosForRotion(source, dest);
            // Grouped shapes keep their own Width and Height, while top-level shapes take the size
            // from the rotated transform.
            if (!source.IsInGroup)
            {
                dest.Width = xfrm[2];
                dest.Height = xfrm[3];
            }
            else
            {
                dest.Width = source.Width;
                dest.Height = source.Height;
            }
            dest.IsInChart = source.IsInChart;
            dest.AutoShapeType = source.AutoShapeType;
            dest.IsTiling = source.IsTiling;
            // The displaying outline is read once and shared by SetArrow inside the switch and by
            // SetBorders after it.
            LineFormat lf = source.GetInnerOutline(OpType.Displaying, false);
            switch (source.MsoDrawingType)
            {
                // Group members are first ordered by z-order with an insertion sort. Lower values
                // come first in GroupShapeList, and members with equal z-order keep their
                // encounter order because the comparison is strict. Members whose display shape is
                // null are dropped. The comparison reads the z-order of the grouped shape, while
                // its display shape is what gets stored; z-orders 3, 1, 2 end up as 1, 2, 3.
                case MsoDrawingType.Group:
                    GroupShape group = (GroupShape)(object)source;
                    ArrayList groupSortArray = new ArrayList();
                    foreach (Shape shp in group.GetGroupedShapes())
                    {
                        Shape shape = shp.ToDisplayShape();
                        if (shape == null)continue;
                        if (groupSortArray.Count == 0)
                        {
                            groupSortArray.Add(shape);
                        }
                        else
                        {
                            bool isAdded = false;
                            for (int i = 0; i < groupSortArray.Count; i++)
                            {
                                Shape temp = (Shape)groupSortArray[i];
                                if (temp.ZOrderPosition > shp.ZOrderPosition)
                                {
                                    groupSortArray.Insert(i, shape);
                                    isAdded = true;
                                    break;
                                }
                            }
                            if (!isAdded)
                            {
                                groupSortArray.Add(shape);
                            }
                        }
                    }
                    // The group's own rotation is set before its members are converted, so it is
                    // already on dest when each child is linked to it as Parent.
                    SetRotation(source, dest);
                    // Members receive a copy of the options, so the change on the next line stays
                    // inside this group and the caller's options are not modified.
                    ImageOrPrintOptions options2 = options.GetCopy();
                    options2.IsUpdateShapeSelectedValue = false;//这个值在Group内部不能为True
                    for (int i = 0; i < groupSortArray.Count; i++)
                    {

                        Shape subShape = (Shape)groupSortArray[i];
                        // Each member inherits the group's export flag before recursing. This has
                        // to happen here, because the group's own flag is cleared near the end of
                        // this method, after the loop.
                        subShape.IsExportShapeByRender = source.IsExportShapeByRender;
                        ShapeShape2007 childDest = new ShapeShape2007(GetShapeType(subShape.MsoDrawingType));
                        childDest.Parent = dest;
                        childDest.IsInGroup = true;

                        // Chart members are flagged and given their embedded chart in addition to
                        // the normal recursive conversion.
                        if (subShape.MsoDrawingType == MsoDrawingType.Chart)
                        {
                            childDest.IsChart = true;
                            childDest.Chart = ((ChartShape)groupSortArray[i]).Embedded;
                        }

                        SetShape(subShape, childDest, options2);
                        dest.GroupShapeList.Add(childDest);
                    }
                    break;
                // Text boxes get text, rotation and adjust values, plus path data when the
                // geometry is custom.
                case MsoDrawingType.TextBox:
                    TextBox textbox = (TextBox)(object)source;
                    SetTxo(textbox.TextBody, textbox, dest, options);
                    SetRotation(source, dest);
                    SetGeomtry(source, dest);
                    SetPathList(source, dest);
                    break;
                // Lines carry arrowheads and rotation but no text; the cast result is not
                // otherwise used.
                case MsoDrawingType.Line:
                    LineShape line = (LineShape)(object)source;
                    SetArrow(lf, dest);
                    SetRotation(source, dest);
                    break;
                case MsoDrawingType.Rectangle:
                    RectangleShape rectangle = (RectangleShape)(object)source;
                    SetTxo(rectangle.TextBody, rectangle, dest, options);
                    SetRotation(source, dest);
                    break;
                case MsoDrawingType.Oval:
                    Oval oval = (Oval)(object)source;
                    SetTxo(oval.TextBody, oval, dest, options);
                    SetRotation(source, dest);
                    break;
                // Group boxes, buttons and labels get only text here. Their fill and line come
                // from the common steps after the switch, and they get no rotation.
                case MsoDrawingType.GroupBox:
                    GroupBox groupbox = (GroupBox)(object)source;
                    SetTxo(groupbox.TextBody, groupbox, dest, options);
                    break;
                case MsoDrawingType.Button:
                    Button button = (Button)(object)source;
                    SetTxo(button.TextBody, button, dest, options);
                    break;
                // Check-box state goes through GetOptionsType, so Mixed stays distinct and any
                // unlisted value is drawn unchecked.
                case MsoDrawingType.CheckBox:
                    CheckBox checkBox = (CheckBox)(object)source;
                    SetTxo(checkBox.TextBody, checkBox, dest, options);
                    dest.OptionsType = GetOptionsType(checkBox.CheckedValue);
                    break;
                case MsoDrawingType.RadioButton:
                    RadioButton radioButton = (RadioButton)(object)source;
                    SetTxo(radioButton.TextBody, radioButton, dest, options);
                    if (radioButton.IsChecked)
                    {
                        dest.OptionsType = OptionsType.Checked;
                    }
                    else
                    {
                        dest.OptionsType = OptionsType.Unchecked;
                    }
                    break;
                // A list box with an input range lists the first column of its linked range, one
                // entry per row. An empty cell adds an empty string so entry positions stay
                // aligned with rows, and a range covering rows 2 to 4 yields three entries even
                // when row 3 is blank. The stored selection list is used as the selected indexes.
                // Without an input range, an ODS list box supplies the option labels and marks
                // each option flagged CurrentSelected.
                case MsoDrawingType.ListBox:
                    ListBox listbox = (ListBox)(object)source;
                    if (listbox.m_inputRange != null)
                    {
                        Range range = listbox.LinkedRange;
                        if (range != null)
                        {
                            for (int i = range.Area.StartRow; i <= range.Area.EndRow; i++)
                            {
                                Cell cell = range.cells.CheckCell(i, range.Area.StartColumn);
                                if (cell == null)
                                {
                                    dest.ListValues.Add("");
                                }
                                else
                                {
                                    dest.ListValues.Add(cell.InnerGetStringValue);
                                }
                            }
                        }
                        if (listbox.Selectlist != null)
                        {
                            dest.SelectedListValuesIndex = listbox.Selectlist;
                        }
                    }
                    else
                    {
                        ODSListbox oL = source.m_OdsGeomotry as ODSListbox;
                        if (oL != null)
                        {
                            for (int i = 0; i < oL.Options.Count; i++)
                            {
                                ODSFormOption option = (ODSFormOption)oL.Options[i];
                                dest.ListValues.Add(option.Label);
                                if (option.CurrentSelected) dest.SelectedListValuesIndex.Add(i);
                            }
                        }
                    }
                    break;
                // Combo boxes build their list values the same way but keep only the selected
                // value, not indexes. An ODS combo box contributes its current value and no list.
                case MsoDrawingType.ComboBox:
                    ComboBox comboBox = (ComboBox)(object)source;
                    if (comboBox.m_inputRange != null)
                    {
                        Range range = comboBox.LinkedRange;
                        if (range != null)
                        {
                            for (int i = range.Area.StartRow; i <= range.Area.EndRow; i++)
                            {
                                Cell cell = range.cells.CheckCell(i, range.Area.StartColumn);
                                if (cell == null)
                                {
                                    dest.ListValues.Add("");
                                }
                                else
                                {
                                    dest.ListValues.Add(cell.InnerGetStringValue);
                                }
                            }
                        }
                        if (comboBox.SelectedValue != null)
                        {
                            dest.SelectedValue = comboBox.SelectedValue;
                        }
                    }
                    else
                    {
                        ODSCombobox oC = source.m_OdsGeomotry as ODSCombobox;
                        if (oC != null)
                        {
                            dest.SelectedValue = oC.CurrentValue;
                        }
                    }
                    break;
                case MsoDrawingType.Label:
                    Label label = (Label)(object)source;
                    SetTxo(label.TextBody, label, dest, options);
                    break;
                // Comments also record their arrow target cell and their box's upper-left cell,
                // and take their text from the embedded Txo rather than from TextBody.
                case MsoDrawingType.Comment:
                    CommentShape comment = (CommentShape)(object)source;
                    SetCommentShapePosition(comment, dest);
                    SetTxo(comment.Embedded.Txo, comment, dest, options);
                    break;
                // Pictures and OLE objects need only rotation here; their fill and border come
                // from the common steps below.
                case MsoDrawingType.Picture:
                case MsoDrawingType.OleObject:
                    SetRotation(source, dest);
                    break;
                // Generic drawings get the fullest treatment: arrowheads, adjust values, ODS line
                // arrows, text, rotation, custom path data, WordArt effect and shadow.
                case MsoDrawingType.CellsDrawing:
                    SetArrow(lf, dest);
                    SetGeomtry(source, dest);
                    SetOdsShape(source, dest);
                    SetTxo(source.TextBody, source, dest, options);
                    SetRotation(source, dest);
                    SetPathList(source, dest);
                    SetTextEffectFormat(source, dest);
                    SetShadow(source, dest);
                    break;
                case MsoDrawingType.Arc:
                    SetArrow(lf, dest);
                    SetTxo(source.TextBody, source, dest, options);
                    SetGeomtry(source, dest);
                    SetRotation(source, dest);
                    break;
                case MsoDrawingType.Unknown:
                    SetTxo(source.TextBody, source, dest, options);
                    SetGeomtry(source, dest);
                    SetOdsShape(source, dest);
                    SetRotation(source, dest);
                    break;
                // Scroll bars and spinners carry only their value and range, with no text.
                case MsoDrawingType.ScrollBar:
                    ScrollBar sb = (ScrollBar)(object)source;
                    dest.CurrentValue = sb.CurrentValue;
                    dest.Min = sb.Min;
                    dest.Max = sb.Max;
                    break;
                case MsoDrawingType.Spinner:
                    Spinner sp = (Spinner)(object)source;
                    dest.CurrentValue = sp.CurrentValue;
                    dest.Min = sp.Min;
                    dest.Max = sp.Max;
                    break;
                case MsoDrawingType.Slicer:
                    SlicerShape slicerShape = (SlicerShape)(object)source;
                    SetTxo(slicerShape.TextBody, slicerShape, dest, options);
                    SetRotation(source, dest);
                    break;
                case MsoDrawingType.DialogBox:

                    SetTxo(source.TextBody, source, dest, options);
                    SetRotation(source, dest);
                    break;
                // Unlisted drawing types get no data specific to their type, only the common
                // styling that follows.
                default:
                    break;
            }
            // Common styling runs for every shape that reached this point, after the type-specific
            // data. The ActiveX block below must run after fill and borders are set, because it
            // overrides them.
            SetLineDrawType(source, dest);
            SetFillFormat2007(source, dest);
            SetBorders(lf, dest);
            SetTransform(source, dest);
            // IsCallByPdf and IsExportShapeByRender are one-shot flags. They are copied to dest
            // and then reset on the source, so a later conversion of the same shape starts with
            // both false unless a caller sets them again.
            dest.IsCallByPdf = source.IsCallByPdf;
            source.IsCallByPdf = false;
            dest.IsExportShapeByRender = source.IsExportShapeByRender;
            source.IsExportShapeByRender = false;

            // ActiveX state is applied only when the options ask for updated selected values.
            // Group members skip it, because their options copy has the flag turned off.
            if (source.ActiveXControl != null && options.IsUpdateShapeSelectedValue)
            {
                dest.IsUpdateActiveXControl = true;
                switch (source.ActiveXControl.Type)
                {
                    // An ActiveX combo box takes its list from the linked range exactly as the
                    // form-control combo box does, and the control's Value becomes the selected
                    // value when it is set.
                    case ControlType.ComboBox:
                        if (source.m_inputRange != null)
                        {
                            Range range = source.LinkedRange;
                            if (range != null)
                            {
                                for (int i = range.Area.StartRow; i <= range.Area.EndRow; i++)
                                {
                                    Cell cell = range.cells.CheckCell(i, range.Area.StartColumn);
                                    if (cell == null)
                                    {
                                        dest.ListValues.Add("");
                                    }
                                    else
                                    {
                                        dest.ListValues.Add(cell.InnerGetStringValue);
                                    }
                                }
                            }
                        }
                        ComboBoxActiveXControl box = (ComboBoxActiveXControl)source.ActiveXControl;
                        if (box.Value != null)
                        {
                            dest.SelectedValue = box.Value;
                        }
                        break;
                    // Caption, font, font colour and effects come from the check box control. The
                    // back colour is converted from its OLE form, and a non-empty result replaces
                    // whatever fill SetFillFormat2007 produced with a plain solid colour.
                    case Aspose.Cells.Drawing.ActiveXControls.ControlType.CheckBox:
                        {
                            CheckBoxActiveXControl axControl = (CheckBoxActiveXControl)source.ActiveXControl;
                            dest.Text = axControl.Caption;
                            Color c = ColorHelper.FromOleColor(axControl.BackOleColor);
                            if (!c.IsEmpty)
                            {
                                dest.Fill.IsNoFill = false;
                                dest.Fill.FillColor = c;
                                dest.Fill.FillFormat = null;
                            }
                            if (axControl.Font != null)
                            {
                                dest.Font = UtilDrawing.ToFont("", axControl.Font, options, null);
                                // Alpha is forced to 255, so the control's font colour is drawn
                                // fully opaque.
                                dest.FontColor = Color.FromArgb(255, axControl.Font.Color);
                                ToFontEffect(axControl.Font, dest.FontEffect);
                            }
                            dest.OptionsType = GetOptionsType(axControl.Value);
                        }
                        break;
                    // Selected indexes are found by comparing each row's string with the control's
                    // Value, so every row equal to it is marked: rows A, B, A with Value A give
                    // indexes 0 and 2. Empty cells are never matched. Without an input range,
                    // neither a list nor a selection is set.
                    case Aspose.Cells.Drawing.ActiveXControls.ControlType.ListBox:
                        {
                            Aspose.Cells.Drawing.ActiveXControls.ListBoxActiveXControl lbControl = (Aspose.Cells.Drawing.ActiveXControls.ListBoxActiveXControl)source.ActiveXControl;
                            ArrayList indexArrayList = new ArrayList();
                            if (source.m_inputRange != null)
                            {
                                Range range = source.LinkedRange;
                                if (range != null)
                                {
                                    for (int i = range.Area.StartRow; i <= range.Area.EndRow; i++)
                                    {
                                        Cell cell = range.cells.CheckCell(i, range.Area.StartColumn);
                                        if (cell == null)
                                        {
                                            dest.ListValues.Add("");
                                        }
                                        else
                                        {
                                            dest.ListValues.Add(cell.InnerGetStringValue);
                                            if (lbControl.Value != null && cell.InnerGetStringValue == lbControl.Value)
                                            {
                                                indexArrayList.Add(dest.ListValues.Count - 1);
                                            }
                                        }
                                    }
                                }
                                dest.SelectedListValuesIndex = indexArrayList;
                            }

                        }
                        break;
                    case Aspose.Cells.Drawing.ActiveXControls.ControlType.RadioButton:
                        {
                            Aspose.Cells.Drawing.ActiveXControls.RadioButtonActiveXControl axControl = (Aspose.Cells.Drawing.ActiveXControls.RadioButtonActiveXControl)source.ActiveXControl;
                            dest.Text = axControl.Caption;
                            Color c = ColorHelper.FromOleColor(axControl.BackOleColor);
                            if (!c.IsEmpty)
                            {
                                dest.Fill.IsNoFill = false;
                                dest.Fill.FillColor = c;
                                dest.Fill.FillFormat = null;
                            }
                            if (axControl.Font != null)
                            {
                                dest.Font = UtilDrawing.ToFont("", axControl.Font, options, null);
                                dest.FontColor = Color.FromArgb(255, axControl.Font.Color);
                                ToFontEffect(axControl.Font, dest.FontEffect);
                            }
                            // Only Checked counts as checked for an ActiveX radio button; every
                            // other value, including mixed, is drawn unchecked.
                            if (axControl.Value == Aspose.Cells.Drawing.CheckValueType.Checked)
                            {
                                dest.OptionsType = OptionsType.Checked;
                            }
                            else
                            {
                                dest.OptionsType = OptionsType.Unchecked;
                            }
                        }
                        break;
                    // An ActiveX text box falls back to a white fill only where the shape has no
                    // fill, and to a 1-pixel light grey border only where it has no line. Existing
                    // fill and line settings are kept.
                    case Aspose.Cells.Drawing.ActiveXControls.ControlType.TextBox:
                        {
                            TextBoxActiveXControl axControl = (TextBoxActiveXControl)source.ActiveXControl;
                            dest.Text = axControl.Text;
                            if (dest.Fill.IsNoFill)
                            {
                                dest.Fill.IsNoFill = false;
                                dest.Fill.FillColor = Color.White;
                            }
                            if (dest.Line.IsNoLine)
                            {
                                dest.Line.IsNoLine = false;
                                dest.Line.ForeColor = Color.FromArgb(255, 188, 188, 188);
                                dest.Line.Weight = 1;
                            }
                        }
                        break;

                    // The scroll bar's Position becomes the current value, alongside its Min and
                    // Max.
                    case Aspose.Cells.Drawing.ActiveXControls.ControlType.ScrollBar:
                        {
                            ScrollBarActiveXControl axControl = (ScrollBarActiveXControl)source.ActiveXControl;
                            dest.Max = axControl.Max;
                            dest.Min = axControl.Min;
                            dest.CurrentValue = axControl.Position;
                        }
                        break;
                    default:
                        break;
                }
            }

        }

        /// <summary>
        /// Copies the horizontal and vertical flip flags from the shape's underlying record.
        /// </summary>
        private static void SetTransform(Shape source, ShapeShape2007 dest)
        {
            dest.IsHorizonalFlipped = source.SpContainer.Sp.IsHorizonalFlipped;
            dest.IsVerticalFlipped = source.SpContainer.Sp.IsVerticalFlipped;
        }

        /// <summary>
        /// Resolves each path point to numbers. An int coordinate is used directly; anything else
        /// is looked up by name in the guide list, so the guide values must already be calculated.
        /// For the third point of a three-point arcTo, both values are divided by 60000, converting
        /// DrawingML angle units to degrees, so 5400000 becomes 90.
        /// </summary>
        private static ArrayList ConvertShapePoints(Shape source, ShapePathPointCollection points, ShapeGuideCollection Guide, MsoPathType type)
        {
            ArrayList arrList = new ArrayList();
            int points_count = points.Count;
            for (int i = 0; i < points_count; i++)
            {
                ShapePathPoint point = points[i];
                double x = 0;
                if (point._X is int)
                {
                    x = point.X;
                }
                else
                {
                    x = Guide.GetValueByName(point._X);
                }
                double y = 0;
                if (point._Y is int)
                {
                    y = point.Y;
                }
                else
                {
                    y = Guide.GetValueByName(point._Y);
                }
                if (points_count == 3 && i == 2 && type == MsoPathType.MsopathArcTo)
                {
                    x = x / 60000;
                    y = y / 60000;
                }
                PointF pointF = new PointF((float)x, (float)y);
                arrList.Add(pointF);
            }
            return arrList;
        }

        /// <summary>
        /// Only custom geometry produces path data. Guide values are calculated before any point is
        /// converted so named coordinates resolve. Each path with ShowStroke becomes a GeomPathInfo
        /// that holds the path's own width and height and one PathInfo per segment; paths without a
        /// stroke are left out. An empty path collection leaves GeoPath unset, as does non-custom
        /// geometry.
        /// </summary>
        private static void SetPathList(Shape source, ShapeShape2007 dest)
        {
            if (!source.IsCustomGeom)
            {
                return;
            }
            ShapePathCollection paths = ((CustomGeometry)(object)source.Geometry).Paths;
            GeomPathsInfo geomPath = new GeomPathsInfo();
            ShapeSegmentPathCollection segementList = null;
            ShapeGuideCollection Guide = ((CustomGeometry)(object)source.Geometry).ShapeGuides;
            ((CustomGeometry)(object)source.Geometry).CalculateGDListValues();
            ArrayList geomPathInfoList = new ArrayList();
            if (paths.Count == 0)
            {
                return;
            }
            foreach (ShapePath path in paths)
            {
                if (path.ShowStroke)
                {
                    ArrayList pathList = new ArrayList();
                    if (pathList.Count > 0)
                    {
                        pathList.Clear();
                    }
                    GeomPathInfo geomPathInfo = new GeomPathInfo();
                    PathInfo pathInfo = null;
                    segementList = path.PathSegementList;
                    foreach (ShapeSegmentPath segment in segementList)
                    {
                        pathInfo = new PathInfo();
                        pathInfo.Type = GetMsoPathType(segment.Type);
                        pathInfo.PointList = ConvertShapePoints(source, segment.Points, Guide, pathInfo.Type);
                        pathList.Add(pathInfo);
                    }
                    geomPathInfo.PathList = pathList;
                    geomPathInfo.Width = path.Width;
                    geomPathInfo.Height = path.Height;

                    geomPathInfoList.Add(geomPathInfo);
                }
            }
            geomPath.GeomPathInfos = geomPathInfoList;
            dest.GeoPath = geomPath;
        }
        /// <summary>
        /// Maps shape path segment types to the renderer's path types; any unlisted type becomes
        /// Unknown.
        /// </summary>
        private static MsoPathType GetMsoPathType(ShapePathType pathtype)
        {
            switch (pathtype)
            {
                case ShapePathType.Close:
                    return MsoPathType.MsopathClose;
                case ShapePathType.CubicBezierCurveTo:
                    return MsoPathType.MsopathCurveTo;
                case ShapePathType.End:
                    return MsoPathType.MsopathEnd;
                case ShapePathType.LineTo:
                    return MsoPathType.MsopathLineTo;
                case ShapePathType.MoveTo:
                    return MsoPathType.MsopathMoveTo;
                case ShapePathType.ArcTo:
                    return MsoPathType.MsopathArcTo;
                default:
                    return MsoPathType.Unknown;
            }
        }
        /// <summary>
        /// Copies numeric adjust values from the shape's geometry. Each guide formula is
        /// lowercased, and when it starts with "val" the text after its first four characters is
        /// trimmed and parsed, so "val 25000" adds 25000. Non-numeric values are skipped.
        /// dest.Geometry is created only when the first numeric value appears, so it stays null
        /// when there are none.
        /// </summary>
        private static void SetGeomtry(Shape source, ShapeShape2007 dest)
        {
            Geometry geometry = source.GetInternalGeometry();
            if (geometry == null)
            {
                return;
            }
            ShapeGuideCollection adjusts = geometry.GetInternalShapeAdjustValues();
            if (adjusts != null)
            {
                foreach (ShapeGuide guide in adjusts)
                {
                    string formula = guide.Formula.ToLower();
                    if (formula.StartsWith("val"))
                    {
                        string val = formula.Substring(4).Trim();
                        if (NumberHelper.IsNumber(val))
                        {
                            if (dest.Geometry == null)
                            {
                                dest.Geometry = new ShapeGeometry();
                            }
                            dest.Geometry.AdjustValues. Add( double.Parse(val));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only ODS line geometry is handled: it gets arrowheads from the displaying outline. Other
        /// ODS geometry, or none, leaves dest unchanged.
        /// </summary>
        private static void SetOdsShape(Shape source, ShapeShape2007 dest)
        {
            ODSGeometry geometry = source.m_OdsGeomotry;
            if (geometry == null)
                return;
            if (geometry is ODSLine)
            {
                SetArrow(source.GetInnerOutline(OpType.Displaying, false), dest);
            }
        }

        private static bool CheckShape(Shape shape, float width, float height)
        {
            if (shape.MsoDrawingType == MsoDrawingType.RadioButton || shape.MsoDrawingType == MsoDrawingType.CheckBox)
                return true;
            AutoShapeType type = shape.AutoShapeType;
            switch (type)
            {
                case AutoShapeType.NotPrimitive:
                case AutoShapeType.Line:
                case AutoShapeType.StraightConnector:
                case AutoShapeType.ElbowConnector:
                    if (width == 0 && height == 0)
                    {
                        return false;
                    }
                    if (width < 0 || height < 0)
                    {
                        return false;
                    }
                    break;
                case AutoShapeType.Star5:
                    return true;
                case AutoShapeType.BentConnector5:
                    return true;
                default:
                    if (width <= 0 || height <= 0)
                    {
                        return false;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Converts a transparency between 0 and 1 into alpha. 0.25 gives 0.75 x 255, truncated to
        /// 191; 0 gives 255 and 1 gives 0. A transparency outside 0 to 1 yields an alpha outside 0
        /// to 255, which Color.FromArgb rejects with an exception.
        /// </summary>
        internal static System.Drawing.Color ToColor(double transparency, System.Drawing.Color color)
        {
            return System.Drawing.Color.FromArgb((int)((1 - transparency) * 255), color);
        }

        /// <summary>
        /// Translates the displaying fill into dest.Fill. The page setup's black-and-white setting
        /// is recorded first. Solid fills become a plain colour. Automatic fills fall back to white
        /// or the style's fill colour. Gradient, pattern and texture settings are written into the
        /// existing FillFormat object. A group fill defers to the parent group, and any other fill
        /// type means no fill.
        /// </summary>
        private static void SetFillFormat2007(Shape source, ShapeShape2007 destShape)
        {
            destShape.Fill.IsWhiteBlack = source.Worksheet.InnerPageSetup.BlackAndWhite;
            FillFormat set = source.GetInnerFillFormat(OpType.Displaying, false);
            ShapeFillFormat fill = destShape.Fill.FillFormat;
            destShape.Fill.FillFormat = fill;
            switch (set.FillType)
            {
                case FillType.Solid:
                    destShape.Fill.IsNoFill = false;
                    // Clearing FillFormat marks the fill as a plain colour; the transparency is
                    // folded into the colour's alpha.
                    destShape.Fill.FillColor = ToColor((set.SolidFill).Transparency, (set.SolidFill).Color);
                    destShape.Fill.FillFormat = null;
                    break;
                case FillType.Automatic:
                    destShape.Fill.IsNoFill = false;
                    {
                        // Without a style, IsFilled alone chooses between white and no fill. With
                        // a style, a non-zero fill reference index supplies the colour, resolved
                        // against the containing chart when the shape is in one. A zero index
                        // leaves FillColor as it was.
                        if (source.Style == null)
                        {
                            destShape.Fill.IsNoFill = !source.IsFilled;
                            if (source.IsFilled)
                            {
                                destShape.Fill.FillColor = System.Drawing.Color.White;
                            }
                            destShape.Fill.FillFormat = null;
                        }
                        else
                        {
                            if (source.Style.FillRef != null && Convert.ToInt32(source.Style.FillRef.Index) != 0)
                            {
                                Chart chart = null;
                                if (source.IsInChart)
                                {
                                    chart = (Chart)source.Shapes.Parent;
                                }

                                destShape.Fill.FillColor = ToColor(0, source.Style.FillRef.InternalColor.GetDisplayColor(source.Sheets.Workbook, chart));
                            }
                            destShape.Fill.FillFormat = null;
                        }
                    }
                    break;
                case FillType.Gradient:
                    destShape.Fill.IsNoFill = false;
                    fill.FillFormatType = ShapeFillFormatType.Gradient;
                    ToGradientFill(source, set, fill.GradientFill);
                    break;
                case FillType.Pattern:
                    destShape.Fill.IsNoFill = false;
                    fill.FillFormatType = ShapeFillFormatType.Pattern;
                    PatternFill pattern = set.PatternFill;
                    // Pattern colours go through ToColor(Color), which makes a fully transparent
                    // colour opaque while keeping its RGB.
                    fill.SetPattern(ToColor(pattern.ForegroundColor), ToColor(pattern.BackgroundColor), ToHatchStyle(set.Pattern));
                    break;
                case FillType.Texture:
                    // A texture without image bytes draws no fill. An exception while copying the
                    // texture settings also leads to no fill instead of failing the whole
                    // conversion.
                    byte[] imageBytes = set.TextureFill.ImageData;
                    if (imageBytes == null)
                    {
                        destShape.Fill.IsNoFill = true;
                    }
                    else
                    {
                        try
                        {
                            destShape.Fill.IsNoFill = false;
                            fill.FillFormatType = ShapeFillFormatType.Texture;
                            ToTextureFill(set, fill.TextureFill);
                            fill.TextureFill.ImageData = imageBytes;
                        }
                        catch
                        {
                            destShape.Fill.IsNoFill = true;
                        }
                    }
                    break;
                // Recursing with the parent group gives the member the group's fill. Without a
                // parent group, dest.Fill keeps its current state.
                case FillType.Group:
                    if (source.Group != null)
                    {
                        SetFillFormat2007(source.Group, destShape);
                    }
                    break;
                default:
                    destShape.Fill.IsNoFill = true;
                    break;
            }
        }

        /// <summary>
        /// Copies the gradient settings and stops. Each stop colour is resolved for the workbook,
        /// and for the chart when the shape sits in one. The stop's Alpha, a 0 to 100 percentage,
        /// is scaled to 0 to 255 with integer arithmetic, so 50 becomes 127. The fill-to rectangle
        /// comes from the gradient's Path. Nothing is copied when there is no gradient.
        /// </summary>
        private static void ToGradientFill(Shape shape, FillFormat shapeFill, ShapeGradientFill dest)
        {
            if (shapeFill.GradientFill == null)
            {
                return;
            }
            Workbook wb = shape.Sheets.Workbook;
            GradientFill fill = shapeFill.GradientFill;
            dest.RotWithShape = fill.RotWithShape;
            dest.Angle = fill.Angle;
            dest.FillType = fill.FillType;
            dest.DirectionType = fill.DirectionType;

            for (int i = 0; i < fill.GradientStops.Count; i++)
            {
                GradientStop stop = fill.GradientStops[i];
                Chart chart = null;
                if (shape.IsInChart)
                {
                    chart = (Chart)shape.Shapes.Parent;
                }
                Color stopColor = stop.InternalColor.GetDisplayColor(wb, chart);
                stopColor = System.Drawing.Color.FromArgb(stop.Alpha * 255 / 100, stopColor);
                dest.GradientStops.Add(stopColor, (float)stop.Position);
            }
            dest.FillToRect = fill.Path;
        }

        /// <summary>
        /// Tiled textures copy offset, scale, alignment and mirroring. Stretched textures copy the
        /// picture format type, the four edge offsets and the scale value. Nothing is set when the
        /// fill has no texture.
        /// </summary>
        internal static void ToTextureFill(Aspose.Cells.Drawing.FillFormat fillFormat, ShapeTextureFill dest)
        {
            Aspose.Cells.Drawing.TextureFill textureFill = fillFormat.TextureFill;
            if (textureFill == null)
            {
                return;
            }

            dest.RotWithShape = textureFill.RotWithShape;
            dest.IsTiling = textureFill.IsTiling;
            if (textureFill.IsTiling)
            {
                dest.OffsetX = textureFill.TilePicOption.OffsetX;
                dest.OffsetY = textureFill.TilePicOption.OffsetY;
                dest.ScaleX = textureFill.TilePicOption.ScaleX;
                dest.ScaleY = textureFill.TilePicOption.ScaleY;
                dest.Alignment = UtilDrawing.CheckTileAlignmentType(textureFill.TilePicOption.AlignmentType);
                dest.MirrorType = textureFill.TilePicOption.MirrorType;
            }
            else
            {
                dest.FillPictrueType = textureFill.PicFormatOption.Type;
                dest.OffsetsLeft = textureFill.PicFormatOption.Left;
                dest.OffsetsRight = textureFill.PicFormatOption.Right;
                dest.OffsetsTop = textureFill.PicFormatOption.Top;
                dest.OffsetsBottom = textureFill.PicFormatOption.Bottom;

                dest.StackAndScaleWithValue = textureFill.PicFormatOption.Scale;
            }

        }

        /// <summary>
        /// An invisible outline marks dest as having no line, and nothing else is copied. Otherwise
        /// dash style, dash stops, compound type, cap, join, weight and colour are copied. The
        /// weight in points is scaled by DPI/72, so 0.75 pt at 96 DPI becomes 1 pixel, and
        /// transparency is folded into the colour's alpha.
        /// </summary>
        private static void SetBorders(LineFormat lineFormat, ShapeShape2007 dest)
        {
            bool noLine = !lineFormat.IsVisible;
            dest.Line.IsNoLine = noLine;
            if (!noLine)
            {
                dest.Line.DashStyle = GetLineDashStyle(lineFormat.DashStyle);
                for (int i = 0; i < lineFormat.DashStops.Count; i++)
                {
                    DashStop dashStop = lineFormat.DashStops[i];
                    dest.Line.DashStops.AddInPositivePercentage(dashStop.DashLength, dashStop.SpaceLength);
                }
                dest.Line.Compound = lineFormat.CompoundType;
                dest.Line.LineCap = lineFormat.CapType;
                dest.Line.LineJoin = lineFormat.JoinType;
                dest.Line.Weight = (float)(lineFormat.Weight * UnitHelper.DPI / 72.0);
                dest.Line.ForeColor = ToColor(lineFormat.Transparency, lineFormat.ForegroundColor);
            }
        }
        /// <summary>
        /// Fills the text, fonts and rich-text runs of shape from a text body. With no text, or for
        /// an equation shape, only equations are added. Otherwise there are two paths. Rich text,
        /// or text containing equations, is split into runs with their own fonts, bullets and East
        /// Asian handling. Plain text has caps applied, builds runs only for symbol or CJK
        /// paragraphs, and finally adds direction-aware runs.
        /// </summary>
        private static void SetTxo(FontSettingCollection txo, Shape source, ShapeShape2007 shape, ImageOrPrintOptions optionsOri)
        {
            if (txo.Text == null || txo.Text == "" || source.IsEquation)
            {
                //处理Equations
                SetEquation(txo.GetEquations(), shape);
            }
            else
            {
                // Working on a copy lets this method clear the warning callback after the first
                // font lookup without touching the caller's options; later lookups in this call
                // run without it.
                ImageOrPrintOptions options = optionsOri.GetCopy();
                string stxt = txo.Text;
                // Non-VML shapes with a linked cell show that cell's current string value instead
                // of the stored text. When the cell does not exist, the stored text is kept.
                if (source.m_linkedCell != null && !source.IsVMLShape)//链接单元格的值 
                {
                    Cell cell = source.GetLinkedCellObject(false);
                    if (cell != null)
                    {
                        stxt = cell.StringValue;
                    }
                }
                shape.Text = stxt;
                ShapeTextAlignment sta = txo.TextAlignment;
                shape.TextWarp = sta.m_TextWarp;
                Font font = txo.GetInnerFont();
                TextOptions2007 textOptions = null;
                // Shape-level text options are built only when the font is a TextOptions. Per-run
                // text options are built later only if this one was built.
                if (font != null && font is TextOptions)
                {
                    textOptions = TextOptions2007.FromTextOptions(txo.TextOptions, source.Sheets.Workbook, shape);
                }
                shape.TextOptions = textOptions;
                if (font != null)
                {
                    if (source.ByteLinkedCell != null)//输入链接为直接值时 需特殊处理字体
                    {
                        UtilDrawing.FindFontFromTypefaces(txo);
                    }
                    shape.Font = UtilDrawing.ToFont(shape.Text, font, options, source.Name);
                    options.WarningCallback = null;
                    // Using ToArgb keeps the stored alpha here, unlike the places that force 255.
                    shape.FontColor = Color.FromArgb(font.Color.ToArgb());
                    ToFontEffect(font, shape.FontEffect);
                }
                font = txo.Font;
                shape.IsTextWrapped = sta.IsTextWrapped;
                shape.IsAutoFit = sta.AutoSize;
                // TextIndentLevel is set only when the first paragraph does not report that flag;
                // otherwise it keeps its current value.
                if (!txo.FirstParagraph.IsSet(8192))
                {
                    shape.TextIndentLevel = txo.Level;
                }


                shape.TextHorizontalAlignment = txo.DisplayTextHorizontalAlignment;
                shape.TextVerticalAlignment = sta.TextVerticalAlignment;
                shape.TextOrientation = sta.TextOrientationType;
                shape.TextDirection = sta.Direction;
                shape.TextRotation = sta.RotationAngle;
                shape.TextUpRight = sta.IsUpRight;

                // Rich text and text containing equations are split into runs; all other text
                // takes the plain branch further down.
                if (txo.IsRichText || txo.ContainsEquation)
                {
                    ArrayList characters = txo.GetCharacters(false, true, true);
                    FontSetting versetSetting = null;
                    if (characters.Count > 0)
                    {
                        versetSetting = (FontSetting)characters[0];
                    }

                    Bullet bullet = versetSetting.GetInternalBullet();
                    // A single run with no visible bullet is treated as main text. It sets the
                    // shape font and colour directly, and it adds a RichCharacter only when the
                    // shape is not WordArt and the run has line spacing.
                    bool isMainText = (characters.Count == 1 && (bullet == null || !bullet.IsVisible));
                    if (isMainText)
                    {
                        FontSetting setting = (FontSetting)characters[0];
                        string ShapeText = string.Empty;
                        // Run offsets that go past the current text yield an empty run instead of
                        // an exception. This can happen when a linked cell's value is shorter than
                        // the stored text.
                        if (!(setting.StartIndex + setting.Length > stxt.Length))
                        {
                            ShapeText = stxt.Substring(setting.StartIndex, setting.Length);
                        }
                        Font curfont = setting.GetInternalFont() == null ? font : setting.Font;
                        // All caps uppercases the run text and small caps lowercases it.
                        // CopyParagraphSpace later uppercases and shrinks small-caps text when
                        // line spacing is set.
                        if (curfont.CapsType == TextCapsType.All)
                        {
                            ShapeText = ShapeText.ToUpper();
                        }
                        else if (curfont.CapsType == TextCapsType.Small)
                        {
                            ShapeText = ShapeText.ToLower();
                        }
                        shape.Text = ShapeText;
                        shape.Font = UtilDrawing.ToFont("", curfont, options, null);


                        shape.FontColor = System.Drawing.Color.FromArgb(curfont.Color.ToArgb());
                        ToFontEffect(curfont, shape.FontEffect);
                        SpaceSize spaceSize = setting.GetInternalLineSpacing();
                        if (!source.IsWordArt && spaceSize != null)
                        {
                            RichCharacter character = new RichCharacter(ShapeText, shape.Font, shape.FontColor, shape.FontEffect,
                                RichTextType.Word, setting.TextHorizontalAlignment);

                            character.TextOptions = shape.TextOptions;
                            CopyParagraphSpace(character, setting);
                            if (curfont is TextOptions)
                            {
                                TextOptions tOption = (TextOptions)curfont;
                                character.FontSpacing = tOption.Spacing;
                            }
                            shape.CharsList.Add(character);
                        }
                    }
                    else
                    {
                        // For multiple runs, isSameFont starts true. It becomes false as soon as a
                        // later run differs from the first in font or colour, or has an effect. If
                        // every run matches, the first run's font, colour and effect become the
                        // shape-level ones after the loop.
                        bool isSameFont = true;
                        Color preColor = shape.FontColor;
                        Font preFont = shape.Font;
                        FontEffectChart preEffect = shape.FontEffect;

                        // Bullet numbering state shared with GetRichTextList across all runs of
                        // this body: saved levels, saved schemes, current level and index, running
                        // number and last scheme.
                        Stack levelStack = new Stack();
                        Stack stackIndexScheme = new Stack();
                        int indexNumberedBullet = 0;
                        Point curLvlAndIndex = new Point();
                        TextAutonumberScheme preAutonumberScheme = TextAutonumberScheme.None;
                        for (int i = 0; i < characters.Count; i++)
                        {
                            FontSetting setting = (FontSetting)characters[i];
                            // An equation run adds an equation RichCharacter and skips the text
                            // handling.
                            if (setting.Type == TextNodeType.Equation)
                            {
                                EquationNodeParagraph eqParagraph = setting as EquationNodeParagraph;
                                if (eqParagraph != null)
                                {
                                    SetEquation(eqParagraph, shape);
                                }
                                continue;
                            }
                            string Cstxt = string.Empty;
                            if (!(setting.StartIndex + setting.Length > stxt.Length))
                            {
                                Cstxt = stxt.Substring(setting.StartIndex, setting.Length);
                            }
                            TextOptions2007 cshapetextoptions = null;
                            if (textOptions != null)
                            {
                                cshapetextoptions = TextOptions2007.FromTextOptions(setting.TextOptions, source.Sheets.Workbook, shape);
                            }
                            Font Cfont = setting.GetInternalFont() == null ? font : setting.Font;
                            TextOptions Coptions = null;
                            if (Cfont is TextOptions)
                            {
                                Coptions = (TextOptions)Cfont;
                            }

                            if (Cfont.CapsType == TextCapsType.All)
                            {
                                Cstxt = Cstxt.ToUpper();
                            }
                            else if (Cfont.CapsType == TextCapsType.Small)
                            {
                                Cstxt = Cstxt.ToLower();
                            }

                            //For complex<hace to seperate by different typeface>
                            bool spcProceed = false;
                            // When the run's language maps to East Asian but no East Asian
                            // typeface is set, ASCII letter and digit spans are split out. Those
                            // spans are drawn with a copy of the run font renamed to the Latin
                            // typeface, while the rest keeps the run font. For abc followed by CJK
                            // text, the split gives "[-T-]abc" and then the CJK part, and the
                            // marker is stripped before rendering.
                            Aspose.Cells.Drawing.Texts.TextTypefaceType typeface = Aspose.Cells.Format.LangCode.ToTextypfaceType(setting.TextOptions.InnerLanguage);
                            if (typeface == Aspose.Cells.Drawing.Texts.TextTypefaceType.EastAsian && setting.TextOptions.Typefaces.GetByType(typeface) == null)
                            {
                                ArrayList Sarr = SeperateStringByPattern(Cstxt, "([a-z]+)|([A-Z]+)|([0-9]+)");

                                // An empty split, as for text with no letters or digits, or a
                                // missing Latin typeface leaves spcProceed false, and the run is
                                // then handled whole below.
                                if (Sarr.Count > 0)
                                {
                                    Font copyFont = Cfont;
                                    //Find corresponding language typeface
                                    Aspose.Cells.Drawing.Texts.TextTypeface typefare = setting.TextOptions.Typefaces.GetByType(Aspose.Cells.Drawing.Texts.TextTypefaceType.Latin);
                                    if (typefare != null)
                                    {
                                        Font specialCopyFont = GetSpecialCopyFont(shape.WorkBook.Worksheets, copyFont);
                                        specialCopyFont.Name = typefare.Name;
                                        string outputString = "[-T-]";
                                        foreach (string textPart in Sarr)
                                        {
                                            if (textPart.StartsWith(outputString))
                                            {
                                                string tempStr = textPart.Substring(outputString.Length);
                                                GetRichTextList(tempStr, setting, specialCopyFont, options, shape, source, cshapetextoptions,
                                                    levelStack, stackIndexScheme, ref curLvlAndIndex, ref indexNumberedBullet, ref preAutonumberScheme);
                                            }
                                            else
                                            {
                                                GetRichTextList(textPart, setting, copyFont, options, shape, source, cshapetextoptions,
                                                    levelStack, stackIndexScheme, ref curLvlAndIndex, ref indexNumberedBullet, ref preAutonumberScheme);
                                            }

                                        }
                                        spcProceed = true;
                                    }

                                }
                            }

                            if (!spcProceed)
                            {
                                GetRichTextList(Cstxt, setting, Cfont, options, shape, source, cshapetextoptions,
                                    levelStack, stackIndexScheme, ref curLvlAndIndex, ref indexNumberedBullet, ref preAutonumberScheme);
                            }
                            // This font is computed only to compare runs for isSameFont.
                            // shape.FontColor ends up holding the last run's colour.
                            System.Drawing.Font oFont = UtilDrawing.ToFont(Cstxt, Cfont, options, null);
                            shape.FontColor = System.Drawing.Color.FromArgb(Cfont.Color.ToArgb());
                            FontEffectChart effect = CreateFontEffect(Cfont);

                            if (i == 0)
                            {
                                preFont = oFont;
                                preColor = Color.FromArgb(255, Cfont.Color);
                                preEffect = effect;
                            }
                            else
                            {
                                // The colour check reads the run's own Font rather than Cfont. Any
                                // caps, normalised heights or offset script counts as a
                                // difference.
                                if (isSameFont && (!IsFontSame(preFont, oFont) || preColor.R != setting.Font.Color.R || preColor.G != setting.Font.Color.G || preColor.B != setting.Font.Color.B
                                    || IsHaveEffect(setting.Font)))
                                {
                                    isSameFont = false;
                                }

                            }
                        }
                        if (isSameFont && characters.Count > 1)
                        {
                            shape.Font = preFont;
                            shape.FontColor = preColor;
                            shape.FontEffect = preEffect;
                        }
                    }
                }
                else
                {
                    // Plain text: caps from the body font are applied to the whole shape text,
                    // then each paragraph is examined on its own.
                    string ShapeText = shape.Text;
                    if (font.CapsType == TextCapsType.All)
                    {
                        ShapeText = ShapeText.ToUpper();
                    }
                    else if (font.CapsType == TextCapsType.Small)
                    {
                        ShapeText = ShapeText.ToLower();
                    }
                    shape.Text = ShapeText;
                    ArrayList paras = txo.GetCharacters(false, true);
                    for (int i = 0; i < paras.Count; i++)
                    {
                        FontSetting setting = (FontSetting)paras[i];

                        ShapeText = string.Empty;
                        if (!(setting.StartIndex + setting.Length > stxt.Length))
                        {
                            ShapeText = stxt.Substring(setting.StartIndex, setting.Length);
                        }
                        TextOptions2007 shapeTextOptions = null;
                        if (textOptions != null)
                        {
                            shapeTextOptions = TextOptions2007.FromTextOptions(setting.TextOptions, source.Sheets.Workbook, shape);
                        }
                        Font curFont = setting.GetInternalFont() == null ? font : setting.Font;
                        TextOptions options3 = null;
                        if (curFont is TextOptions)
                        {
                            options3 = (TextOptions)curFont;
                        }
                        // Each paragraph is split into symbol and non-symbol segments. The regex
                        // matches characters in the U+F020 to U+F0FF range.
                        ArrayList pdfCharacters = CellTextParagraph.SeperateStringBySymbol(ShapeText);

                        Regex r = new Regex(@"([\uF020-\uF0FF]+)");
                        System.Drawing.Font oFont = UtilDrawing.ToFont(ShapeText, curFont, options, null);
                        System.Drawing.Color fontcolor = System.Drawing.Color.FromArgb(curFont.Color.ToArgb());
                        FontEffectChart effect2 = CreateFontEffect(curFont);

                        shape.FontColor = fontcolor;
                        // A single-segment paragraph with positive line spacing whose first
                        // character is CJK, a space or an ideographic space becomes its own
                        // RichCharacter, with the paragraph spacing copied.
                        if (pdfCharacters.Count == 1 && setting.Paragraph.LineSpace > 0 && (TextSizeUtil.IsCJKChar(ShapeText[0]) || ShapeText[0] == ' ' || ShapeText[0] == '\u3000'))
                        {
                            RichCharacter cCharacter = new RichCharacter(ShapeText, oFont, fontcolor, effect2, RichTextType.Word, setting.TextHorizontalAlignment);
                            cCharacter.TextOptions = shapeTextOptions;
                            CopyParagraphSpace(cCharacter, setting);
                            if (options3 != null)
                            {
                                cCharacter.FontSpacing = options3.Spacing;
                            }
                            shape.CharsList.Add(cCharacter);
                        }
                        else if (pdfCharacters.Count == 1)
                        {
                            bool isMatched = r.IsMatch(ShapeText);
                            if (isMatched)
                            {
                                shape.Font = new System.Drawing.Font(UtilDrawing.GetSymbolFontName(curFont), oFont.Size, oFont.Style);
                                shape.FontColor = fontcolor;
                                shape.FontEffect = effect2;
                            }
                            else if (options3 != null && !isMatched)
                            {
                                TextTypefaceCollection typefaces = options3.Typefaces;
                                if (typefaces.Count == 1 && typefaces[0].Type == TextTypefaceType.Symbol)
                                {
                                    string name = UtilDrawing.GetFontNameByLanguage(shape.WorkBook.ThemeData._themeFont, curFont);
                                    if (name == null)
                                    {
                                        Font symbolFont = GetSpecialCopyFont(shape.WorkBook.Worksheets, curFont);
                                        shape.Font = UtilDrawing.ToFont(ShapeText, symbolFont, options, null);
                                    }
                                    else
                                    {
                                        shape.Font = new System.Drawing.Font(name, oFont.Size, oFont.Style);
                                    }
                                }
                                shape.FontColor = fontcolor;
                                shape.FontEffect = effect2;
                            }


                        }
                        else if (pdfCharacters.Count > 1)
                        {
                            // A paragraph with several segments gets one RichCharacter per
                            // segment, each with its own font and the paragraph's spacing and
                            // alignment.
                            for (int j = 0; j < pdfCharacters.Count; j++)
                            {
                                string pdfchars = (string)pdfCharacters[j];
                                bool IsMatched = r.IsMatch(pdfchars);
                                System.Drawing.Font specialfont = oFont;
                                if (IsMatched)
                                {
                                    specialfont = new System.Drawing.Font(UtilDrawing.GetSymbolFontName(curFont), oFont.Size, oFont.Style);//当字符为F0开头时 系统自动转为symbol类型
                                }
                                else if (options3 != null && options3.Typefaces.Count > 0)
                                {
                                    string[] pands = UtilDrawing.GetSpecialFontNameFronTypefaces(options3.Typefaces);

                                    string symbolName = pands[1];
                                    string symbolType = pands[0];
                                    // GetSpecialFontNameFronTypefaces returns a type and a name.
                                    // With no type, the run font is kept. With a type but no name,
                                    // the theme font for the language is tried, falling back to a
                                    // copy font. A name that differs from the type renames a copy
                                    // of the run font.
                                    bool needConstruct = symbolType != null;
                                    if (needConstruct)
                                    {
                                        if (symbolName == null)
                                        {
                                            string specialFontName = UtilDrawing.GetFontNameByLanguage(shape.WorkBook.ThemeData._themeFont, curFont);
                                            if (specialFontName == null)
                                            {
                                                Font copyFont = GetSpecialCopyFont(shape.WorkBook.Worksheets, curFont);
                                                specialfont = UtilDrawing.ToFont(pdfchars, copyFont, options, null);
                                            }
                                            else
                                            {
                                                specialfont = new System.Drawing.Font(specialFontName, oFont.Size, oFont.Style);
                                            }
                                        }
                                        else
                                            if (symbolName != symbolType)
                                            {
                                                Font copyFont = GetSpecialCopyFont(shape.WorkBook.Worksheets, curFont);
                                                copyFont.Name = symbolName;
                                                specialfont = UtilDrawing.ToFont(pdfchars, copyFont, options, null);
                                            }
                                    }

                                }


                                RichCharacter cCharacter = new RichCharacter(pdfchars, specialfont, fontcolor, effect2,
                                    RichTextType.Word, setting.TextHorizontalAlignment);
                                cCharacter.TextOptions = shapeTextOptions;
                                CopyParagraphSpace(cCharacter, setting);
                                if (options3 != null)
                                {
                                    cCharacter.FontSpacing = options3.Spacing;
                                }
                                shape.CharsList.Add(cCharacter);

                            }
                        }
                    }

                    // Direction-aware runs are built from the text in ShapeText using the
                    // shape-level font, colour and effect. Each run is added with the displayed
                    // horizontal alignment and the shape-level text options.
                    ArrayList langArrayList = UtilDrawing.GetArabicDataFormatRunList(ShapeText, source.TextDirection, font, false);
                    RichCharactersCollection arabicChars = new RichCharactersCollection();
                    UtilDrawing.ToArabicRichText(langArrayList, arabicChars, shape.Font, shape.FontColor, shape.FontEffect);

                    for (int i = 0; i < arabicChars.Count; i++)
                    {
                        RichCharacter cCharacter = new RichCharacter(arabicChars[i].Text, arabicChars[i].Font,
                                arabicChars[i].FontColor, arabicChars[i].FontEffect,
                                RichTextType.Word, txo.DisplayTextHorizontalAlignment);
                        cCharacter.TextOptions = textOptions;
                        shape.CharsList.Add(cCharacter);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new font that has every setting of the given font but keeps the workbook's
        /// default name. Callers that know a specific face then overwrite Name themselves.
        /// </summary>
        private static Font GetSpecialCopyFont(WorksheetCollection worksheets, Font font)
        {
            Font copyFont = new Font(worksheets, null, false);
            string Name = copyFont.Name;
            copyFont.Copy(font, null);//文档中自设了option  
            copyFont.Name = Name;//防止创建后name会被还原  因为option.copy
            return copyFont;
        }

        /// <summary>
        /// Produces the label for a bullet at a zero-based position in its numbering sequence.
        /// Character bullets return their text. Auto-numbered bullets turn the position into a
        /// number: StartAt plus the position when StartAt is above 1, otherwise position plus 1.
        /// The third item of a list starting at 5 is therefore 7, and of a default list 3.
        /// ArabicPlain appends a comma. Unknown schemes and other bullet types return an empty
        /// string, and the caller then emits no bullet.
        /// </summary>
        private static string GetBulletText(Bullet bullet, int index)
        {
            switch (bullet.Type)
            {
                case BulletType.Character:
                    return bullet.Text;

                case BulletType.AutoNumbered:
                    AutoNumberedBulletValue numberSetting = (AutoNumberedBulletValue)(object)bullet.BulletValue;
                    if (numberSetting.StartAt > 1)
                    {
                        index = numberSetting.StartAt + index;
                    }
                    else
                    {
                        index++;
                    }
                    switch (numberSetting.AutonumberScheme)
                    {
                        case TextAutonumberScheme.AlphaLcParenBoth:
                            return "(" + GetAlphaLcParen(index) + ")";
                        case TextAutonumberScheme.AlphaLcParenR:
                            return GetAlphaLcParen(index) + ")";
                        case TextAutonumberScheme.AlphaLcPeriod:
                            return GetAlphaLcParen(index) + ".";

                        case TextAutonumberScheme.AlphaUcParenBoth:
                            // Uppercase letter and Roman schemes reuse the lowercase generators
                            // and uppercase their result.
                            return "(" + GetAlphaLcParen(index).ToUpper() + ")";
                        case TextAutonumberScheme.AlphaUcParenR:
                            return GetAlphaLcParen(index).ToUpper() + ")";
                        case TextAutonumberScheme.AlphaUcPeriod:
                            return GetAlphaLcParen(index).ToUpper() + ".";

                        case TextAutonumberScheme.ArabicParenBoth:
                            return "(" + Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(index) + ")";
                        case TextAutonumberScheme.ArabicParenR:
                            return Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(index) + ")";
                        case TextAutonumberScheme.ArabicPeriod:
                            return Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(index) + ".";
                        case TextAutonumberScheme.ArabicPlain:
                            return Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(index) + ",";

                        case TextAutonumberScheme.RomanLcParenBoth:
                            return "(" + GetRomanLcParen(index) + ")";
                        case TextAutonumberScheme.RomanLcParenR:
                            return GetRomanLcParen(index) + ")";
                        case TextAutonumberScheme.RomanLcPeriod:
                            return GetRomanLcParen(index) + ".";

                        case TextAutonumberScheme.RomanUcParenBoth:
                            return "(" + GetRomanLcParen(index).ToUpper() + ")";
                        case TextAutonumberScheme.RomanUcParenR:
                            return GetRomanLcParen(index).ToUpper() + ")";
                        case TextAutonumberScheme.RomanUcPeriod:
                            return GetRomanLcParen(index).ToUpper() + ".";
                        default:
                            return "";
                    }
                default:

                    break;
            }
            return "";
        }
        /// <summary>
        /// Builds letter labels by repeating one letter. Positions 1 to 26 give a to z, 27 gives
        /// aa, 28 gives bb and 53 gives aaa. The modulo picks the letter, with 0 moved to 26 so
        /// that 26 is z, and (index - 1) / 26 + 1 gives the repeat count.
        /// </summary>
        private static string GetAlphaLcParen(int index)
        {
            int letterIndex = index % 26;
            if (letterIndex == 0)
            {
                letterIndex = 26;
            }
            int multiple = (index - 1) / 26 + 1;
            string text = "";
            char a = (char)('\x0060' + letterIndex);//'a'==97
            for (int i = 0; i < multiple; i++)
            {
                text += a.ToString();
            }
            return text;
        }
        /// <summary>
        /// Builds lowercase Roman numerals from the last digit plus a tens prefix. 14 gives iv with
        /// an x prefix, making xiv; 20 gives x as its unit and xx overall; 40 gives xl; 45 gives
        /// xlv. Values of 50 and above, and 0, return an empty string.
        /// </summary>
        private static string GetRomanLcParen(int index)
        {
            int letterIndex = index % 10;
            if (letterIndex == 0 && index > 0)
            {
                letterIndex = 10;
            }
            string text = "";
            switch (letterIndex)
            {
                case 1:
                    text = "i";
                    break;
                case 2:
                    text = "ii";
                    break;
                case 3:
                    text = "iii";
                    break;
                case 4:
                    text = "iv";
                    break;
                case 5:
                    text = "v";
                    break;
                case 6:
                    text = "vi";
                    break;
                case 7:
                    text = "vii";
                    break;
                case 8:
                    text = "viii";
                    break;
                case 9:
                    text = "ix";
                    break;
                case 10:
                    text = "x";
                    break;
            }
            if (index <= 10)
            {
                return text;
            }
            else if (index <= 20)
            {
                return "x" + text;
            }
            else if (index <= 30)
            {
                return "xx" + text;
            }
            else if (index <= 39)
            {
                return "xxx" + text;
            }
            else if (index <= 40)
            {
                return "xl";
            }
            else if (index <= 49)
            {
                return "xl" + text;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Adds one equation RichCharacter per entry of the list, in order; every entry must be an
        /// EquationNodeParagraph.
        /// </summary>
        private static void SetEquation(ArrayList listEq, ShapeShape2007 shape)
        {
            for (int i = 0; i < listEq.Count; i++)
            {
                EquationNodeParagraph eq = (EquationNodeParagraph)listEq[i];
                SetEquation(eq, shape);
            }
        }
        /// <summary>
        /// Adds a RichCharacter with empty text that carries the equation paragraph and uses the
        /// equation font at full opacity. Left and Right justification map across and anything else
        /// is centred. shape.FontColor is overwritten with the equation colour as well.
        /// </summary>
        private static void SetEquation(EquationNodeParagraph eq, ShapeShape2007 shape)
        {
            Font font = eq.Font;
            System.Drawing.Font oFont = UtilDrawing.ToFont("", font, null, null);
            shape.FontColor = Color.FromArgb(255, font.Color);
            FontEffectChart effect = CreateFontEffect(font);
            TextAlignmentType align = TextAlignmentType.Center;
            if (eq.Justification == EquationHorizontalJustificationType.Left)
            {
                align = TextAlignmentType.Left;
            }
            else if (eq.Justification == EquationHorizontalJustificationType.Right)
            {
                align = TextAlignmentType.Right;
            }
            RichCharacter character = new RichCharacter("", oFont, Color.FromArgb(255, font.Color), effect, RichTextType.Word, align);
            character.EquationNodeParagraph = eq;
            shape.CharsList.Add(character);
        }

        /// <summary>
        /// Copies the paragraph index, line spacing, space after and space before from the run, but
        /// only the values the run actually sets, followed by margin, indent and line-break
        /// settings. When line spacing is set and the run is small caps, the text is uppercased and
        /// the font and line spacing are cut to 80%. A 20-point line spacing becomes 16, and if
        /// space before was 0 it becomes 8 with the line spacing's type.
        /// </summary>
        private static void CopyParagraphSpace(RichCharacter characters, FontSetting c)
        {
            characters.ParagraphSpaceId = c.GetParagraphIndex(false);
            SpaceSize spaceSize = c.GetInternalLineSpacing();
            if (spaceSize != null)
            {
                characters.LineSpacing.Copy(spaceSize);
            }
            spaceSize = c.GetInternalSpaceAfter();
            if (spaceSize != null)
            {
                characters.SpaceAfter.Copy(spaceSize);
            }
            spaceSize = c.GetInternalSpaceBefore();
            if (spaceSize != null)
            {
                characters.SpaceBefore.Copy(spaceSize);
            }
            if (characters.LineSpacing.Size != 0)
            {
                if (characters.FontEffect.IsSmallCap)
                {
                    characters.Text = characters.Text.ToUpper();
                    characters.Font = new System.Drawing.Font(characters.Font.FontFamily, characters.Font.Size * 0.8f, characters.Font.Style, characters.Font.Unit);
                    spaceSize = characters.LineSpacing;
                    spaceSize.Size = (int)(spaceSize.Size * 0.8f);
                    characters.LineSpacing.Copy(spaceSize);
                    if (characters.SpaceBefore.Size == 0)
                    {
                        spaceSize = characters.SpaceBefore;
                        spaceSize.Size = characters.LineSpacing.Size / 2;
                        spaceSize.Type = characters.LineSpacing.Type;
                        characters.SpaceBefore.Copy(spaceSize);
                    }
                }
            }

            characters.LeftMarginEmu = c.LeftMarginEmu0;
            characters.FirstLineIndentEmu = c.FirstLineIndentEmu0;
            if (c.Paragraph != null)
            {
                characters.HasLineSpace = c.Paragraph.HasLnSpc;
                characters.IsHangingPunctuation = c.Paragraph.IsHangingPunctuation;
                characters.IsEastAsianLineBreak = c.Paragraph.IsEastAsianLineBreak;
                characters.IsLatinLineBreak = c.Paragraph.IsLatinLineBreak;
            }
            // A TextLineBreak run is marked, so the layout can treat it as a forced break.
            if (c is TextLineBreak)
            {
                characters.IsTextLineBreak = true;
            }
        }

        /// <summary>
        /// Wraps ToFontEffect to produce a new effect object for the given font.
        /// </summary>
        private static FontEffectChart CreateFontEffect(Font source)
        {
            FontEffectChart dest = new FontEffectChart();
            ToFontEffect(source, dest);
            return dest;
        }

        /// <summary>
        /// Two fonts are the same when name, size, bold, italic, strikeout and underline all match.
        /// If exactly one of them is null the result is false.
        /// </summary>
        private static bool IsFontSame(System.Drawing.Font font1, System.Drawing.Font font2)
        {
            if ((font1 == null && font2 != null) || (font2 == null && font1 != null))
            {
                return false;
            }
            else if (font1.Name != font2.Name)
            {
                return false;
            }
            else if (font1.Size != font2.Size)
            {
                return false;
            }
            else if (font1.Bold != font2.Bold)
            {
                return false;
            }
            else if (font1.Italic != font2.Italic)
            {
                return false;
            }
            else if (font1.Strikeout != font2.Strikeout)
            {
                return false;
            }
            else if (font1.Underline != font2.Underline)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies strike, script, caps and normalised-height settings from a cell font into a
        /// render font effect. Double strike and small or all caps are derived from the enum
        /// values.
        /// </summary>
        private static void ToFontEffect(Font source, IFontEffect dest)
        {
            dest.IsStrikethrough = source.IsStrikeout;
            dest.IsDoubleStrikethrough = source.StrikeType == TextStrikeType.Double;
            dest.IsSuperscript = source.IsSuperscript;
            dest.IsSubscript = source.IsSubscript;
            dest.ScriptOffset = source.ScriptOffset;
            dest.IsSmallCap = source.CapsType == TextCapsType.Small;
            dest.IsAllCap = source.CapsType == TextCapsType.All;
            dest.IsEqualizeCharacterHeight = source.IsNormalizeHeights;
        }

        /// <summary>
        /// Reports an effect when super- or subscript has a non-zero offset, when any caps type is
        /// set, or when heights are normalised. Any of these makes multi-run text keep its separate
        /// runs.
        /// </summary>
        private static bool IsHaveEffect(Font font)
        {
            if ((font.IsSubscript || font.IsSuperscript) && font.ScriptOffset != 0)
            {
                return true;
            }
            else if (font.CapsType != TextCapsType.None)
            { return true; }
            else if (font.IsNormalizeHeights)
            { return true; }
            return false;
                
        }

        /// <summary>
        /// Records both the cell the comment arrow points at and the upper-left cell of the comment
        /// box.
        /// </summary>
        private static void SetCommentShapePosition(CommentShape source, ShapeShape2007 dest)
        {
            dest.CommentArrowColumn = source.Comment.Column;
            dest.CommentArrowRow = source.Comment.Row;
            dest.Column = source.UpperLeftColumn;
            dest.Row = source.UpperLeftRow;
        }

        /// <summary>
        /// The flip flags are combined into a single line draw type by the shared utility.
        /// </summary>
        private static void SetLineDrawType(Shape source, ShapeShape2007 dest)
        {
            dest.LineDrawType = UtilShape2007.GetFlipType(source.SpContainer.Sp.IsHorizonalFlipped, source.SpContainer.Sp.IsVerticalFlipped);
        }

        /// <summary>
        /// A colour with alpha 0 is made fully opaque with the same RGB; any other colour is
        /// returned unchanged.
        /// </summary>
        internal static System.Drawing.Color ToColor(System.Drawing.Color cellColor)
        {
            if (cellColor.A == 0)
            {
                return Color.FromArgb(255, cellColor);
            }
            else
            {
                return cellColor;
            }
        }

        /// <summary>
        /// Below 0.5 the colour is darkened by scaling with twice the degree, so red 100 at 0.25
        /// becomes 50. Above 0.5 it is blended toward white by twice the remaining distance, so red
        /// 100 at 0.75 becomes 177. Exactly 0.5 leaves it unchanged. The two-argument
        /// Color.FromArgb sets alpha to 255.
        /// </summary>
        private static Color ToDarkColor(Color color2, double gradientDegree)
        {
            if (gradientDegree < 0.5)
            {
                double ratio = (gradientDegree * 2);
                color2 = Color.FromArgb((int)(color2.R * ratio), (int)(color2.G * ratio), (int)(color2.B * ratio));
            }
            else if (gradientDegree > 0.5)
            {
                double ratio = ((1 - gradientDegree) * 2);
                color2 = Color.FromArgb((int)(color2.R + (255 - color2.R) * ratio),
                    (int)(color2.G + (255 - color2.G) * ratio),
                    (int)(color2.B + (255 - color2.B) * ratio));
            }
            return color2;
        }

        /// <summary>
        /// Reshapes a gradient blend. Variant 1 returns it unchanged. Variant 2 reverses the
        /// colours and mirrors the positions, so A at 0 and B at 1 becomes B at 0 and A at 1.
        /// Variant 3 mirrors the blend around the middle, so A, B becomes A at 0, B at 0.5 and A at
        /// 1. Variant 4 does the same after reversing, giving B, A, B. Any other variant leaves
        /// Colors and Positions null.
        /// </summary>
        private static ColorBlend ConvertBlend(ColorBlend blend, int variant)
        {
            ColorBlend b2 = new ColorBlend();
            Color[] colors = null;
            float[] positions = null;
            int num = blend.Colors.Length;
            switch (variant)
            {
                case 1:
                    return blend;
                case 2:
                    colors = new Color[num];
                    positions = new float[num];
                    for (int i = 0; i < blend.Colors.Length; ++i)
                    {
                        colors[i] = blend.Colors[num - i - 1];
                        positions[i] = 1 - blend.Positions[num - i - 1];
                    }
                    break;
                case 3:
                    num = (num * 2) - 1;
                    colors = new Color[num];
                    positions = new float[num];
                    for (int i = 0; i < blend.Colors.Length; ++i)
                    {
                        colors[i] = blend.Colors[i];
                        positions[i] = blend.Positions[i] / 2;
                    };
                    for (int i = 0; i < blend.Colors.Length - 1; ++i)
                    {
                        colors[num - i - 1] = colors[i];
                        positions[num - i - 1] = 1 - positions[i];
                    }
                    break;
                case 4:
                    num = (num * 2) - 1;
                    colors = new Color[num];
                    positions = new float[num];
                    for (int i = 0; i < blend.Colors.Length; ++i)
                    {
                        colors[i] = blend.Colors[blend.Colors.Length - i - 1];
                        positions[i] = (1 - blend.Positions[blend.Colors.Length - i - 1]) / 2;
                    };
                    for (int i = 0; i < blend.Colors.Length - 1; ++i)
                    {
                        colors[num - i - 1] = colors[i];
                        positions[num - i - 1] = 1 - positions[i];
                    }
                    break;

            }
            b2.Colors = colors;
            b2.Positions = positions;
            return b2;
        }

        /// <summary>
        /// Maps the worksheet drawing type to the render type. Any type not listed, such as
        /// slicers, arcs or dialog boxes, becomes CellsDrawing, so this method never returns None.
        /// </summary>
        internal static ShapeType GetShapeType(MsoDrawingType msoDrawingType)
        {
            switch (msoDrawingType)
            {
                case MsoDrawingType.Unknown: return ShapeType.Unknown;
                case MsoDrawingType.Group: return ShapeType.Group;
                case MsoDrawingType.TextBox: return ShapeType.TextBox;
                case MsoDrawingType.Line: return ShapeType.Line;
                case MsoDrawingType.Rectangle: return ShapeType.Rectangle;
                case MsoDrawingType.Oval: return ShapeType.Oval;
                case MsoDrawingType.GroupBox: return ShapeType.GroupBox;
                case MsoDrawingType.Button: return ShapeType.Button;
                case MsoDrawingType.CheckBox: return ShapeType.CheckBox;
                case MsoDrawingType.RadioButton: return ShapeType.RadioButton;
                case MsoDrawingType.ListBox: return ShapeType.ListBox;
                case MsoDrawingType.ComboBox: return ShapeType.ComboBox;
                case MsoDrawingType.Label: return ShapeType.Label;
                case MsoDrawingType.Chart: return ShapeType.Chart;
                case MsoDrawingType.Comment: return ShapeType.Comment;
                case MsoDrawingType.Picture: return ShapeType.Picture;
                case MsoDrawingType.ScrollBar: return ShapeType.ScrollBar;
                case MsoDrawingType.Spinner: return ShapeType.Spinner;
                case MsoDrawingType.OleObject: return ShapeType.OleObject;
                case MsoDrawingType.CellsDrawing: return ShapeType.CellsDrawing;
                case MsoDrawingType.Model3D: return ShapeType.Model3d;
                default: return ShapeType.CellsDrawing;
            }
        }

        /// <summary>
        /// Maps dash styles one to one, except that DashDotDot becomes DashLongDashDotDot. Unlisted
        /// styles draw solid.
        /// </summary>
        internal static LineDashStyleType GetLineDashStyle(MsoLineDashStyle msoLineDashStyle)
        {
            switch (msoLineDashStyle)
            {
                case MsoLineDashStyle.Dash: return LineDashStyleType.Dash;
                case MsoLineDashStyle.DashLongDash: return LineDashStyleType.DashLongDash;
                case MsoLineDashStyle.DashDot: return LineDashStyleType.DashDot;
                case MsoLineDashStyle.DashLongDashDot: return LineDashStyleType.DashLongDashDot;
                case MsoLineDashStyle.DashDotDot: return LineDashStyleType.DashLongDashDotDot;
                case MsoLineDashStyle.RoundDot: return LineDashStyleType.RoundDot;
                case MsoLineDashStyle.SquareDot: return LineDashStyleType.SquareDot;
                case MsoLineDashStyle.Solid: return LineDashStyleType.Solid;
                case MsoLineDashStyle.Custom: return LineDashStyleType.Custom;

                default: return LineDashStyleType.Solid;
            }
        }

        /// <summary>
        /// Maps compound line styles; any unlisted style becomes Single.
        /// </summary>
        private static LineStyleType GetLineStyle(MsoLineStyle msoLineStyle)
        {
            switch (msoLineStyle)
            {
                case MsoLineStyle.Single: return LineStyleType.Single;
                case MsoLineStyle.ThickBetweenThin: return LineStyleType.ThickBetweenThin;
                case MsoLineStyle.ThickThin: return LineStyleType.ThickThin;
                case MsoLineStyle.ThinThick: return LineStyleType.ThinThick;
                case MsoLineStyle.ThinThin: return LineStyleType.ThinThin;

                default: return LineStyleType.Single;
            }
        }

        /// <summary>
        /// Maps arrowhead styles; an unlisted style, including none, becomes None.
        /// </summary>
        private static ArrowheadStyleType GetArrowheadStyle(MsoArrowheadStyle msoArrowheadStyle)
        {
            switch (msoArrowheadStyle)
            {
                case MsoArrowheadStyle.Arrow: return ArrowheadStyleType.Arrow;
                case MsoArrowheadStyle.ArrowDiamond: return ArrowheadStyleType.ArrowDiamond;
                case MsoArrowheadStyle.ArrowOpen: return ArrowheadStyleType.ArrowOpen;
                case MsoArrowheadStyle.ArrowOval: return ArrowheadStyleType.ArrowOval;
                case MsoArrowheadStyle.ArrowStealth: return ArrowheadStyleType.ArrowStealth;

                default: return ArrowheadStyleType.None;
            }
        }

        /// <summary>
        /// Maps arrowhead length: Short becomes Narrow and Long becomes Wide in the target enum,
        /// and unlisted values become Narrow.
        /// </summary>
        private static ArrowheadLengthType GetArrowheadLength(MsoArrowheadLength msoArrowheadLength)
        {
            switch (msoArrowheadLength)
            {
                case MsoArrowheadLength.Medium: return ArrowheadLengthType.Medium;
                case MsoArrowheadLength.Short: return ArrowheadLengthType.Narrow;
                case MsoArrowheadLength.Long: return ArrowheadLengthType.Wide;

                default: return ArrowheadLengthType.Narrow;
            }
        }

        /// <summary>
        /// Maps arrowhead width: Wide becomes Long and Narrow becomes Short in the target enum, and
        /// unlisted values become Short.
        /// </summary>
        private static ArrowheadWidthType GetArrowheadWidth(MsoArrowheadWidth msoArrowheadWidth)
        {
            switch (msoArrowheadWidth)
            {
                case MsoArrowheadWidth.Wide: return ArrowheadWidthType.Long;
                case MsoArrowheadWidth.Medium: return ArrowheadWidthType.Medium;
                case MsoArrowheadWidth.Narrow: return ArrowheadWidthType.Short;

                default: return ArrowheadWidthType.Short;
            }
        }

        /// <summary>
        /// Mixed keeps its own state; every value other than Checked and Mixed is drawn unchecked.
        /// </summary>
        private static OptionsType GetOptionsType(CheckValueType checkType)
        {
            switch (checkType)
            {
                case CheckValueType.Checked:
                    return OptionsType.Checked;
                case CheckValueType.Mixed:
                    return OptionsType.Mixed;
                case CheckValueType.UnChecked:
                    return OptionsType.Unchecked;
                default:
                    return OptionsType.Unchecked;
            }
        }

        /// <summary>
        /// Maps fill patterns to GDI+ hatch styles, with gray percentages going to the matching
        /// Percent styles. LargeGrid and any unlisted pattern map to Cross.
        /// </summary>
        internal static System.Drawing.Drawing2D.HatchStyle ToHatchStyle(FillPattern pattern)
        {
            switch (pattern)
            {
                case FillPattern.DarkDownwardDiagonal: return System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal;
                case FillPattern.DarkHorizontal: return System.Drawing.Drawing2D.HatchStyle.DarkHorizontal;
                case FillPattern.DarkUpwardDiagonal: return System.Drawing.Drawing2D.HatchStyle.DarkUpwardDiagonal;
                case FillPattern.DarkVertical: return System.Drawing.Drawing2D.HatchStyle.DarkVertical;
                case FillPattern.DashedDownwardDiagonal: return System.Drawing.Drawing2D.HatchStyle.DashedDownwardDiagonal;
                case FillPattern.DashedHorizontal: return System.Drawing.Drawing2D.HatchStyle.DashedHorizontal;
                case FillPattern.DashedUpwardDiagonal: return System.Drawing.Drawing2D.HatchStyle.DashedUpwardDiagonal;
                case FillPattern.DashedVertical: return System.Drawing.Drawing2D.HatchStyle.DashedVertical;
                case FillPattern.DiagonalBrick: return System.Drawing.Drawing2D.HatchStyle.DiagonalBrick;
                case FillPattern.Divot: return System.Drawing.Drawing2D.HatchStyle.Divot;
                case FillPattern.DottedDiamond: return System.Drawing.Drawing2D.HatchStyle.DottedDiamond;
                case FillPattern.DottedGrid: return System.Drawing.Drawing2D.HatchStyle.DottedGrid;
                case FillPattern.HorizontalBrick: return System.Drawing.Drawing2D.HatchStyle.HorizontalBrick;
                case FillPattern.LargeCheckerBoard: return System.Drawing.Drawing2D.HatchStyle.LargeCheckerBoard;
                case FillPattern.LargeConfetti: return System.Drawing.Drawing2D.HatchStyle.LargeConfetti;
                case FillPattern.LargeGrid: return System.Drawing.Drawing2D.HatchStyle.Cross;
                case FillPattern.LightDownwardDiagonal: return System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal;
                case FillPattern.LightHorizontal: return System.Drawing.Drawing2D.HatchStyle.LightHorizontal;
                case FillPattern.LightUpwardDiagonal: return System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
                case FillPattern.LightVertical: return System.Drawing.Drawing2D.HatchStyle.LightVertical;
                case FillPattern.NarrowHorizontal: return System.Drawing.Drawing2D.HatchStyle.NarrowHorizontal;
                case FillPattern.NarrowVertical: return System.Drawing.Drawing2D.HatchStyle.NarrowVertical;
                case FillPattern.OutlinedDiamond: return System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond;
                case FillPattern.Plaid: return System.Drawing.Drawing2D.HatchStyle.Plaid;
                case FillPattern.Shingle: return System.Drawing.Drawing2D.HatchStyle.Shingle;
                case FillPattern.SmallCheckerBoard: return System.Drawing.Drawing2D.HatchStyle.SmallCheckerBoard;
                case FillPattern.SmallConfetti: return System.Drawing.Drawing2D.HatchStyle.SmallConfetti;
                case FillPattern.SmallGrid: return System.Drawing.Drawing2D.HatchStyle.SmallGrid;
                case FillPattern.SolidDiamond: return System.Drawing.Drawing2D.HatchStyle.SolidDiamond;
                case FillPattern.Sphere: return System.Drawing.Drawing2D.HatchStyle.Sphere;
                case FillPattern.Trellis: return System.Drawing.Drawing2D.HatchStyle.Trellis;
                case FillPattern.Wave: return System.Drawing.Drawing2D.HatchStyle.Wave;
                case FillPattern.Weave: return System.Drawing.Drawing2D.HatchStyle.Weave;
                case FillPattern.WideDownwardDiagonal: return System.Drawing.Drawing2D.HatchStyle.WideDownwardDiagonal;
                case FillPattern.WideUpwardDiagonal: return System.Drawing.Drawing2D.HatchStyle.WideUpwardDiagonal;
                case FillPattern.ZigZag: return System.Drawing.Drawing2D.HatchStyle.ZigZag;
                case FillPattern.Gray5: return System.Drawing.Drawing2D.HatchStyle.Percent05;
                case FillPattern.Gray10: return System.Drawing.Drawing2D.HatchStyle.Percent10;
                case FillPattern.Gray20: return System.Drawing.Drawing2D.HatchStyle.Percent20;
                case FillPattern.Gray25: return System.Drawing.Drawing2D.HatchStyle.Percent25;
                case FillPattern.Gray30: return System.Drawing.Drawing2D.HatchStyle.Percent30;
                case FillPattern.Gray40: return System.Drawing.Drawing2D.HatchStyle.Percent40;
                case FillPattern.Gray50: return System.Drawing.Drawing2D.HatchStyle.Percent50;
                case FillPattern.Gray60: return System.Drawing.Drawing2D.HatchStyle.Percent60;
                case FillPattern.Gray70: return System.Drawing.Drawing2D.HatchStyle.Percent70;
                case FillPattern.Gray75: return System.Drawing.Drawing2D.HatchStyle.Percent75;
                case FillPattern.Gray80: return System.Drawing.Drawing2D.HatchStyle.Percent80;
                case FillPattern.Gray90: return System.Drawing.Drawing2D.HatchStyle.Percent90;
                default: return System.Drawing.Drawing2D.HatchStyle.Cross;
            }
        }

        /// <summary>
        /// Rounds the rotation half away from zero: 30.4 gives 30, 30.5 gives 31 and -30.5 gives
        /// -31, because the cast truncates toward zero after the half is added or subtracted.
        /// </summary>
        private static void SetRotation(Shape source, ShapeShape2007 dest)
        {
            if (source.RotationAngle >= 0)
            {
                dest.Rotation = (int)(source.RotationAngle + 0.5);
            }
            else
            {
                dest.Rotation = (int)(source.RotationAngle - 0.5);
            }
        }

        /// <summary>
        /// Copies the same flip flags that SetTransform copies, in the opposite order.
        /// </summary>
        private static void SetTurn(Shape source, ShapeShape2007 dest)
        {
            dest.IsVerticalFlipped = source.SpContainer.Sp.IsVerticalFlipped;
            dest.IsHorizonalFlipped = source.SpContainer.Sp.IsHorizonalFlipped;
        }

        /// <summary>
        /// Copies begin and end arrowhead style, length and width through the mapping helpers.
        /// </summary>
        private static void SetArrow(LineFormat lineFormat, ShapeShape2007 dest)
        {
            dest.Line.BeginheadStyle = GetArrowheadStyle(lineFormat.BeginArrowheadStyle);
            dest.Line.BeginheadLength = GetArrowheadLength(lineFormat.BeginArrowheadLength);
            dest.Line.BeginheadWidth = GetArrowheadWidth(lineFormat.BeginArrowheadWidth);
            dest.Line.EndheadStyle = GetArrowheadStyle(lineFormat.EndArrowheadStyle);
            dest.Line.EndheadLength = GetArrowheadLength(lineFormat.EndArrowheadLength);
            dest.Line.EndheadWidth = GetArrowheadWidth(lineFormat.EndArrowheadWidth);
        }

        /// <summary>
        /// Copies the WordArt text effect into a new render object, with the preset shape
        /// translated through GetTextEffectShape.
        /// </summary>
        private static void SetTextEffectFormat(Shape source, ShapeShape2007 dest)
        {
            TextEffectFormat textEffect = source.TextEffect;
            ShapeTextEffectFormat shapeTextEffect = new ShapeTextEffectFormat();
            shapeTextEffect.Text = textEffect.Text;
            shapeTextEffect.FontName = textEffect.FontName;
            shapeTextEffect.FontSize = textEffect.FontSize;
            shapeTextEffect.FontItalic = textEffect.FontItalic;
            shapeTextEffect.FontBold = textEffect.FontBold;
            shapeTextEffect.RotatedChars = textEffect.RotatedChars;
            shapeTextEffect.Aligment = textEffect.Aligment;
            shapeTextEffect.PresetShape = GetTextEffectShape(textEffect.PresetShape);
            dest.TextEffectFormat = shapeTextEffect;
        }

        /// <summary>
        /// Maps preset text-effect shapes by name; any unlisted value falls back to ArchDownCurve.
        /// </summary>
        private static PresetTextEffectType GetTextEffectShape(MsoPresetTextEffectShape msoPresetTextEffectShape)
        {
            switch (msoPresetTextEffectShape)
            {
                case MsoPresetTextEffectShape.ArchDownCurve: return PresetTextEffectType.ArchDownCurve;
                case MsoPresetTextEffectShape.ArchDownPour: return PresetTextEffectType.ArchDownPour;
                case MsoPresetTextEffectShape.ArchUpCurve: return PresetTextEffectType.ArchUpCurve;
                case MsoPresetTextEffectShape.ArchUpPour: return PresetTextEffectType.ArchUpPour;
                case MsoPresetTextEffectShape.ButtonCurve: return PresetTextEffectType.ButtonCurve;
                case MsoPresetTextEffectShape.ButtonPour: return PresetTextEffectType.ButtonPour;
                case MsoPresetTextEffectShape.CanDown: return PresetTextEffectType.CanDown;
                case MsoPresetTextEffectShape.CanUp: return PresetTextEffectType.CanUp;
                case MsoPresetTextEffectShape.CascadeDown: return PresetTextEffectType.CascadeDown;
                case MsoPresetTextEffectShape.CascadeUp: return PresetTextEffectType.CascadeUp;
                case MsoPresetTextEffectShape.ChevronDown: return PresetTextEffectType.ChevronDown;
                case MsoPresetTextEffectShape.ChevronUp: return PresetTextEffectType.ChevronUp;
                case MsoPresetTextEffectShape.CircleCurve: return PresetTextEffectType.CircleCurve;
                case MsoPresetTextEffectShape.CirclePour: return PresetTextEffectType.CirclePour;
                case MsoPresetTextEffectShape.CurveDown: return PresetTextEffectType.CurveDown;
                case MsoPresetTextEffectShape.CurveUp: return PresetTextEffectType.CurveUp;
                case MsoPresetTextEffectShape.Deflate: return PresetTextEffectType.Deflate;
                case MsoPresetTextEffectShape.DeflateBottom: return PresetTextEffectType.DeflateBottom;
                case MsoPresetTextEffectShape.DeflateInflate: return PresetTextEffectType.DeflateInflate;
                case MsoPresetTextEffectShape.DeflateInflateDeflate: return PresetTextEffectType.DeflateInflateDeflate;
                case MsoPresetTextEffectShape.DeflateTop: return PresetTextEffectType.DeflateTop;
                case MsoPresetTextEffectShape.DoubleWave1: return PresetTextEffectType.DoubleWave1;
                case MsoPresetTextEffectShape.DoubleWave2: return PresetTextEffectType.DoubleWave2;
                case MsoPresetTextEffectShape.FadeDown: return PresetTextEffectType.FadeDown;
                case MsoPresetTextEffectShape.FadeLeft: return PresetTextEffectType.FadeLeft;
                case MsoPresetTextEffectShape.FadeRight: return PresetTextEffectType.FadeRight;
                case MsoPresetTextEffectShape.FadeUp: return PresetTextEffectType.FadeUp;
                case MsoPresetTextEffectShape.Inflate: return PresetTextEffectType.Inflate;
                case MsoPresetTextEffectShape.InflateBottom: return PresetTextEffectType.InflateBottom;
                case MsoPresetTextEffectShape.InflateTop: return PresetTextEffectType.InflateTop;
                case MsoPresetTextEffectShape.Mixed: return PresetTextEffectType.Mixed;
                case MsoPresetTextEffectShape.PlainText: return PresetTextEffectType.PlainText;
                case MsoPresetTextEffectShape.RingInside: return PresetTextEffectType.RingInside;
                case MsoPresetTextEffectShape.RingOutside: return PresetTextEffectType.RingOutside;
                case MsoPresetTextEffectShape.SlantDown: return PresetTextEffectType.SlantDown;
                case MsoPresetTextEffectShape.SlantUp: return PresetTextEffectType.SlantUp;
                case MsoPresetTextEffectShape.Stop: return PresetTextEffectType.Stop;
                case MsoPresetTextEffectShape.TriangleDown: return PresetTextEffectType.TriangleDown;
                case MsoPresetTextEffectShape.TriangleUp: return PresetTextEffectType.TriangleUp;
                case MsoPresetTextEffectShape.Wave1: return PresetTextEffectType.Wave1;
                case MsoPresetTextEffectShape.Wave2: return PresetTextEffectType.Wave2;

            }
            return PresetTextEffectType.ArchDownCurve;
        }

        /// <summary>
        /// Copies every shadow setting one to one into a new render shadow style.
        /// </summary>
        private static void SetShadow(Shape source, ShapeShape2007 dest)
        {
            MsoShadowStyle style = source.ShadowStyle;
            ShapeShadowStyle shadowStyle = new ShapeShadowStyle();
            shadowStyle.ShadowType = style.ShadowType;
            shadowStyle.EmbossedColor = style.EmbossedColor;
            shadowStyle.ForeColor = style.ForeColor;
            shadowStyle.HasShadow = style.HasShadow;
            shadowStyle.HasShadowObscured = style.HasShadowObscured;
            shadowStyle.OffsetXPt = style.OffsetXPt;
            shadowStyle.OffsetYPt = style.OffsetYPt;
            shadowStyle.OriginXPt = style.OriginXPt;
            shadowStyle.OriginYPt = style.OriginYPt;
            shadowStyle.Opacity = style.Opacity;
            shadowStyle.PerspectiveX = style.PerspectiveX;
            shadowStyle.PerspectiveY = style.PerspectiveY;
            shadowStyle.ScaleXToX = style.ScaleXToX;
            shadowStyle.ScaleXToY = style.ScaleXToY;
            shadowStyle.ScaleYToX = style.ScaleYToX;
            shadowStyle.ScaleYToY = style.ScaleYToY;
            shadowStyle.SecondOffsetXPt = style.SecondOffsetXPt;
            shadowStyle.SecondOffsetYPt = style.SecondOffsetYPt;
            shadowStyle.WeightPt = style.WeightPt;
            dest.ShadowStyle = shadowStyle;
        }

        /// <summary>
        /// Turns one text run into RichCharacter entries on shape. Runs whose font is a TextOptions
        /// are first checked for symbol segments; a run with several segments gets one character
        /// per segment and returns early. Otherwise the bullet level and numbering state are
        /// updated, a visible bullet label is emitted, and the text is split into direction-aware
        /// runs. The stacks and ref parameters belong to the caller, so numbering continues across
        /// the runs of one text body.
        /// </summary>
        public static void GetRichTextList(string text, FontSetting c, Font cFont, ImageOrPrintOptions options, ShapeShape2007 shape, Shape source, TextOptions2007 cTextOptions,
            Stack stackParagraphLvl, Stack stackIndexScheme, ref Point curLvlAndIndex, ref int indexNumberedBullet, ref TextAutonumberScheme preAutonumberScheme)
        {

            TextOptions Coptions = null;
            if (cFont is TextOptions)
            {
                Coptions = (TextOptions)cFont;
            }
            System.Drawing.Font oFont = UtilDrawing.ToFont(text, cFont, options, null);
            shape.FontColor = Color.FromArgb(cFont.Color.ToArgb());
            FontEffectChart effect = CreateFontEffect(cFont);
            // Symbol handling applies only to TextOptions fonts. A single segment only swaps
            // oFont, which is then used by the normal path below.
            if (Coptions != null)
            {
                ArrayList pdfTexts = CellTextParagraph.SeperateStringBySymbol(text);
                Regex r = new Regex(@"([\uF020-\uF0FF]+)");
                if (pdfTexts.Count == 1)
                {
                    bool IsMatched = r.IsMatch(text);
                    if (IsMatched)
                    {
                        oFont = new System.Drawing.Font(UtilDrawing.GetSymbolFontName(cFont), oFont.Size, oFont.Style);
                    }
                    else if (Coptions != null && !IsMatched)
                    {
                        TextTypefaceCollection typefaces = Coptions.Typefaces;
                        if (typefaces.Count == 1 && typefaces[0].Type == TextTypefaceType.Symbol)
                        {
                            string name = UtilDrawing.GetFontNameByLanguage(shape.WorkBook.ThemeData._themeFont, cFont);
                            if (name == null)
                            {
                                Font symbolFont = GetSpecialCopyFont(shape.WorkBook.Worksheets, cFont);
                                oFont = UtilDrawing.ToFont(text, symbolFont, options, null);
                            }
                            else
                            {
                                oFont = new System.Drawing.Font(name, oFont.Size, oFont.Style);
                            }
                        }

                    }
                }
                else if (pdfTexts.Count > 1)
                {
                    for (int j = 0; j < pdfTexts.Count; j++)
                    {
                        string pdfchars = (string)pdfTexts[j];
                        bool IsMatched = r.IsMatch(pdfchars);
                        System.Drawing.Font specialfont = oFont;
                        if (IsMatched)
                        {
                            specialfont = new System.Drawing.Font(UtilDrawing.GetSymbolFontName(cFont), oFont.Size, oFont.Style);
                        }
                        else if (Coptions != null && Coptions.Typefaces.Count > 0)
                        {
                            string[] pands = UtilDrawing.GetSpecialFontNameFronTypefaces(Coptions.Typefaces);

                            string symbolName = pands[1];
                            string symbolType = pands[0];
                            bool needConstruct = symbolType != null;
                            if (needConstruct)
                            {
                                if (symbolName == null)
                                {
                                    string specialFontName = UtilDrawing.GetFontNameByLanguage(shape.WorkBook.ThemeData._themeFont, cFont);
                                    if (specialFontName == null)
                                    {
                                        Font copyFont = GetSpecialCopyFont(shape.WorkBook.Worksheets, cFont);
                                        specialfont = UtilDrawing.ToFont(pdfchars, copyFont, options, null);
                                    }
                                    else
                                    {
                                        specialfont = new System.Drawing.Font(specialFontName, oFont.Size, oFont.Style);
                                    }
                                }
                                else
                                    if (symbolName != symbolType)
                                    {
                                        Font copyFont = GetSpecialCopyFont(shape.WorkBook.Worksheets, cFont);
                                        copyFont.Name = symbolName;
                                        specialfont = UtilDrawing.ToFont(pdfchars, copyFont, options, null);
                                    }
                            }
                        }

                        RichCharacter cCharacter = new RichCharacter(pdfchars, specialfont, Color.FromArgb(255, cFont.Color), effect,
                            RichTextType.Word, c.TextHorizontalAlignment);
                        cCharacter.TextOptions = cTextOptions;
                        CopyParagraphSpace(cCharacter, c);
                        if (Coptions != null)
                        {
                            cCharacter.FontSpacing = Coptions.Spacing;
                        }
                        shape.CharsList.Add(cCharacter);

                    }
                    // Multi-segment text returns here, so bullets and direction-aware splitting
                    // are not applied to it.
                    return;
                }
            }
            // The bullet level is tracked with stacks. At the same level the index is kept. Going
            // deeper saves the current level, index and scheme and restarts at 0. Going shallower
            // pops back to the saved state. For numbered paragraphs at levels 0, 0, 1, 0, the
            // labels are 1., 2., 1., 3.
            Bullet bullet = c.GetInternalBullet();
            if (bullet != null)
            {
                if (curLvlAndIndex.X == c.Paragraph.Level)
                {
                    curLvlAndIndex.Y = indexNumberedBullet;
                }
                else if (curLvlAndIndex.X < c.Paragraph.Level)
                {
                    curLvlAndIndex.Y = indexNumberedBullet;
                    stackParagraphLvl.Push(curLvlAndIndex);
                    stackIndexScheme.Push(preAutonumberScheme);

                    curLvlAndIndex = new Point(c.Paragraph.Level, 0);
                    indexNumberedBullet = curLvlAndIndex.Y;
                    preAutonumberScheme = TextAutonumberScheme.None;
                }
                else
                {
                    while (curLvlAndIndex.X > c.Paragraph.Level && stackParagraphLvl.Count > 0)
                    {
                        curLvlAndIndex = (Point)stackParagraphLvl.Pop();
                        indexNumberedBullet = curLvlAndIndex.Y;

                        preAutonumberScheme = (TextAutonumberScheme)stackIndexScheme.Pop();
                    }
                }
                // A change of numbering scheme at the same level restarts the count. The first
                // numbered item at a level adopts its scheme.
                if (bullet.Type == BulletType.AutoNumbered)
                {
                    AutoNumberedBulletValue bulletValue = (AutoNumberedBulletValue)(object)bullet.BulletValue;
                    if (indexNumberedBullet == 0)
                    {
                        preAutonumberScheme = bulletValue.AutonumberScheme;
                    }

                    if (bulletValue.AutonumberScheme != preAutonumberScheme)
                    {
                        indexNumberedBullet = 0;
                        preAutonumberScheme = bulletValue.AutonumberScheme;
                    }
                }
            }
            // A visible bullet is emitted only for a run with real text; line-break runs and empty
            // runs neither get a label nor advance the count.
            if (bullet != null && bullet.IsVisible && text != "\n" && text != "")
            {
                string bulletText = bullet.Text;
                bulletText = GetBulletText(bullet, indexNumberedBullet);
                indexNumberedBullet++;
                if (!string.IsNullOrEmpty(bulletText))
                {
                    // A bullet with its own typeface uses that font name at the run's size. The
                    // bullet colour follows the run unless the bullet sets a colour of its own.
                    System.Drawing.Font bulletFont = oFont;
                    if (bullet.Typeface != null)
                    {
                        bulletFont = new System.Drawing.Font(UtilDrawing.GetBulletFontName(bullet.Typeface, source.ThemeData._themeFont), oFont.Size);
                    }
                    System.Drawing.Color bulletColor = Color.FromArgb(255, cFont.Color);
                    if (!bullet.InternalColor.InnerAuto)
                    {
                        bulletColor = Color.FromArgb(255, bullet.InternalColor.GetDisplayColor(shape.WorkBook));
                    }
                    RichCharacter character = new RichCharacter(bulletText, bulletFont, bulletColor, effect, RichTextType.Word, c.TextHorizontalAlignment);
                    character.TextOptions = null;//项目符号不需要spacing 
                    if (c.GetInternalBullet() != null)
                    {
                        character.IsBullet = true;
                        character.Bullet.Copy(c.GetInternalBullet(), null);
                    }
                    CopyParagraphSpace(character, c);
                    if (Coptions != null)
                    {
                        character.FontSpacing = Coptions.Spacing;
                    }
                    shape.CharsList.Add(character);
                    // A space is placed between the bullet label and the run text.
                    if (!string.IsNullOrEmpty(text))
                    {
                        text = " " + text;
                    }
                }
            }

            // The text is split into direction-aware runs. If none come back, the whole text is
            // added as one character with the run's font, colour and spacing.
            ArrayList langArrayList = UtilDrawing.GetArabicDataFormatRunList(text, source.TextDirection, c.Font, false);
            RichCharactersCollection arabicChars = new RichCharactersCollection();
            UtilDrawing.ToArabicRichText(langArrayList, arabicChars, oFont, Color.FromArgb(255, cFont.Color), effect);
            if (langArrayList.Count > 0)
            {

                for (int i = 0; i < langArrayList.Count; i++)
                {
                    RichCharacter character = new RichCharacter(arabicChars[i].Text, arabicChars[i].Font, arabicChars[i].FontColor, arabicChars[i].FontEffect,
                       RichTextType.Word, c.TextHorizontalAlignment);
                    character.TextOptions = cTextOptions;
                    CopyParagraphSpace(character, c);
                    if (Coptions != null)
                    {
                        character.FontSpacing = Coptions.Spacing;
                    }
                    shape.CharsList.Add(character);
                }
            }
            else
            {
                RichCharacter character = new RichCharacter(text, oFont, Color.FromArgb(255, cFont.Color), effect, RichTextType.Word, c.TextHorizontalAlignment);
                character.TextOptions = cTextOptions;
                CopyParagraphSpace(character, c);
                if (Coptions != null)
                {
                    character.FontSpacing = Coptions.Spacing;
                }
                shape.CharsList.Add(character);
            }
        }
        /// <summary>
        /// Splits text into matched and unmatched parts in order, prefixing each match with
        /// "[-T-]". For "abc" followed by CJK text the result is "[-T-]abc" and then the CJK part.
        /// A CJK character followed by "a" gives the CJK character, then "[-T-]a". Text with no
        /// match at all, and empty text, return an empty list, because the unmatched tail is added
        /// only after at least one match.
        /// </summary>
        public static ArrayList SeperateStringByPattern(string text, string pattern)
        {
            Regex r = new Regex(pattern);
            ArrayList arrList = new ArrayList();
            int textLen = text.Length;
            for (int i = 0; i < textLen; )
            {
                Match m = r.Match(text, i);
                if (m.Success)
                {
                    if (i != m.Index) arrList.Add(text.Substring(i, m.Index - i));
                    arrList.Add("[-T-]" + m.Value);
                    i = m.Index + m.Length;
                }
                else
                {
                    if (i > 0)
                    {
                        arrList.Add(text.Substring(i));
                    }
                    break;
                }
            }
            return arrList;
        }
    }
}
