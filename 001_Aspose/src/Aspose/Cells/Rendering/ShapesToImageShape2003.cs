/*
 * Renders a worksheet drawing object to an image, a stream, a bitmap or a canvas by first copying
 * it into a ShapeShape2003 render model and then handing that model to a graphics surface built by
 * GraphicsFactory. Charts skip the model and are rendered by their embedded Chart instead. Every
 * non-chart entry point follows the same order: build the model with GetShapeType, fill it with
 * SetShape, move a shape whose model is not marked as grouped to the origin, stop if Check fails,
 * then create the surface through GetGraphics and save or read it. SetShape is recursive for
 * groups and shares state with the source through two flags, IsCallByPdf and
 * IsExportShapeByRender, which it copies into the model and then clears on the source, so a caller
 * must set them before each conversion.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Collections;
using System.Drawing.Drawing2D;

using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.MsoDrawing;
using Aspose.Cells.Charts;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Drawing.Shape;


namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Stateless static helper; every method works only on the Shape and ShapeShape2003 passed in,
    /// apart from the two flags SetShape clears on the source.
    /// </summary>
    class ShapesToImageShape2003
    {
        //Gets the size of shape bound.
        [Aspose.Cells.Internal.Porting.CXXDetachLocalMemberReturn]
        internal static System.Drawing.RectangleF Calculate(Shape source)
        {
            // A chart's bound comes straight from its embedded chart's ChartObject as left, top,
            // width and height, with no render model built.
            if (source.MsoDrawingType == MsoDrawingType.Chart)
            {
                Chart dest = ((ChartShape)source).Embedded;
                return new RectangleF((float)dest.ChartObject.Left, (float)dest.ChartObject.Top, (float)dest.ChartObject.Width, (float)dest.ChartObject.Height);
            }

            // The bound is read only after the model has been filled by SetShape and CalculatePDF
            // has run on it, so the rectangle reflects the copied position, size and rotation
            // handling.
            ShapeShape2003 shape = new ShapeShape2003(GetShapeType(source.MsoDrawingType));
            SetShape(source, shape);
            shape.CalculatePDF();
            return shape.ActualRectPDF;
        }

        /// <summary>
        /// Returns where the drawn shape sits: (0,0) for a chart, the model's X and Y after drawing
        /// for other shapes, and PointF.Empty, which is also (0,0), when the shape fails Check or
        /// no surface is created.
        /// </summary>
        internal static PointF ToImageInternal(Stream stream, ImageOrPrintOptions options, Shape source)
        {
            if (source.MsoDrawingType == MsoDrawingType.Chart)
            {
                Chart dest = ((ChartShape)source).Embedded;
                dest.ToImage(stream, options);
                return new PointF(0, 0);
            }

            ShapeShape2003 shape = new ShapeShape2003(GetShapeType(source.MsoDrawingType));
            SetShape(source, shape);
            // Unless the model is marked as grouped, its position is reset to the origin, so the
            // image starts at the shape's own top-left corner instead of its place on the sheet.
            if (!shape.IsInGroup)
            {
                shape.X = 0;
                shape.Y = 0;
            }
            // Check runs after SetShape and the origin reset; when it fails nothing is written to
            // the stream.
            if (!shape.Check())
                return PointF.Empty;
            ImageType imageType = options.ImageType;
            // The surface size comes from the model's ActualRect, so GetGraphics must follow
            // SetShape and Check.
            AbstractGraphics graphics = GetGraphics(source, shape, stream, imageType, options);
            if (graphics != null)
            {
                // SaveImage writes the finished image into the stream given to GetGraphics; the
                // returned point is the model position used for drawing.
                graphics.SaveImage();
                return new PointF(shape.X, shape.Y);
            }
            return PointF.Empty;
        }

        #region ToImage
        /// <summary>
        /// For charts the ImageType is turned into a System.Drawing ImageFormat before calling the
        /// chart; for other shapes a fresh ImageOrPrintOptions is built whose only set value is the
        /// requested ImageType.
        /// </summary>
        internal static void ToImage(Stream stream, ImageType imageFormat, Shape source)
        {
            if (source.MsoDrawingType == MsoDrawingType.Chart)
            {
                Chart dest = ((ChartShape)source).Embedded;
                dest.ToImage(stream, ImageHelper.ImageTypeToImageFormat(imageFormat));
            }
            else
            {
                ShapeShape2003 shape = new ShapeShape2003(GetShapeType(source.MsoDrawingType));
                SetShape(source, shape);
                if (!shape.IsInGroup)
                {
                    shape.X = 0;
                    shape.Y = 0;
                }
                // A shape that fails Check returns silently and writes nothing to the stream.
                if (!shape.Check()) return;
                ImageOrPrintOptions options = new ImageOrPrintOptions();
                options.ImageType = imageFormat;
                AbstractGraphics graphics = GetGraphics(source, shape, stream, imageFormat, options);
                if (graphics != null)
                {
                    graphics.SaveImage();
                }
            }
        }

        /// <summary>
        /// Chart files are written by the chart itself; for other shapes the output format is taken
        /// from the file extension, with Bmp passed as the fallback, and the options argument still
        /// controls the rest of the rendering.
        /// </summary>
        internal static void ToImage(string imageFile, ImageOrPrintOptions options, Shape source)
        {
            if (source.MsoDrawingType == MsoDrawingType.Chart)
            {
                Chart dest = ((ChartShape)source).Embedded;
                dest.ToImage(imageFile, options);
            }
            else
            {
                ShapeShape2003 shape = new ShapeShape2003(GetShapeType(source.MsoDrawingType));
                SetShape(source, shape);
                if (!shape.IsInGroup)
                {
                    shape.X = 0;
                    shape.Y = 0;
                }
                // Check is tested before the file is opened, so a shape that cannot be drawn
                // leaves no file behind.
                if (!shape.Check()) return;
                ImageType imageType = ImageType.Bmp;
                imageType = UtilDrawing.ParseImageFormat(Path.GetExtension(imageFile), imageType);
                // FileMode.Create makes a new file or truncates an existing one, and the using
                // block closes it after SaveImage, including when drawing throws.
                using (FileStream saveStream = new FileStream(imageFile, FileMode.Create))
                {
                    AbstractGraphics graphics = GetGraphics(source, shape, saveStream, imageType, options);
                    if (graphics != null)
                    {
                        graphics.SaveImage();
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as the internal stream variant, except no position is returned; the image
        /// type comes from options.ImageType.
        /// </summary>
        internal static void ToImage(Stream stream, ImageOrPrintOptions options, Shape source)
        {
            if (source.MsoDrawingType == MsoDrawingType.Chart)
            {
                Chart dest = ((ChartShape)source).Embedded;
                dest.ToImage(stream, options);
            }
            else
            {
                ShapeShape2003 shape = new ShapeShape2003(GetShapeType(source.MsoDrawingType));
                SetShape(source, shape);
                if (!shape.IsInGroup)
                {
                    shape.X = 0;
                    shape.Y = 0;
                }
                if (!shape.Check()) return;
                ImageType imageType = options.ImageType;
                AbstractGraphics graphics = GetGraphics(source, shape, stream, imageType, options);
                if (graphics != null)
                {
                    graphics.SaveImage();
                }
            }
        }

        /// <summary>
        /// Returns an in-memory bitmap instead of writing anything: the surface gets a null stream
        /// and Bmp only as its format, and the result comes from GetBitmap; null is returned when
        /// Check fails or no surface exists.
        /// </summary>
        internal static System.Drawing.Bitmap ToImage(ImageOrPrintOptions options, Shape source)
        {
            if (source.MsoDrawingType == MsoDrawingType.Chart)
            {
                Chart dest = ((ChartShape)source).Embedded;
                return dest.ToImage(options);
            }
            else
            {
                ShapeShape2003 shape = new ShapeShape2003(GetShapeType(source.MsoDrawingType));
                SetShape(source, shape);
                if (!shape.IsInGroup)
                {
                    shape.X = 0;
                    shape.Y = 0;
                }
                if (!shape.Check()) return null;
                ImageType imageType = ImageType.Bmp;
                // With no save stream the surface keeps the drawing in memory so GetBitmap can
                // hand it back.
                AbstractGraphics graphics = GetGraphics(source, shape, null, imageType, options);
                if (graphics != null)
                {
                    System.Drawing.Bitmap image = graphics.GetBitmap();
                    return image;
                }
            }
            return null;
        }

        /// <summary>
        /// Produces a GarmenixCanvas instead of a raster image; an empty canvas is returned when
        /// the shape fails Check.
        /// </summary>
        internal static GarmenixCanvas ToGarmenixCanvas(Shape source,bool isBlackAndWhite, ImageOrPrintOptions options)
        {
            if (source.MsoDrawingType == MsoDrawingType.Chart)
            {
                Chart dest = ((ChartShape)source).Embedded;
                // The chart gets a fresh options object that carries over only the warning
                // callback from the caller's options, together with the black-and-white flag.
                ImageOrPrintOptions opts=new ImageOrPrintOptions();
                opts.WarningCallback = options.WarningCallback;
                return dest.ToGarmenixCanvas(isBlackAndWhite,opts);
            }
            // Only this entry point swaps the source for its display shape before building the
            // model, so all later reads, including the default font lookup, use the display shape.
            source = source.ToDisplayShape();
            ShapeShape2003 shape = new ShapeShape2003(GetShapeType(source.MsoDrawingType));
            SetShape(source, shape);
            if (!shape.IsInGroup)
            {
                shape.X = 0;
                shape.Y = 0;
            }
            if (!shape.Check()) return new GarmenixCanvas();
            // Sizes are rounded up so no fractional edge is cut off; a width of 120.2 becomes 121.
            SizeF size = shape.ActualRect.Size;
            int graphicsType = GraphicsFactory.GarmenixGraphcis;
            // The canvas-producing graphics type is requested and cast to GarmenixGraphics; it
            // gets no save stream and no options object, only Bmp as its format and a text handler
            // for the workbook's default font.
            GarmenixGraphics graphics = (GarmenixGraphics)GraphicsFactory.CreateGraphics(graphicsType,
                (int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height), ImageFormat.Bmp, null, null, shape, options.GetTextHandler(
                        source.Worksheet.Workbook.Worksheets.DefaultFont.Name));
            return graphics.ToGarmenixCanvas();
        }

        /// <summary>
        /// Builds a native drawing surface for a filled model; its pixel size is the model's
        /// ActualRect rounded up, so 100.3 by 50 gives 101 by 50, and text is handled with the
        /// default font of the source's workbook.
        /// </summary>
        private static AbstractGraphics GetGraphics(Shape source, ShapeShape2003 dest, Stream saveStream, ImageType imageFormat, ImageOrPrintOptions options)
        {
            int graphicsType = GraphicsFactory.NativeGraphics;
            SizeF size = dest.ActualRect.Size;
            AbstractGraphics graphics = GraphicsFactory.CreateGraphics(graphicsType,
                (int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height), ImageHelper.ImageTypeToImageFormat(imageFormat), options, saveStream, dest, options.GetTextHandler(
                        source.Worksheet.Workbook.Worksheets.DefaultFont.Name));

            return graphics;

        }

        #endregion ToImage

        #region SetShape
        /// <summary>
        /// Get the first point of current shape.
        /// </summary>
        /// <param name="source">Shape object</param>
        /// <returns>an array holding the x and y of the first point</returns>
        private static float[] ToXY(Shape source)
        {
            // Position of a grouped shape relative to its outermost ancestor: each step up adds
            // the shape's relative scale times the parent's size, and the loop ends without adding
            // the top-level ancestor's own Left and Top. For example a relative x scale of 0.25
            // inside a parent 400 wide adds 100.
            float x = 0, y = 0;
            Shape s = source;
            while (s.IsInGroup || s.IsInChart)
            {
                Shape parentShape;
                // A group placed inside a chart has a ShapeCollection as parent, so the chart's
                // ChartObject is used as the parent box; in every other case the parent is cast to
                // Shape.
                if (s.IsInChart && s.IsGroup && s.ShapeParent is ShapeCollection)
                    parentShape = ((Chart)((ShapeCollection)s.ShapeParent).Parent).ChartObject;
                else parentShape = (Shape)s.ShapeParent;
                // When the parent is rotated between 45 and 135 degrees its width and height are
                // used the other way round, so the x scale is applied to the parent's height and
                // the y scale to its width.
                if (parentShape.IsRotation45_135)
                {
                    x += (float)s.GetRelavtiveXYScale(true) * parentShape.Height;
                    y += (float)s.GetRelavtiveXYScale(false) * parentShape.Width;
                }
                else
                {
                    x += (float)s.GetRelavtiveXYScale(true) * parentShape.Width;
                    y += (float)s.GetRelavtiveXYScale(false) * parentShape.Height;

                }

                // Moving up one level; a shape nested two groups deep collects two offsets before
                // the loop stops at a top-level shape.
                s = parentShape;
            }
            // A straight connector in a group that ends up with a negative y is moved down by half
            // the difference between its anchor bottom, scaled by parent height over 4000, and its
            // own height. Example: bottom 2000, parent height 200 and connector height 40 give
            // 100, so y grows by 30.
            if (y < 0 && source.IsInGroup && source.Type == AutoShapeType.StraightConnector)
            {

                Shape parentShape = (Shape)source.ShapeParent;
                float bottom = source.SpContainer.ClientAnchor.Bottom * parentShape.Height / 4000f;
                y = y + (bottom - source.Height) / 2;
            }
            return new float[] { x, y };
        }


        /// <summary>
        /// Moves the model's origin for shapes rotated between 45 and 135 degrees so the rotated
        /// box keeps the same centre; applies to grouped shapes, to lines, straight connectors,
        /// right arrows, left braces and plain text, and to text boxes and rectangles inside
        /// charts.
        /// </summary>
        private static void ChangePosForRotion(Shape source, ShapeShape2003 dest)
        {
            bool koffoo = false;
            if (source.IsInGroup)
                koffoo = true;
            else
            {
                if ((source.Type == AutoShapeType.Line
                     || source.Type == AutoShapeType.StraightConnector
                     || source.Type == AutoShapeType.RightArrow
                     || source.Type == AutoShapeType.LeftBrace)
                    || source.Type == AutoShapeType.TextPlainText)
                    koffoo = true;

                if (source.IsInChart && (source.Type == AutoShapeType.TextBox || source.Type == AutoShapeType.Rectangle))
                    koffoo = true;

            }
            if (koffoo)
            {
                // Width and height are read from the source, not the model, because the model's
                // width and height are assigned only after this method runs.
                int w = source.Width;
                int h = source.Height;
                // Half the gap between width and height is the shift; with width 100 and height 40
                // the gap is 60, so X grows by 30 and Y shrinks by 30. Integer division drops odd
                // halves, so a gap of 61 also shifts by 30.
                int abs = Math.Abs(w - h);

                if (w > h)
                {

                    if (source.IsRotation45_135)
                    {
                        dest.X += abs / 2;
                        dest.Y -= abs / 2;
                    }

                }
                else
                {
                    // A tall shape moves the other way: with width 40 and height 100, X shrinks by
                    // 30 and Y grows by 30.
                    if (source.IsRotation45_135)
                    {
                        dest.X -= abs / 2;
                        dest.Y += abs / 2;
                    }
                }

            }
        }

        /// <summary>
        /// Copies a source shape into the model: text margins first, then position and size, then
        /// per-type details, then fill, borders, flips and the two render flags. Groups call it
        /// again for every child, so a whole tree is converted in one call.
        /// </summary>
        internal static void SetShape(Shape source, ShapeShape2003 dest)
        {
            Aspose.Cells.Drawing.Texts.ShapeTextAlignment alig = source.TextBody.TextAlignment;
            ShapeTextFrame frame = new ShapeTextFrame();
            // The source link, text frame and AutoMargins flag are set before any early return, so
            // even a skipped shape carries them.
            dest.SourceShape = source;
            if (!alig.IsAutoMargin)
            {
                // Margins are converted from points to pixels and truncated; at 96 DPI a 7.2 pt
                // margin gives 9.6 and is stored as 9.
                frame.LeftMargin = (int)(alig.LeftMarginPt * UnitHelper.DPI / 72d);
                frame.TopMargin = (int)(alig.TopMarginPt * UnitHelper.DPI / 72d);
                frame.RightMargin = (int)(alig.RightMarginPt * UnitHelper.DPI / 72d);
                frame.BottomMargin = (int)(alig.BottomMarginPt * UnitHelper.DPI / 72d);
            }
            else
            {
                // With automatic margins all four are zero and the AutoMargins flag carries the
                // choice instead.
                frame.LeftMargin = 0;
                frame.TopMargin = 0;
                frame.RightMargin = 0;
                frame.BottomMargin = 0;
            }

            dest.TextFrame = frame;
            dest.AutoMargins = alig.IsAutoMargin;

            // An early return here leaves the model without position, size, fill or borders, and
            // skips the flag clearing at the end, so both flags stay set on the source.
            if (dest.Type == ShapeType.None) return;			//Use None not Unknown,because when new a ShapeInfo,Type=Unknown

            // Shapes with no usable size are dropped here, with the same partly filled result as
            // above.
            if (!CheckShape(source)) return;

            if (source.IsHidden) return;

            // Only the third and fourth values of the rotated transform are used, as the model's
            // width and height.
            float[] wh = source.GetXfrm(source.RotationAngle);
            // A top-level shape keeps its sheet position, later reset to the origin by the
            // callers; a grouped shape gets its offset inside the outermost group from ToXY.
            if (!source.IsInGroup)
            {
                dest.X = source.Left;
                dest.Y = source.Top;
            }
            else
            {
                float[] ps = ToXY(source);
                dest.X = ps[0];
                dest.Y = ps[1];
            }
            // The rotation shift must come after X and Y are set, since it adds to them.
            ChangePosForRotion(source, dest);
            dest.Width = wh[2];
            dest.Height = wh[3];
            dest.IsInChart = source.IsInChart;
            dest.AutoShapeType = source.AutoShapeType;
            // The outline is read once and shared by the arrow and border steps.
            LineFormat outline = source.GetInnerOutline(OpType.Displaying, false);
            switch (source.MsoDrawingType)
            {
                case MsoDrawingType.Group:
                    GroupShape groupDrawing = (GroupShape)(object)source;
                    // Children are sorted by ascending ZOrderPosition with an insertion step, so
                    // lower ones are drawn first. A child goes in before the first strictly higher
                    // entry, so equal positions keep their original order; z-orders 3, 1, 2 become
                    // [3], then [1, 3], then [1, 2, 3].
                    ArrayList groupedShapes = new ArrayList();
                    foreach (Shape shape in groupDrawing.GetGroupedShapes())
                    {
                        if (groupedShapes.Count == 0)
                        { groupedShapes.Add(shape); }
                        else
                        {
                            bool isAdd = false;
                            for (int i = 0; i < groupedShapes.Count; i++)
                            {
                                Shape s = (Shape)groupedShapes[i];
                                if (s.ZOrderPosition > shape.ZOrderPosition)
                                {
                                    groupedShapes.Insert(i, shape);
                                    isAdd = true;
                                    break;
                                }
                            }
                            if (!isAdd) groupedShapes.Add(shape);
                        }
                    }
                    // The group's own rotation is set before its children are converted.
                    SetRotation(source, dest);
                    for (int i = 0; i < groupedShapes.Count; i++)
                    {
                        Shape groupedShape = (Shape)groupedShapes[i];
                        // The export flag is passed to each child before the recursive call clears
                        // it on that child, and it is read from the group before the group's own
                        // flag is cleared after the switch.
                        groupedShape.IsExportShapeByRender = source.IsExportShapeByRender;
                        ShapeShape2003 groupedDrawing2003 = new ShapeShape2003(GetShapeType(groupedShape.MsoDrawingType));
                        // The parent link and grouped mark are set before the recursive call so
                        // the child model is treated as grouped when it is drawn.
                        groupedDrawing2003.Parent = dest;
                        groupedDrawing2003.IsInGroup = true;
                        // A chart child carries its embedded chart in the model; it is still
                        // passed through SetShape like any other child.
                        if (groupedShape.MsoDrawingType == MsoDrawingType.Chart)
                        {
                            groupedDrawing2003.IsChart = true;
                            groupedDrawing2003.Chart = ((ChartShape)groupedShapes[i]).Embedded;
                        }
                        // Nested groups repeat the same sorting and recursion one level further
                        // down.
                        SetShape(groupedShape, groupedDrawing2003);
                        dest.GroupShapeList.Add(groupedDrawing2003);
                    }
                    break;
                // Text boxes, rectangles and dialog boxes take their text and their rotation.
                case MsoDrawingType.TextBox:
                    TextBox textBox = (TextBox)(object)source;
                    SetTxo(textBox.TextBody, dest);
                    SetRotation(source, dest);
                    break;
                // A line takes its arrowheads, the corner it is drawn from, which depends on its
                // flips, and its rotation; it has no text.
                case MsoDrawingType.Line:
                    LineShape lineShape = (LineShape)(object)source;
                    SetArrow(outline, dest);
                    SetLineDrawType(source, dest);
                    SetRotation(source, dest);
                    break;
                case MsoDrawingType.Rectangle:
                    RectangleShape rectShape = (RectangleShape)(object)source;
                    SetTxo(rectShape.TextBody, dest);
                    SetRotation(source, dest);
                    break;

                case MsoDrawingType.DialogBox:
                    DialogBox dialogBoxShape = (DialogBox)(object)source;
                    SetTxo(dialogBoxShape.TextBody, dest);
                    SetRotation(source, dest);
                    break;
                // Ovals, group boxes, buttons and labels take text only; no rotation is copied for
                // them.
                case MsoDrawingType.Oval:
                    Oval ov = (Oval)(object)source;
                    SetTxo(ov.TextBody, dest);
                    break;
                case MsoDrawingType.GroupBox:
                    GroupBox groupBox = (GroupBox)(object)source;
                    SetTxo(groupBox.TextBody, dest);
                    break;
                case MsoDrawingType.Button:
                    Button button = (Button)(object)source;
                    SetTxo(button.TextBody, dest);
                    break;
                case MsoDrawingType.CheckBox:
                    CheckBox checkBox = (CheckBox)(object)source;
                    SetTxo(checkBox.TextBody, dest);
                    // The checkbox's three states map to checked, mixed and unchecked; any other
                    // value counts as unchecked.
                    dest.OptionsType = GetOptionsType(checkBox.CheckedValue);
                    break;
                case MsoDrawingType.RadioButton:
                    RadioButton radioButton = (RadioButton)(object)source;
                    SetTxo(radioButton.TextBody, dest);
                    // A radio button has only two states, taken from IsChecked.
                    if (radioButton.IsChecked)
                        dest.OptionsType = OptionsType.Checked;
                    else dest.OptionsType = OptionsType.Unchecked;
                    break;
                case MsoDrawingType.ListBox:
                    ListBox listBox = (ListBox)(object)source;
                    // List values are read only when the list box has an input range and it
                    // resolves to a range.
                    if (listBox.m_inputRange != null)
                    {
                        Range range = listBox.LinkedRange;
                        if (range != null)
                        {
                            // Values come from the first column of the linked range, one per row,
                            // so rows 2 to 5 give four entries.
                            for (int i = range.Area.StartRow; i <= range.Area.EndRow; i++)
                            {
                                Cell cell = range.cells.CheckCell(i, range.Area.StartColumn);
                                if (cell == null)
                                {
                                    // A missing cell adds an empty string so list positions still
                                    // line up with rows.
                                    dest.ListValues.Add("");
                                    continue;
                                }
                                dest.ListValues.Add(cell.InnerGetStringValue);
                            }
                        }
                        // The selection is copied only when the list box has one, and only when it
                        // has an input range.
                        if (listBox.Selectlist != null)
                            dest.SelectedListValuesIndex = listBox.Selectlist;
                    }
                    break;
                case MsoDrawingType.ComboBox:
                    ComboBox comboBox = (ComboBox)(object)source;
                    // A combo box fills its list the same way as a list box, with one entry per
                    // row of the first column and empty strings for missing cells.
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
                                    continue;
                                }
                                dest.ListValues.Add(cell.InnerGetStringValue);
                            }
                        }
                        // The selected value is copied only when set and only when an input range
                        // exists.
                        if (comboBox.SelectedValue != null)
                            dest.SelectedValue = comboBox.SelectedValue;
                    }
                    break;
                case MsoDrawingType.Label:
                    Label label = (Label)(object)source;
                    SetTxo(label.TextBody, dest);
                    break;
                case MsoDrawingType.Comment:
                    CommentShape comment = (CommentShape)(object)source;
                    // A comment takes its arrow target and box anchor from cells, and its text
                    // from the embedded comment's text object rather than the shape's text body.
                    SetCommentShapePosition(comment, dest);
                    SetTxo(comment.Embedded.Txo, dest);
                    break;
                case MsoDrawingType.Picture:
                // Pictures and OLE objects take only their rotation here; their fill and border
                // still come from the shared steps after the switch.
                case MsoDrawingType.OleObject:
                    SetRotation(source, dest);
                    break;
                // Polygons copy line corner, arrows, adjust values, text, rotation, text effect
                // and custom paths.
                case MsoDrawingType.Polygon:
                    SetLineDrawType(source, dest);
                    SetArrow(outline, dest);
                    SetGeomtry(source, dest);
                    SetTxo(source.TextBody, dest);
                    SetRotation(source, dest);
                    SetTextEffectFormat(source, dest);
                    SetPathList(source, dest);
                    break;
                // Generic drawings copy the same as polygons plus the shadow, which no other type
                // receives.
                case MsoDrawingType.CellsDrawing:

                    SetLineDrawType(source, dest);
                    SetArrow(outline, dest);
                    SetGeomtry(source, dest);
                    SetTxo(source.TextBody, dest);
                    SetRotation(source, dest);
                    SetTextEffectFormat(source, dest);
                    SetShadow(source, dest);
                    SetPathList(source, dest);
                    break;
                // Arcs take line corner, text, adjust values and rotation, but no arrows, text
                // effect or paths.
                case MsoDrawingType.Arc:
                    SetLineDrawType(source, dest);
                    SetTxo(source.TextBody, dest);
                    SetGeomtry(source, dest);
                    SetRotation(source, dest);
                    break;
                // Scroll bars and spinners copy their current value and range only; types missing
                // from the switch get no per-type data.
                case MsoDrawingType.ScrollBar:
                    {
                        ScrollBar scrollBar = (ScrollBar)(object)source;
                        dest.CurrentValue = scrollBar.CurrentValue;
                        dest.Min = scrollBar.Min;
                        dest.Max = scrollBar.Max;
                    }
                    break;
                case MsoDrawingType.Spinner:
                    {
                        Spinner spinner = (Spinner)(object)source;
                        dest.CurrentValue = spinner.CurrentValue;
                        dest.Min = spinner.Min;
                        dest.Max = spinner.Max;
                    }
                    break;
            }

            // Fill, borders and flips are set for every shape that passed the early checks, after
            // the per-type step.
            SetFillFormat2003(source, dest);

            SetBorders(outline, dest);

            SetTransform(source, dest);
            // Each flag is moved from source to model and cleared on the source, so it affects a
            // single conversion and must be set again before the next.
            dest.IsCallByPdf = source.IsCallByPdf;
            source.IsCallByPdf = false;
            dest.IsExportShapeByRender = source.IsExportShapeByRender;
            source.IsExportShapeByRender = false;
        }

        /// <summary>
        /// Copies the shape's horizontal and vertical flips into the model.
        /// </summary>
        private static void SetTransform(Shape source, ShapeShape2003 dest)
        {
            dest.IsHorizonalFlipped = source.SpContainer.Sp.IsHorizonalFlipped;
            dest.IsVerticalFlipped = source.SpContainer.Sp.IsVerticalFlipped;
        }

        private static bool CheckShape(Shape shape)
        {
            int width = shape.Width, height = shape.Height;
            switch (shape.AutoShapeType)
            {
                case AutoShapeType.NotPrimitive:
                case AutoShapeType.Line:
                case AutoShapeType.StraightConnector:
                case AutoShapeType.ElbowConnector:
                    if (width == 0 && height == 0) return false;
                    if (width < 0 || height < 0) return false;
                    break;
                default:
                    if (width <= 0 || height <= 0) return false;
                    break;
            }
            return true;
        }
        //Converts a transparency (0-1) to the color's alpha ((1-transparency)*255).
        private static System.Drawing.Color ToColor(double transparency, System.Drawing.Color color)
        {
            // A transparency of 0.25 gives alpha 191, since 0.75 times 255 is 191.25 and the cast
            // truncates.
            return System.Drawing.Color.FromArgb((int)((1 - transparency) * 255), color);
        }

        /// <summary>
        /// Copies the fill into the model's fill; when the source is not filled nothing is changed
        /// and the model keeps whatever fill it started with.
        /// </summary>
        private static void SetFillFormat2003(Shape source, ShapeShape2003 destShape)
        {
            if (!source.IsFilled) return;
            FillFormat sourceFill = source.InnerFormat.Fill;
            ShapeFillFormat destFill = destShape.Fill.FillFormat;
            destShape.Fill.FillFormat = destFill;

            // Solid and automatic fills use a plain colour and clear FillFormat; gradient, pattern
            // and texture keep the format object and set its type; fill types not listed leave the
            // model's fill unchanged.
            switch (sourceFill.FillType)
            {
                case FillType.Solid:
                    {
                        destShape.Fill.IsNoFill = false;
                        destShape.Fill.FillColor = ToColor(sourceFill.SolidFill.Transparency, sourceFill.SolidFill.Color);
                        destShape.Fill.FillFormat = null;
                        break;
                    }

                case FillType.Automatic:
                    {
                        destShape.Fill.IsNoFill = false;
                        // An automatic fill is opaque white.
                        destShape.Fill.FillColor = ToColor(0, System.Drawing.Color.White);
                        destShape.Fill.FillFormat = null;
                        break;
                    }
                case FillType.Gradient:
                    {
                        destShape.Fill.IsNoFill = false;
                        destFill.FillFormatType = ShapeFillFormatType.Gradient;
                        ToGradientFill(source, destFill.GradientFill);
                        break;
                    }
                case FillType.Pattern:
                    {
                        destShape.Fill.IsNoFill = false;
                        destFill.FillFormatType = ShapeFillFormatType.Pattern;
                        PatternFill patternFill = sourceFill.PatternFill;
                        // Pattern colours with zero alpha are made opaque before use, and the
                        // pattern is turned into a System.Drawing hatch style.
                        destFill.SetPattern(ToColor(patternFill.ForegroundColor), ToColor(patternFill.BackgroundColor), ToHatchStyle(sourceFill.Pattern));
                        break;
                    }
                case FillType.Texture:
                    {
                        // A texture with no picture data is shown as no fill.
                        if (sourceFill.TextureFill.ImageData == null)
                        {
                            destShape.Fill.IsNoFill = true;
                        }
                        else
                        {
                            // Any exception while copying the texture turns the fill off instead
                            // of failing the whole render.
                            try
                            {
                                destShape.Fill.IsNoFill = false;
                                destFill.FillFormatType = ShapeFillFormatType.Texture;
                                ToTextureFill(sourceFill.TextureFill, destFill.TextureFill);

                                if (sourceFill.TextureFill.ImageData == null) break;
                                byte[] data = sourceFill.TextureFill.ImageData;
                                 


                                destFill.TextureFill.ImageData = data;
                            }
                            catch
                            {
                                destShape.Fill.IsNoFill = true;
                            }

                        }



                        break;
                    }
                case FillType.None:
                    {
                        destShape.Fill.IsNoFill = true;
                        break;
                    }
            }
        }

        /// <summary>
        /// Copies how a texture is laid out: tiled textures take offset, scale, alignment and
        /// mirroring; stretched ones take the four edge offsets, the picture type and the scale. A
        /// null texture leaves the target unchanged.
        /// </summary>
        private static void ToTextureFill(TextureFill source, ShapeTextureFill dest)
        {
            if (source == null) return;
            dest.IsTiling = source.IsTiling;
            if (source.IsTiling)
            {
                dest.OffsetX = source.TilePicOption.OffsetX;
                dest.OffsetY = source.TilePicOption.OffsetY;
                dest.ScaleX = source.TilePicOption.ScaleX;
                dest.ScaleY = source.TilePicOption.ScaleY;
                dest.Alignment = UtilDrawing.CheckTileAlignmentType(source.TilePicOption.AlignmentType);
                dest.MirrorType = source.TilePicOption.MirrorType;
            }
            else
            {
                dest.FillPictrueType = source.PicFormatOption.Type;
                dest.OffsetsLeft = source.PicFormatOption.Left;
                dest.OffsetsRight = source.PicFormatOption.Right;
                dest.OffsetsTop = source.PicFormatOption.Top;
                dest.OffsetsBottom = source.PicFormatOption.Bottom;
                dest.StackAndScaleWithValue = source.PicFormatOption.Scale;
            }
        }
        /// <summary>
        /// Copies angle, type, direction and every stop of the shape's gradient; does nothing when
        /// the shape has no gradient fill.
        /// </summary>
        private static void ToGradientFill(Shape shape, ShapeGradientFill dest)
        {
            if (shape.Fill.GradientFill == null) return;
            Workbook workbook = shape.Sheets.Workbook;
            GradientFill source = shape.Fill.GradientFill;
            dest.Angle = source.Angle;
            dest.FillType = source.FillType;
            dest.DirectionType = source.DirectionType;
            for (int i = 0; i < source.GradientStops.Count; i++)
            {
                GradientStop stop = source.GradientStops[i];
                int r = stop.CellsColor.Color.R;
                int g = stop.CellsColor.Color.G;
                int b = stop.CellsColor.Color.B;
                // Stop alpha is a percentage turned into a byte with integer maths, so 50 gives
                // 127; only red, green and blue are taken from the stop's colour.
                System.Drawing.Color color = System.Drawing.Color.FromArgb(stop.Alpha * 255 / 100, r, g, b);
                dest.GradientStops.Add(color, (float)stop.Position);
            }
        }

        /// <summary>
        /// Copies the outline into the model's line: a line with no fill is marked as absent and
        /// its other settings are left untouched.
        /// </summary>
        private static void SetBorders(LineFormat lineFormat, ShapeShape2003 dest)
        {
            bool isNoLine = lineFormat.FillType == FillType.None;
            dest.Line.IsNoLine = isNoLine;

            if (!isNoLine)
            {
                dest.Line.DashStyle = GetLineDashStyle(lineFormat.DashStyle);
                dest.Line.Style = GetLineStyle(lineFormat.CompoundType);

                //Line weight must not < 1
                dest.Line.Weight = (int)(lineFormat.Weight * UnitHelper.DPI / 72.0 + 0.5);
                if (dest.Line.Weight < 1) dest.Line.Weight = 1;

                // The line colour's alpha comes from the outline's transparency, in the same way
                // as a solid fill.
                dest.Line.ForeColor = ToColor(lineFormat.Transparency, lineFormat.ForegroundColor);
            }
        }

        /// <summary>
        /// Copies style, length and width of both arrowheads into the model's naming; unknown
        /// values fall back to no arrow and the smallest sizes.
        /// </summary>
        private static void SetArrow(LineFormat outline, ShapeShape2003 dest)
        {
            dest.Line.BeginheadStyle = GetArrowheadStyle(outline.BeginArrowheadStyle);
            dest.Line.BeginheadLength = GetArrowheadLength(outline.BeginArrowheadLength);
            dest.Line.BeginheadWidth = GetArrowheadWidth(outline.BeginArrowheadWidth);

            dest.Line.EndheadStyle = GetArrowheadStyle(outline.EndArrowheadStyle);
            dest.Line.EndheadLength = GetArrowheadLength(outline.EndArrowheadLength);
            dest.Line.EndheadWidth = GetArrowheadWidth(outline.EndArrowheadWidth);
        }

        /// <summary>
        /// Copies text, font, colour, wrapping and alignment into the model; with null or empty
        /// text it returns before touching anything, so the model keeps no text or font from this
        /// call.
        /// </summary>
        private static void SetTxo(FontSettingCollection txo, ShapeShape2003 shape)
        {
            if (txo.Text == null || txo.Text == "") return;
            string text = txo.Text;
            shape.Text = text;
            ShapeTextAlignment alig = txo.TextAlignment;

            Font inner = txo.GetInnerFont();
            // The inner font gives the default font and an opaque text colour; rich text below may
            // replace both.
            if (inner != null)
            {
                shape.Font = UtilDrawing.ToFont("", inner, null, null);
                shape.FontColor = System.Drawing.Color.FromArgb(255, inner.Color);
            }
            Font font = txo.Font;
            shape.IsTextWrapped = alig.IsTextWrapped;
            shape.TextHorizontalAlignment = txo.DisplayTextHorizontalAlignment;
            shape.TextVerticalAlignment = alig.TextVerticalAlignment;
            shape.TextOrientation = alig.TextOrientationType;
            // Rich text with a single run simply uses that run's font; with several runs each run
            // goes into CharsList as a word-level character run with its own font and opaque
            // colour.
            if (txo.IsRichText)
            {
                ArrayList fonts = txo.GetCharacters(false, true);
                if (fonts.Count == 1)
                {
                    FontSetting setting = (FontSetting)fonts[0];
                    string textStr = text.Substring(setting.StartIndex, setting.Length);
                    shape.Font = UtilDrawing.ToFont("", setting.Font, null, null);
                }
                else
                {
                    // The flag stays true only while every run matches the first one in font and
                    // RGB colour and no run has a text effect; once false it never turns back.
                    bool b = true;
                    System.Drawing.Color color = System.Drawing.Color.Empty;
                    System.Drawing.Font font1 = null;
                    for (int i = 0; i < fonts.Count; i++)
                    {
                        FontSetting setting = (FontSetting)fonts[i];
                        string textStr = text.Substring(setting.StartIndex, setting.Length);
                        var font2 = UtilDrawing.ToFont("", setting.Font, null, null);
                        // Each run overwrites the shape colour, so when runs differ the shape ends
                        // with the last run's colour.
                        shape.FontColor = System.Drawing.Color.FromArgb(255, setting.Font.Color);
                        if (i == 0)
                        {
                            font1 = font2;
                            color = System.Drawing.Color.FromArgb(255, setting.Font.Color);
                        }
                        else
                        {
                            if (b && (!IsFontSame(font1, font2) || color.R != setting.Font.Color.R || color.G != setting.Font.Color.G || color.B != setting.Font.Color.B
                                || IsHaveEffect(setting.Font)))
                            {
                                b = false;//single one
                            }
                        }
                        RichCharacter richCharacter = new RichCharacter(textStr, font2,
                            System.Drawing.Color.FromArgb(255, setting.Font.Color), RichTextType.Word);
                        shape.CharsList.Add(richCharacter);
                    }
                    // When all runs match, the first run's font and colour become the shape's,
                    // e.g. two runs both Arial 11 black; a red second run keeps the last colour
                    // instead.
                    if (b && fonts.Count > 1)
                    {
                        shape.Font = font1;
                        shape.FontColor = color;
                    }
                }
            }

        }

        /// <summary>
        /// Two fonts count as the same when name, size, bold, italic, strikeout and underline all
        /// match; a null against a non-null font is different.
        /// </summary>
        private static bool IsFontSame(System.Drawing.Font font1, System.Drawing.Font font2)
        {
            if ((font1 == null && font2 != null) || (font2 == null && font1 != null))
            {
                return false;
            }
            if (font1.Name != font2.Name)
            {
                return false;
            }
            if (font1.Size != font2.Size)
            {
                return false;
            }
            if (font1.Bold != font2.Bold)
            {
                return false;
            }
            if (font1.Italic != font2.Italic)
            {
                return false;
            }
            if (font1.Strikeout != font2.Strikeout)
            {
                return false;
            }
            if (font1.Underline != font2.Underline)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A run has an effect when it is sub- or superscript with a non-zero offset, uses any caps
        /// type other than None, or normalizes heights; a subscript with offset 0 does not count.
        /// </summary>
        private static bool IsHaveEffect(Font font)
        {
            if ((font.IsSubscript || font.IsSuperscript) && font.ScriptOffset != 0)
            {
                return true;
            }
            if (font.CapsType != CapsType.None)
            {
                return true;
            }
            if (font.IsNormalizeHeights)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The comment arrow points at the commented cell while the box is anchored at its
        /// upper-left cell, so the two may differ.
        /// </summary>
        private static void SetCommentShapePosition(CommentShape source, ShapeShape2003 dest)
        {
            dest.CommentArrowColumn = source.Comment.Column;
            dest.CommentArrowRow = source.Comment.Row;

            dest.Column = source.UpperLeftColumn;
            dest.Row = source.UpperLeftRow;
        }
        private static void SetLineDrawType(Shape source, ShapeShape2003 dest)
        {
            // The corner comes from the two flips: no flips gives 1, both gives 3, vertical only
            // gives 2, and the final branch covers horizontal only with 4.
            if (!source.SpContainer.Sp.IsVerticalFlipped && !source.SpContainer.Sp.IsHorizonalFlipped)
            {
                dest.LineDrawType = 1;//Top Left
            }
            else if (source.SpContainer.Sp.IsVerticalFlipped && source.SpContainer.Sp.IsHorizonalFlipped)
            {
                dest.LineDrawType = 3;//Top right
            }
            else if (source.SpContainer.Sp.IsVerticalFlipped && !source.SpContainer.Sp.IsHorizonalFlipped)
            {
                dest.LineDrawType = 2;//Bottom Left
            }
            else
            {
                dest.LineDrawType = 4;//Bottom right
            }
        }

        /// <summary>
        /// A zero alpha is taken as an unset value and made opaque; any other alpha, including
        /// partial transparency, is kept.
        /// </summary>
        private static System.Drawing.Color ToColor(System.Drawing.Color cellColor)
        {
            if (cellColor.A == 0)
            {
                return System.Drawing.Color.FromArgb(255, cellColor);
            }
            return cellColor;
        }

        private static System.Drawing.Color ToDarkColor(System.Drawing.Color color2, double gradientDegree)
        {
            // Below 0.5 the colour is scaled toward black by twice the degree, so at 0.25 a red of
            // 200 becomes 100; above 0.5 it moves toward white by twice the distance from 1, so at
            // 0.75 it becomes 227. Exactly 0.5 leaves it unchanged; the other branches return an
            // opaque colour.
            if (gradientDegree < 0.5)
            {
                double weight = gradientDegree * 2;
                color2 = System.Drawing.Color.FromArgb((int)(color2.R * weight), (int)(color2.G * weight), (int)(color2.B * weight));
            }
            else if (gradientDegree > .5)
            {
                double weight = (1 - gradientDegree) * 2;
                color2 = System.Drawing.Color.FromArgb((int)(color2.R + (255 - color2.R) * weight),
                    (int)(color2.G + (255 - color2.G) * weight), (int)(color2.B + (255 - color2.B) * weight));
            }
            return color2;
        }

        /// <summary>
        /// Rebuilds a colour blend for a variant: 1 returns the same blend object, 2 reverses
        /// colours and mirrors positions, 3 packs the stops into the first half and mirrors them
        /// into the second, 4 does the same starting from the reversed stops. Any other variant
        /// leaves both arrays null.
        /// </summary>
        private static System.Drawing.Drawing2D.ColorBlend ConvertBlend(System.Drawing.Drawing2D.ColorBlend blend, int variant)
        {

            System.Drawing.Drawing2D.ColorBlend converted = new System.Drawing.Drawing2D.ColorBlend();
            System.Drawing.Color[] newColors = null;
            float[] newPositions = null;
            int newLength = blend.Colors.Length;
            switch (variant)
            {
                case 1: // linear scale
                    return blend;
                case 2: // reverse scale
                    newColors = new System.Drawing.Color[newLength];
                    newPositions = new float[newLength];
                    for (int i = 0; i < blend.Colors.Length; i++)
                    {
                        newColors[i] = blend.Colors[newLength - i - 1];
                        newPositions[i] = 1 - blend.Positions[newLength - i - 1];
                    }
                    break;
                case 3: // triangle
                    // A mirrored blend shares its middle stop, so n stops become 2n-1; colours A,
                    // B at 0 and 1 become A at 0, B at 0.5 and A at 1.
                    newLength = newLength * 2 - 1;
                    newColors = new System.Drawing.Color[newLength];
                    newPositions = new float[newLength];
                    for (int i = 0; i < blend.Colors.Length; i++)
                    {
                        newColors[i] = blend.Colors[i];
                        newPositions[i] = blend.Positions[i] / 2;
                    }
                    for (int i = 0; i < blend.Colors.Length - 1; i++)
                    {
                        newColors[newLength - i - 1] = newColors[i];
                        newPositions[newLength - i - 1] = 1 - newPositions[i];
                    }
                    break;
                case 4: // reverse triangle
                    newLength = newLength * 2 - 1;
                    newColors = new System.Drawing.Color[newLength];
                    newPositions = new float[newLength];
                    for (int i = 0; i < blend.Colors.Length; i++)
                    {
                        newColors[i] = blend.Colors[blend.Colors.Length - i - 1];
                        newPositions[i] = (1 - blend.Positions[blend.Colors.Length - i - 1]) / 2;
                    }
                    for (int i = 0; i < blend.Colors.Length - 1; i++)
                    {
                        newColors[newLength - i - 1] = newColors[i];
                        newPositions[newLength - i - 1] = 1 - newPositions[i];
                    }
                    break;
            }
            converted.Colors = newColors;
            converted.Positions = newPositions;
            return converted;

        }

        #endregion SetShape
        #region SetShapePropertyHelper
        /// <summary>
        /// Maps a drawing type to the model's shape type; arcs share the generic drawing type,
        /// Unknown stays Unknown, and any unlisted type gives None, which makes SetShape stop after
        /// setting the text frame.
        /// </summary>
        internal static ShapeType GetShapeType(MsoDrawingType msoDrawingType)
        {
            switch (msoDrawingType)
            {
                case MsoDrawingType.Unknown:
                    return ShapeType.Unknown;
                case MsoDrawingType.Group:
                    return ShapeType.Group;
                case MsoDrawingType.TextBox:
                    return ShapeType.TextBox;
                case MsoDrawingType.Line:
                    return ShapeType.Line;
                case MsoDrawingType.Rectangle:
                    return ShapeType.Rectangle;
                case MsoDrawingType.Oval:
                    return ShapeType.Oval;
                case MsoDrawingType.GroupBox:
                    return ShapeType.GroupBox;
                case MsoDrawingType.Button:
                    return ShapeType.Button;
                case MsoDrawingType.CheckBox:
                    return ShapeType.CheckBox;
                case MsoDrawingType.RadioButton:
                    return ShapeType.RadioButton;
                case MsoDrawingType.ListBox:
                    return ShapeType.ListBox;
                case MsoDrawingType.ComboBox:
                    return ShapeType.ComboBox;
                case MsoDrawingType.Label:
                    return ShapeType.Label;
                case MsoDrawingType.Chart:
                    return ShapeType.Chart;
                case MsoDrawingType.Comment:
                    return ShapeType.Comment;
                case MsoDrawingType.ScrollBar:
                    return ShapeType.ScrollBar;
                case MsoDrawingType.Spinner:
                    return ShapeType.Spinner;
                case MsoDrawingType.Picture:
                    return ShapeType.Picture;
                case MsoDrawingType.OleObject:
                    return ShapeType.OleObject;
                case MsoDrawingType.Polygon:
                    return ShapeType.Polygon;
                case MsoDrawingType.DialogBox:
                    return ShapeType.DialogBox;
                case MsoDrawingType.CellsDrawing:
                case MsoDrawingType.Arc:
                    return ShapeType.CellsDrawing;
            }
            return ShapeType.None;

        }

        /// <summary>
        /// Dash styles map one to one except dash-dot-dot, which maps to the long dash-dot-dot
        /// style; unknown styles draw solid.
        /// </summary>
        private static LineDashStyleType GetLineDashStyle(MsoLineDashStyle msoLineDashStyle)
        {
            switch (msoLineDashStyle)
            {
                case MsoLineDashStyle.Dash:
                    return LineDashStyleType.Dash;
                case MsoLineDashStyle.DashLongDash:
                    return LineDashStyleType.DashLongDash;
                case MsoLineDashStyle.DashDot:
                    return LineDashStyleType.DashDot;
                case MsoLineDashStyle.DashLongDashDot:
                    return LineDashStyleType.DashLongDashDot;
                case MsoLineDashStyle.DashDotDot:
                    return LineDashStyleType.DashLongDashDotDot;
                case MsoLineDashStyle.RoundDot:
                    return LineDashStyleType.RoundDot;
                case MsoLineDashStyle.SquareDot:
                    return LineDashStyleType.SquareDot;
                case MsoLineDashStyle.Solid:
                    return LineDashStyleType.Solid;
                case MsoLineDashStyle.Custom:
                    return LineDashStyleType.Custom;
                default:
                    return LineDashStyleType.Solid;
            }
        }

        /// <summary>
        /// Compound line styles map one to one; anything unlisted draws as a single line.
        /// </summary>
        private static LineStyleType GetLineStyle(MsoLineStyle msoLineStyle)
        {
            switch (msoLineStyle)
            {
                case MsoLineStyle.Single:
                    return LineStyleType.Single;
                case MsoLineStyle.ThickBetweenThin:
                    return LineStyleType.ThickBetweenThin;
                case MsoLineStyle.ThickThin:
                    return LineStyleType.ThickThin;
                case MsoLineStyle.ThinThick:
                    return LineStyleType.ThinThick;
                case MsoLineStyle.ThinThin:
                    return LineStyleType.ThinThin;
                default:
                    return LineStyleType.Single;
            }
        }

        /// <summary>
        /// Unlisted arrowhead styles map to None, so no head is drawn.
        /// </summary>
        private static ArrowheadStyleType GetArrowheadStyle(MsoArrowheadStyle msoArrowheadStyle)
        {
            switch (msoArrowheadStyle)
            {
                case MsoArrowheadStyle.Arrow:
                    return ArrowheadStyleType.Arrow;
                case MsoArrowheadStyle.ArrowDiamond:
                    return ArrowheadStyleType.ArrowDiamond;
                case MsoArrowheadStyle.ArrowOpen:
                    return ArrowheadStyleType.ArrowOpen;
                case MsoArrowheadStyle.ArrowOval:
                    return ArrowheadStyleType.ArrowOval;
                case MsoArrowheadStyle.ArrowStealth:
                    return ArrowheadStyleType.ArrowStealth;
                default:
                    return ArrowheadStyleType.None;
            }
        }

        /// <summary>
        /// Short maps to Narrow and Long to Wide in the model's length naming; anything unlisted is
        /// treated as Narrow.
        /// </summary>
        private static ArrowheadLengthType GetArrowheadLength(MsoArrowheadLength msoArrowheadLength)
        {
            switch (msoArrowheadLength)
            {
                case MsoArrowheadLength.Medium:
                    return ArrowheadLengthType.Medium;
                case MsoArrowheadLength.Short:
                    return ArrowheadLengthType.Narrow;
                case MsoArrowheadLength.Long:
                    return ArrowheadLengthType.Wide;
                default:
                    return ArrowheadLengthType.Narrow;
            }
        }

        /// <summary>
        /// Wide maps to Long and Narrow to Short in the model's width naming; anything unlisted is
        /// treated as Short.
        /// </summary>
        private static ArrowheadWidthType GetArrowheadWidth(MsoArrowheadWidth msoArrowheadWidth)
        {
            switch (msoArrowheadWidth)
            {
                case MsoArrowheadWidth.Wide:
                    return ArrowheadWidthType.Long;
                case MsoArrowheadWidth.Medium:
                    return ArrowheadWidthType.Medium;
                case MsoArrowheadWidth.Narrow:
                    return ArrowheadWidthType.Short;
                default:
                    return ArrowheadWidthType.Short;
            }
        }

        /// <summary>
        /// Mixed keeps its own state; every other unlisted value becomes Unchecked.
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
        /// Gets hatch style from FillPattern
        /// </summary>
        /// <param name="pattern">the FillPattern</param>
        /// <returns>HatchStyle</returns>
        private static HatchStyle ToHatchStyle(FillPattern pattern)
        {
            switch (pattern)
            {
                case FillPattern.DarkDownwardDiagonal:
                    return HatchStyle.DarkDownwardDiagonal;
                case FillPattern.DarkHorizontal:
                    return HatchStyle.DarkHorizontal;
                case FillPattern.DarkUpwardDiagonal:
                    return HatchStyle.DarkUpwardDiagonal;
                case FillPattern.DarkVertical:
                    return HatchStyle.DarkVertical;
                case FillPattern.DashedDownwardDiagonal:
                    return HatchStyle.DashedDownwardDiagonal;
                case FillPattern.DashedHorizontal:
                    return HatchStyle.DashedHorizontal;
                case FillPattern.DashedUpwardDiagonal:
                    return HatchStyle.DashedUpwardDiagonal;
                case FillPattern.DashedVertical:
                    return HatchStyle.DashedVertical;
                case FillPattern.DiagonalBrick:
                    return HatchStyle.DiagonalBrick;
                case FillPattern.Divot:
                    return HatchStyle.Divot;
                case FillPattern.DottedDiamond:
                    return HatchStyle.DottedDiamond;
                case FillPattern.DottedGrid:
                    return HatchStyle.DottedGrid;
                case FillPattern.HorizontalBrick:
                    return HatchStyle.HorizontalBrick;
                case FillPattern.LargeCheckerBoard:
                    return HatchStyle.LargeCheckerBoard;
                case FillPattern.LargeConfetti:
                    return HatchStyle.LargeConfetti;
                case FillPattern.LargeGrid:
                    return HatchStyle.Cross;
                case FillPattern.LightDownwardDiagonal:
                    return HatchStyle.LightDownwardDiagonal;
                case FillPattern.LightHorizontal:
                    return HatchStyle.LightHorizontal;
                case FillPattern.LightUpwardDiagonal:
                    return HatchStyle.LightUpwardDiagonal;
                case FillPattern.LightVertical:
                    return HatchStyle.LightVertical;
                case FillPattern.NarrowHorizontal:
                    return HatchStyle.NarrowHorizontal;
                case FillPattern.NarrowVertical:
                    return HatchStyle.NarrowVertical;
                case FillPattern.OutlinedDiamond:
                    return HatchStyle.OutlinedDiamond;
                case FillPattern.Plaid:
                    return HatchStyle.Plaid;
                case FillPattern.Shingle:
                    return HatchStyle.Shingle;
                case FillPattern.SmallCheckerBoard:
                    return HatchStyle.SmallCheckerBoard;
                case FillPattern.SmallConfetti:
                    return HatchStyle.SmallConfetti;
                case FillPattern.SmallGrid:
                    return HatchStyle.SmallGrid;
                case FillPattern.SolidDiamond:
                    return HatchStyle.SolidDiamond;
                case FillPattern.Sphere:
                    return HatchStyle.Sphere;
                case FillPattern.Trellis:
                    return HatchStyle.Trellis;
                case FillPattern.Wave:
                    return HatchStyle.Wave;
                case FillPattern.Weave:
                    return HatchStyle.Weave;
                case FillPattern.WideDownwardDiagonal:
                    return HatchStyle.WideDownwardDiagonal;
                case FillPattern.WideUpwardDiagonal:
                    return HatchStyle.WideUpwardDiagonal;
                case FillPattern.ZigZag:
                    return HatchStyle.ZigZag;
                case FillPattern.Gray5:
                    return HatchStyle.Percent05;
                case FillPattern.Gray10:
                    return HatchStyle.Percent10;
                case FillPattern.Gray20:
                    return HatchStyle.Percent20;
                case FillPattern.Gray25:
                    return HatchStyle.Percent25;
                case FillPattern.Gray30:
                    return HatchStyle.Percent30;
                case FillPattern.Gray40:
                    return HatchStyle.Percent40;
                case FillPattern.Gray50:
                    return HatchStyle.Percent50;
                case FillPattern.Gray60:
                    return HatchStyle.Percent60;
                case FillPattern.Gray70:
                    return HatchStyle.Percent70;
                case FillPattern.Gray75:
                    return HatchStyle.Percent75;
                case FillPattern.Gray80:
                    return HatchStyle.Percent80;
                case FillPattern.Gray90:
                    return HatchStyle.Percent90;
                default:
                    return HatchStyle.Cross;
            }
        }
        /// <summary>
        /// Sets the properties about geometry 
        /// </summary>
        /// <param name="source">Shape object</param>
        /// <param name="dest">ShapeShape2003 object</param>
        private static void SetGeomtry(Shape source, ShapeShape2003 dest)
        {
            // Replaces the model's geometry on each call and adds one adjust value for every
            // property id from 0x147 up to 0x150 that the shape defines, in ascending id order,
            // keeping the id alongside the value.
            dest.Geometry = new ShapeGeometry();
            GeometryProperties03 gpt03 = source.GetGeometryProperties03();
            for (int i = 0x147; i < 0x151; i++)
            {
                if (gpt03.CheckExistence((ShapePropertyID)i))
                {
                    int v = gpt03.GetAdjustValue((ShapePropertyID)i);
                    AgdShape agd = new AgdShape();
                    agd.ID = i;
                    agd.Value = v;
                    dest.Geometry.AdjustValues.Add(agd);
                }
            }
        }

        /// <summary>
        /// Rounds the angle half away from zero, since the int cast truncates toward zero: 30.5
        /// becomes 31 and -30.5 becomes -31.
        /// </summary>
        private static void SetRotation(Shape source, ShapeShape2003 dest)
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
        /// Copies text effect settings into the model; a temporary workbook font is built from the
        /// effect's name, style and size so that the stored font name is the one on the resolved
        /// System.Drawing font rather than the raw name.
        /// </summary>
        private static void SetTextEffectFormat(Shape source, ShapeShape2003 dest)
        {
            TextEffectFormat tef = source.TextEffect;
            string text = tef.Text;
            string fontName = tef.FontName;
            bool fItalic = tef.FontItalic;
            bool fBold = tef.FontBold;
            int size = tef.FontSize;
            Font font = new Font(source.Worksheet.Workbook.Worksheets, null, false);
            font.Name = fontName;
            font.IsItalic = fItalic;
            font.IsBold = fBold;
            font.Size = size;
            System.Drawing.Font font2 = UtilDrawing.ToFont(text, font, null, null);
            ShapeTextEffectFormat tef1 = new ShapeTextEffectFormat();
            tef1.Text = text;
            tef1.FontName = font2.Name;
            // The size stored is the effect's integer size, not the size of the resolved font.
            tef1.FontSize = size;
            tef1.FontItalic = fItalic;
            tef1.FontBold = fBold;

            tef1.RotatedChars = tef.RotatedChars;
            tef1.Aligment = tef.Aligment;
            tef1.PresetShape = GetTextEffectShape(tef.PresetShape);
            dest.TextEffectFormat = tef1;
        }
        /// <summary>
        /// Maps each preset text effect shape by name; any unlisted preset falls back to
        /// ArchDownCurve.
        /// </summary>
        private static PresetTextEffectType GetTextEffectShape(MsoPresetTextEffectShape msoPresetTextEffectShape)
        {
            switch (msoPresetTextEffectShape)
            {
                case MsoPresetTextEffectShape.ArchDownCurve:
                    return PresetTextEffectType.ArchDownCurve;
                case MsoPresetTextEffectShape.ArchDownPour:
                    return PresetTextEffectType.ArchDownPour;
                case MsoPresetTextEffectShape.ArchUpCurve:
                    return PresetTextEffectType.ArchUpCurve;
                case MsoPresetTextEffectShape.ArchUpPour:
                    return PresetTextEffectType.ArchUpPour;
                case MsoPresetTextEffectShape.ButtonCurve:
                    return PresetTextEffectType.ButtonCurve;
                case MsoPresetTextEffectShape.ButtonPour:
                    return PresetTextEffectType.ButtonPour;
                case MsoPresetTextEffectShape.CanDown:
                    return PresetTextEffectType.CanDown;
                case MsoPresetTextEffectShape.CanUp:
                    return PresetTextEffectType.CanUp;
                case MsoPresetTextEffectShape.CascadeDown:
                    return PresetTextEffectType.CascadeDown;
                case MsoPresetTextEffectShape.CascadeUp:
                    return PresetTextEffectType.CascadeUp;
                case MsoPresetTextEffectShape.ChevronDown:
                    return PresetTextEffectType.ChevronDown;
                case MsoPresetTextEffectShape.ChevronUp:
                    return PresetTextEffectType.ChevronUp;
                case MsoPresetTextEffectShape.CircleCurve:
                    return PresetTextEffectType.CircleCurve;
                case MsoPresetTextEffectShape.CirclePour:
                    return PresetTextEffectType.CirclePour;
                case MsoPresetTextEffectShape.CurveDown:
                    return PresetTextEffectType.CurveDown;
                case MsoPresetTextEffectShape.CurveUp:
                    return PresetTextEffectType.CurveUp;
                case MsoPresetTextEffectShape.Deflate:
                    return PresetTextEffectType.Deflate;
                case MsoPresetTextEffectShape.DeflateBottom:
                    return PresetTextEffectType.DeflateBottom;
                case MsoPresetTextEffectShape.DeflateInflate:
                    return PresetTextEffectType.DeflateInflate;
                case MsoPresetTextEffectShape.DeflateInflateDeflate:
                    return PresetTextEffectType.DeflateInflateDeflate;
                case MsoPresetTextEffectShape.DeflateTop:
                    return PresetTextEffectType.DeflateTop;
                case MsoPresetTextEffectShape.DoubleWave1:
                    return PresetTextEffectType.DoubleWave1;
                case MsoPresetTextEffectShape.DoubleWave2:
                    return PresetTextEffectType.DoubleWave2;
                case MsoPresetTextEffectShape.FadeDown:
                    return PresetTextEffectType.FadeDown;
                case MsoPresetTextEffectShape.FadeLeft:
                    return PresetTextEffectType.FadeLeft;
                case MsoPresetTextEffectShape.FadeRight:
                    return PresetTextEffectType.FadeRight;
                case MsoPresetTextEffectShape.FadeUp:
                    return PresetTextEffectType.FadeUp;
                case MsoPresetTextEffectShape.Inflate:
                    return PresetTextEffectType.Inflate;
                case MsoPresetTextEffectShape.InflateBottom:
                    return PresetTextEffectType.InflateBottom;
                case MsoPresetTextEffectShape.InflateTop:
                    return PresetTextEffectType.InflateTop;
                case MsoPresetTextEffectShape.Mixed:
                    return PresetTextEffectType.Mixed;
                case MsoPresetTextEffectShape.PlainText:
                    return PresetTextEffectType.PlainText;
                case MsoPresetTextEffectShape.RingInside:
                    return PresetTextEffectType.RingInside;
                case MsoPresetTextEffectShape.RingOutside:
                    return PresetTextEffectType.RingOutside;
                case MsoPresetTextEffectShape.SlantDown:
                    return PresetTextEffectType.SlantDown;
                case MsoPresetTextEffectShape.SlantUp:
                    return PresetTextEffectType.SlantUp;
                case MsoPresetTextEffectShape.Stop:
                    return PresetTextEffectType.Stop;
                case MsoPresetTextEffectShape.TriangleDown:
                    return PresetTextEffectType.TriangleDown;
                case MsoPresetTextEffectShape.TriangleUp:
                    return PresetTextEffectType.TriangleUp;
                case MsoPresetTextEffectShape.Wave1:
                    return PresetTextEffectType.Wave1;
                case MsoPresetTextEffectShape.Wave2:
                    return PresetTextEffectType.Wave2;
                default:
                    return PresetTextEffectType.ArchDownCurve;
            }
        }
        /// <summary>
        /// Copies path points in order into integer System.Drawing points; the source argument is
        /// not read.
        /// </summary>
        private static ArrayList ConvertShapePoints(Shape source, ShapePathPointCollection points)
        {
            ArrayList newPoints = new ArrayList();
            for (int j = 0; j < points.Count; j++)
            {
                ShapePathPoint tempPoint = points[j];
                Point newPoint = new Point(tempPoint.X, tempPoint.Y);
                newPoints.Add(newPoint);
            }
            return newPoints;
        }
        /// <summary>
        /// Copies a custom geometry's paths into the model; shapes without custom geometry, or with
        /// no paths, leave GeoPath unset.
        /// </summary>
        private static void SetPathList(Shape source, ShapeShape2003 dest)
        {
            if (!source.IsCustomGeom)
                return;
            ShapePathCollection paths = ((CustomGeometry)(source.Geometry)).Paths;
            GeomPathsInfo geoInfo = new GeomPathsInfo();
            ShapeSegmentPathCollection segements = null;
            ArrayList geomInfos = new ArrayList();
            if (paths.Count == 0)
            {
                return;
            }
            // Each path becomes one entry with its stroke flag, a fill flag that is false only for
            // fill mode None, one PathInfo per segment, and the width and height of its coordinate
            // space.
            foreach (ShapePath path in paths)
            {
                ArrayList infos = new ArrayList();
                if (infos.Count > 0)
                {
                    infos.Clear();
                }
                GeomPathInfo geoInfo1 = new GeomPathInfo();
                geoInfo1.ShowStroke = path.ShowStroke;
                geoInfo1.ShowFill = (path.FillMode != PathFillMode.None);
                PathInfo info = null;
                segements = path.PathSegementList;
                foreach (ShapeSegmentPath ssp in segements)
                {
                    #region Set Point and PathType
                    info = new PathInfo();
                    info.Type = GetMsoPathType(ssp.Type);
                    info.PointList = ConvertShapePoints(source, ssp.Points);
                    infos.Add(info);
                    #endregion
                }
                geoInfo1.PathList = infos;
                geoInfo1.Width = path.Width;
                geoInfo1.Height = path.Height;
                geomInfos.Add(geoInfo1);
            }
            geoInfo.GeomPathInfos = geomInfos;
            dest.GeoPath = geoInfo;
        }

        /// <summary>
        /// Copies every shadow field, offsets and scales included, into a new model shadow.
        /// </summary>
        private static void SetShadow(Shape source, ShapeShape2003 dest)
        {
            MsoShadowStyle ss = source.ShadowStyle;
            ShapeShadowStyle sss = new ShapeShadowStyle();
            sss.ShadowType = ss.ShadowType;
            sss.EmbossedColor = ss.EmbossedColor;
            sss.ForeColor = ss.ForeColor;

            sss.HasShadow = ss.HasShadow;
            sss.HasShadowObscured = ss.HasShadowObscured;

            sss.OffsetXPt = ss.OffsetXPt;
            sss.OffsetYPt = ss.OffsetYPt;
            sss.OriginXPt = ss.OriginXPt;
            sss.OriginYPt = ss.OriginYPt;
            sss.Opacity = ss.Opacity;
            sss.PerspectiveX = ss.PerspectiveX;
            sss.PerspectiveY = ss.PerspectiveY;
            sss.ScaleXToX = ss.ScaleXToX;
            sss.ScaleXToY = ss.ScaleXToY;
            sss.ScaleYToX = ss.ScaleYToX;
            sss.ScaleYToY = ss.ScaleYToY;
            sss.SecondOffsetXPt = ss.SecondOffsetXPt;
            sss.SecondOffsetYPt = ss.SecondOffsetYPt;
            sss.WeightPt = ss.WeightPt;
            dest.ShadowStyle = sss;
        }

        /// <summary>
        /// Cubic Bezier segments map to the curve-to type; segment types not listed become Unknown.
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
                default:
                    return MsoPathType.Unknown;
            }
        }
        #endregion

    }
}
