/*
 * Turns one worksheet shape into a picture, as bounds, a stream, a file, an in-memory bitmap or a
 * sheet drawing element. Each entry point handles charts separately, through the chart that cdim()
 * returns. Every other shape goes through the same sequence: build a ShapeRenderer2 for the mapped
 * kind, fill it with CollectShapeData, pass 0 to xbs and xbu unless xax is set, check CanRender,
 * then size an ImageFactory context from GetBounds and call BeginPage on it. CollectShapeData
 * copies margins, position, text, fill, line, rotation, flips, geometry and control values from
 * the Shape to the renderer, and recurses into a child renderer for each member of a group. The
 * private Map methods translate library enumerations into the renderer's own codes, and each one
 * has a fallback for inputs it does not list.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Rendering;
using Font = Aspose.Cells.Font;

/// <summary>
/// Has only static members and keeps no state between calls. All per-shape state lives in the
/// ShapeRenderer2 passed along and in the cehi and cehj flags, which are read from the Shape and
/// then cleared on it.
/// </summary>
internal sealed class ShapeRenderer
{
    /// <summary>
    /// Returns the area the shape covers. A chart reports its ChartObject's Left, Top, Width and
    /// Height directly. Any other shape is collected into a fresh renderer, EnsureOuterBounds is
    /// called, and GetOuterBounds is read after it. Unlike the export methods, this path never
    /// passes 0 to xbs and xbu, so the position values from CollectShapeData are not overwritten
    /// here.
    /// </summary>
    internal static RectangleF GetShapeBounds(Shape shape)
    {
        if (shape.MsoDrawingType == MsoDrawingType.Chart)
        {
            // The cast assumes that any shape with the Chart drawing type is a ChartShape; any
            // other object would throw InvalidCastException.
            Chart chart = ((ChartShape) shape).cdim();
            return new RectangleF((float) chart.ChartObject.Left, (float) chart.ChartObject.Top, (float) chart.ChartObject.Width, (float) chart.ChartObject.Height);
        }
        ShapeRenderer2 renderer = new ShapeRenderer2(MapDrawingType(shape.MsoDrawingType));
        CollectShapeData(shape, renderer);
        renderer.EnsureOuterBounds();
        return renderer.GetOuterBounds();
    }

    /// <summary>
    /// Renders the shape into the stream and returns the left and top the renderer reports. A chart
    /// writes itself and returns (0,0). PointF.Empty is also (0,0), so a return value alone cannot
    /// tell a chart, a shape that could not render and a missing context apart.
    /// </summary>
    internal static PointF RenderShapeToStream(Stream stream, ImageOrPrintOptions options, Shape shape)
    {
        if (shape.MsoDrawingType == MsoDrawingType.Chart)
        {
            ((ChartShape) shape).cdim().ToImage(stream, options);
            return new PointF(0.0f, 0.0f);
        }
        ShapeRenderer2 renderer = new ShapeRenderer2(MapDrawingType(shape.MsoDrawingType));
        CollectShapeData(shape, renderer);
        // xax is set only on renderers built for group members. Every other renderer gets 0 passed
        // to the same xbs and xbu overloads that received the shape's Left and Top in
        // CollectShapeData, which replaces those values.
        if (!renderer.xax)
        {
            renderer.xbs(0);
            renderer.xbu(0);
        }
        // Nothing is written to the stream when CanRender is false.
        if (!renderer.CanRender())
        {
            return PointF.Empty;
        }
        ImageType imageType = options.ImageType;
        // The image type comes from the caller's options. CreateRenderer can return null, and then
        // nothing is drawn.
        RenderContext context = CreateRenderer(shape, renderer, stream, imageType, options);
        if (context != null)
        {
            context.BeginPage();
            // GetLeft and GetTop are read only after BeginPage has been called on the context.
            return new PointF((float) renderer.GetLeft(), (float) renderer.GetTop());
        }
        return PointF.Empty;
    }

    /// <summary>
    /// Writes the shape as an image of the given type. A chart converts the type with
    /// ImageLoader.ToImageFormat and uses its own ToImage. For any other shape, a new
    /// ImageOrPrintOptions is built that carries only the ImageType, so no other caller settings,
    /// such as a warning callback, reach this path.
    /// </summary>
    internal static void ExportShapeToStream(Stream stream, ImageType type, Shape shape)
    {
        if (shape.MsoDrawingType == MsoDrawingType.Chart)
        {
            ((ChartShape) shape).cdim().ToImage(stream, ImageLoader.ToImageFormat(type));
        }
        else
        {
            ShapeRenderer2 renderer = new ShapeRenderer2(MapDrawingType(shape.MsoDrawingType));
            CollectShapeData(shape, renderer);
            if (!renderer.xax)
            {
                renderer.xbs(0);
                renderer.xbu(0);
            }
            if (renderer.CanRender())
            {
                ImageOrPrintOptions imageOrPrintOptions = new ImageOrPrintOptions {
                    ImageType = type
                };
                RenderContext context = CreateRenderer(shape, renderer, stream, type, imageOrPrintOptions);
                if (context != null)
                {
                    context.BeginPage();
                }
            }
        }
    }

    /// <summary>
    /// Writes the shape to a file. The image type is parsed from the file extension, and Bmp is
    /// passed as the default value. A chart writes the file itself through ToImage. For any other
    /// shape, no file is opened unless CanRender is true.
    /// </summary>
    internal static void ExportShapeToFile(string fileName, ImageOrPrintOptions options, Shape shape)
    {
        if (shape.MsoDrawingType == MsoDrawingType.Chart)
        {
            ((ChartShape) shape).cdim().ToImage(fileName, options);
        }
        else
        {
            ShapeRenderer2 renderer = new ShapeRenderer2(MapDrawingType(shape.MsoDrawingType));
            CollectShapeData(shape, renderer);
            if (!renderer.xax)
            {
                renderer.xbs(0);
                renderer.xbu(0);
            }
            if (renderer.CanRender())
            {
                ImageType type = ImageType.Bmp;
                type = DrawingUtils.ParseImageTypeName(Path.GetExtension(fileName), type);
                // FileMode.Create overwrites an existing file. The file is opened before
                // CreateRenderer runs, so when no context is created an empty file is left behind.
                // The using block closes the stream after BeginPage, even if drawing throws.
                using (FileStream stream = new FileStream(fileName, System.IO.FileMode.Create))
                {
                    RenderContext context = CreateRenderer(shape, renderer, stream, type, options);
                    if (context != null)
                    {
                        context.BeginPage();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Follows the same flow as RenderShapeToStream but returns nothing. The caller's options
    /// supply both the image type and the context options.
    /// </summary>
    internal static void WriteShapeImage(Stream stream, ImageOrPrintOptions options, Shape shape)
    {
        if (shape.MsoDrawingType == MsoDrawingType.Chart)
        {
            ((ChartShape) shape).cdim().ToImage(stream, options);
        }
        else
        {
            ShapeRenderer2 renderer = new ShapeRenderer2(MapDrawingType(shape.MsoDrawingType));
            CollectShapeData(shape, renderer);
            if (!renderer.xax)
            {
                renderer.xbs(0);
                renderer.xbu(0);
            }
            if (renderer.CanRender())
            {
                ImageType imageType = options.ImageType;
                RenderContext context = CreateRenderer(shape, renderer, stream, imageType, options);
                if (context != null)
                {
                    context.BeginPage();
                }
            }
        }
    }

    /// <summary>
    /// Produces a Bitmap in memory instead of writing to a stream. CreateRenderer gets a null
    /// stream and ImageType.Bmp, while the caller's options still go to the factory. Returns null
    /// when the shape cannot render or no context is created. A chart returns the result of its own
    /// ToImage.
    /// </summary>
    internal static Bitmap RenderShapeToBitmap(ImageOrPrintOptions options, Shape shape)
    {
        if (shape.MsoDrawingType == MsoDrawingType.Chart)
        {
            return ((ChartShape) shape).cdim().ToImage(options);
        }
        ShapeRenderer2 renderer = new ShapeRenderer2(MapDrawingType(shape.MsoDrawingType));
        CollectShapeData(shape, renderer);
        if (!renderer.xax)
        {
            renderer.xbs(0);
            renderer.xbu(0);
        }
        if (!renderer.CanRender())
        {
            return null;
        }
        RenderContext context = CreateRenderer(shape, renderer, null, ImageType.Bmp, options);
        if (context != null)
        {
            return context.RenderBitmap();
        }
        return null;
    }

    /// <summary>
    /// Builds the drawing element for a shape placed on a sheet image. A chart delegates to cbvu
    /// with the flag and a new options object that carries only the caller's WarningCallback. A
    /// shape that cannot render yields an empty DrawingElement rather than null.
    /// </summary>
    internal static DrawingElement RenderShapeAsSheetImage(Shape shape, bool flag, ImageOrPrintOptions options)
    {
        if (shape.MsoDrawingType == MsoDrawingType.Chart)
        {
            Chart chart = ((ChartShape) shape).cdim();
            ImageOrPrintOptions options2 = new ImageOrPrintOptions();
            options2.WarningCallback = options.WarningCallback;
            return chart.cbvu(flag, options2);
        }
        // The shape is replaced by cehx() before its type is mapped, so the renderer is built and
        // collected from the returned shape, not from the one passed in.
        shape = shape.cehx();
        ShapeRenderer2 renderer = new ShapeRenderer2(MapDrawingType(shape.MsoDrawingType));
        CollectShapeData(shape, renderer);
        if (!renderer.xax)
        {
            renderer.xbs(0);
            renderer.xbu(0);
        }
        if (!renderer.CanRender())
        {
            return new DrawingElement();
        }
        RectangleF rectangleF = renderer.GetBounds();
        SizeF size = rectangleF.Size;
        // The bitmap size is GetBounds rounded up, so 10.2 x 5.0 becomes 11 x 5. It is built in
        // mode bqtt with Bmp format, no stream and null options. The result is cast to
        // BitmapRenderer, so the factory must return that type for this mode, and EndPage2
        // produces the element.
        return ((BitmapRenderer) ImageFactory.bqtu(ImageFactory.bqtt, (int) Math.Ceiling((double) size.Width), (int) Math.Ceiling((double) size.Height), System.Drawing.Imaging.ImageFormat.Bmp, (ImageOrPrintOptions) null, null, renderer, options.chdq(shape.Worksheet.Workbook.Worksheets.cjgf().Name))).EndPage2();
    }

    /// <summary>
    /// Creates the output context in mode bqts for the given stream and image format. Width and
    /// height are the renderer's GetBounds size rounded up with Math.Ceiling, so 99.1 x 40.0 gives
    /// 100 x 40 and a fractional edge is never cut off. The options are also given, through chdq,
    /// the name of the sheet that the workbook's cjgf() returns. The result can be null, and every
    /// caller here checks for that.
    /// </summary>
    private static RenderContext CreateRenderer(Shape shape, ShapeRenderer2 worksheetRenderer, Stream stream, ImageType imgType, ImageOrPrintOptions options)
    {
        int mode = ImageFactory.bqts;
        RectangleF rectangleF = worksheetRenderer.GetBounds();
        SizeF size = rectangleF.Size;
        return ImageFactory.bqtu(mode, (int) Math.Ceiling((double) size.Width), (int) Math.Ceiling((double) size.Height), ImageLoader.ToImageFormat(imgType), options, stream, worksheetRenderer, options.chdq(shape.Worksheet.Workbook.Worksheets.cjgf().Name));
    }

    /// <summary>
    /// Finds a grouped shape's position by walking up its chain of containers. The walk continues
    /// while the current shape is in a group or cejd() holds. At each step the ceid(true) and
    /// ceid(false) values are multiplied by the parent's dimensions and summed, so 0.25 under a
    /// parent 400 wide adds 100 to x. The parent's own offset is not added at that step; it comes
    /// from the next pass of the loop.
    /// </summary>
    private static float[] GetGroupOffset(Shape shape)
    {
        float offsetX = 0.0f;
        float offsetY = 0.0f;
        Shape parent;
        for (Shape current = shape; current.IsInGroup || current.cejd(); current = parent)
        {
            // The parent is the chart's ChartObject only when the current shape satisfies cejd(),
            // is a group, and its ceir() is a ShapeCollection. In every other case ceir() itself
            // is cast to Shape.
            if (current.cejd() && (current.IsGroup && (current.ceir() is ShapeCollection)))
            {
                parent = ((Chart) ((ShapeCollection) current.ceir()).celc()).ChartObject;
            }
            else
            {
                parent = (Shape) current.ceir();
            }
            // When the parent's ceiq() is true, width and height are swapped for the scaling: the
            // x fraction is multiplied by the parent's Height and the y fraction by its Width.
            if (parent.ceiq())
            {
                offsetX += (float) current.ceid(true) * parent.Height;
                offsetY += (float) current.ceid(false) * parent.Width;
            }
            else
            {
                offsetX += (float) current.ceid(true) * parent.Width;
                offsetY += (float) current.ceid(false) * parent.Height;
            }
        }
        // Applies an extra vertical correction, only to a grouped straight connector whose summed
        // y is negative. tmp is bcur() times the parent height over 4000, and half of (tmp -
        // Height) is added to y. For example, bcur 2000 and parent height 200 give tmp 100; with
        // Height 40, offsetY rises by 30.
        if (((offsetY < 0.0f) && shape.IsInGroup) && (shape.Type == AutoShapeType.StraightConnector))
        {
            Shape shapeObj = (Shape) shape.ceir();
            float tmp = shape.cejb().rul().bcur() * shapeObj.Height / 4000f;
            offsetY += ((tmp - shape.Height) / 2.0f);
        }
        return new float[] {
            offsetX,
            offsetY
        };
    }

    /// <summary>
    /// Shifts the position passed to the renderer when the shape's ceiq() is true. The shift can
    /// apply to every grouped shape. Outside a group it applies to lines, straight connectors,
    /// right arrows, left braces and plain-text shapes, and to text boxes and rectangles for which
    /// cejd() holds.
    /// </summary>
    private static void AdjustRotatedPosition(Shape shape, ShapeRenderer2 worksheetRenderer)
    {
        bool adjust = false;
        if (shape.IsInGroup)
        {
            adjust = true;
        }
        else
        {
            if (((shape.Type == AutoShapeType.Line) || (shape.Type == AutoShapeType.StraightConnector)) || (shape.Type == AutoShapeType.RightArrow))
            {
                adjust = true;
            }
            else if ((shape.Type == AutoShapeType.LeftBrace) || (shape.Type == AutoShapeType.TextPlainText))
            {
                adjust = true;
            }
            if (shape.cejd() && ((shape.Type == AutoShapeType.TextBox) || (shape.Type == AutoShapeType.Rectangle)))
            {
                adjust = true;
            }
        }
        // Both branches move by half the difference between width and height, using integer
        // division. Width 100 and height 40 give abs 60 and a shift of 30, so left grows by 30 and
        // top shrinks by 30; width 40 and height 100 reverse the signs. Equal sides give abs 0 and
        // no shift, and an odd difference such as 61 shifts by 30. Nothing moves when ceiq() is
        // false.
        if (adjust)
        {
            int width = shape.Width;
            int height = shape.Height;
            int abs = Math.Abs((int) (width - height));
            if (width > height)
            {
                if (shape.ceiq())
                {
                    worksheetRenderer.xbs(worksheetRenderer.GetLeft() + (abs / 2));
                    worksheetRenderer.xbu(worksheetRenderer.GetTop() - (abs / 2));
                }
            }
            else if (shape.ceiq())
            {
                worksheetRenderer.xbs(worksheetRenderer.GetLeft() - (abs / 2));
                worksheetRenderer.xbu(worksheetRenderer.GetTop() + (abs / 2));
            }
        }
    }

    /// <summary>
    /// Copies everything the renderer needs from one shape, and from each member of a group by
    /// recursion. Text margins are always set. The call then returns early when GetOwner() is -1
    /// (the value MapDrawingType gives for unlisted types), when HasValidSize fails, or when the
    /// shape is hidden. An early return also skips the fill, line, flip, Enable and Lock steps at
    /// the end, so the shape's cehi and cehj flags are left untouched.
    /// </summary>
    internal static void CollectShapeData(Shape shape, ShapeRenderer2 worksheetRenderer)
    {
        ShapeTextAlignment textAlignment = shape.TextBody.TextAlignment;
        ShapeTextMargins margin = new ShapeTextMargins();
        worksheetRenderer.shape = shape;
        // With automatic margins all four values are zero. Otherwise each value in points is
        // converted to pixels as pt * dpi / 72 and truncated, so 7.2 pt at 96 dpi is 9.6 and is
        // stored as 9. bnpw through bnpz receive left, top, right and bottom, in that order.
        if (textAlignment.IsAutoMargin)
        {
            margin.bnpw(0);
            margin.bnpx(0);
            margin.bnpy(0);
            margin.bnpz(0);
        }
        else
        {
            margin.bnpw((int) (((textAlignment.LeftMarginPt) * UnitConverter3.GetDpi()) / 72.0));
            margin.bnpx((int) (((textAlignment.TopMarginPt) * UnitConverter3.GetDpi()) / 72.0));
            margin.bnpy((int) (((textAlignment.RightMarginPt) * UnitConverter3.GetDpi()) / 72.0));
            margin.bnpz((int) (((textAlignment.BottomMarginPt) * UnitConverter3.GetDpi()) / 72.0));
        }
        worksheetRenderer.xbq(margin);
        worksheetRenderer.xcn(textAlignment.IsAutoMargin);
        if (worksheetRenderer.GetOwner() == ((ShapeKind) (-1)))
        {
            return;
        }
        if (!HasValidSize(shape))
        {
            return;
        }
        if (shape.IsHidden)
        {
            return;
        }
        // Elements 2 and 3 of the array that ceif returns for the rotation angle are passed to xbq
        // and xbr once the position is settled.
        float[] xy = shape.ceif((double) shape.RotationAngle);
        // An ungrouped shape takes its own Left and Top. A grouped shape takes the summed offset
        // from GetGroupOffset instead.
        if (!shape.IsInGroup)
        {
            worksheetRenderer.xbs((float) shape.Left);
            worksheetRenderer.xbu((float) shape.Top);
        }
        else
        {
            float[] offsets = GetGroupOffset(shape);
            worksheetRenderer.xbs(offsets[0]);
            worksheetRenderer.xbu(offsets[1]);
        }
        // Must run after the position calls above, because it adjusts from the values that GetLeft
        // and GetTop return.
        AdjustRotatedPosition(shape, worksheetRenderer);
        worksheetRenderer.xbq(xy[2]);
        worksheetRenderer.xbr(xy[3]);
        worksheetRenderer.xba = shape.cejd();
        worksheetRenderer.xbq(shape.AutoShapeType);
        // The line format is fetched once and shared by ApplyArrowheads inside the switch and
        // ApplyLineFormat after it.
        LineFormat lineFormat = shape.ceif((ShapeFormatQuery) 2, false);
        switch (shape.MsoDrawingType)
        {
            // Members are sorted by ZOrderPosition in ascending order with an insertion sort, so
            // lower positions are collected and added to childList first. A member is inserted
            // before the first entry with a strictly greater position, which keeps equal positions
            // in the order they arrived. For example, positions 3, 1, 2 give [3], then [1, 3],
            // then [1, 2, 3].
            case MsoDrawingType.Group:
			{
                GroupShape group = (GroupShape) shape;
                System.Collections.ArrayList list = new System.Collections.ArrayList();
                foreach (Shape groupedShape in group.GetGroupedShapes())
                {
                    if (list.Count == 0)
                    {
                        list.Add(groupedShape);
                        continue;
                    }
                    bool inserted = false;
					for (int i = 0; i < list.Count; i++)
					{
						if (((Shape) list[i]).ZOrderPosition > groupedShape.ZOrderPosition)
						{
							list.Insert(i, groupedShape);
							inserted = true;
							break;
						}
					}
                    if (!inserted)
                    {
                        list.Add(groupedShape);
                    }
                }
                // The group's own rotation is applied before any member is collected.
                ApplyRotation(shape, worksheetRenderer);
                for (int j = 0; j < list.Count; j++)
                {
                    Shape shapeObj = (Shape) list[j];
                    // Each member inherits the group's cehj before it is collected. The group
                    // clears its own flag only at the end of this call, after every member has
                    // copied it, and each member's copy is used by Lock in that member's own
                    // recursive call.
                    shapeObj.cehj = shape.cehj;
                    // Each member gets its own renderer, linked to this one through parentShape
                    // and marked with xax. A chart member also gets xay and its Chart, and is then
                    // collected like any other member.
                    ShapeRenderer2 child = new ShapeRenderer2(MapDrawingType(shapeObj.MsoDrawingType)) {
                        parentShape = worksheetRenderer,
                        xax = true
                    };
                    if (shapeObj.MsoDrawingType == MsoDrawingType.Chart)
                    {
                        child.xay = true;
                        child.chart = ((ChartShape) list[j]).cdim();
                    }
                    // Nested groups go through the same code. A member's renderer is added to
                    // childList even when its own collection returned early, for example for a
                    // hidden member.
                    CollectShapeData(shapeObj, child);
                    worksheetRenderer.childList.Add(child);
                }
                break;
			}
            // Text boxes, rectangles and dialog boxes take both text and rotation. Ovals, group
            // boxes, buttons and labels below take text only, so the switch applies no rotation to
            // them.
            case MsoDrawingType.TextBox:
			{
                ApplyText(((TextBox) shape).TextBody, worksheetRenderer);
                ApplyRotation(shape, worksheetRenderer);
                break;
			}
            // A line gets arrowheads, the four-way flip code and rotation, but no text.
            case MsoDrawingType.Line:
			{
                LineShape lineShape = (LineShape) shape;
                ApplyArrowheads(lineFormat, worksheetRenderer);
                ApplyFlipMode(shape, worksheetRenderer);
                ApplyRotation(shape, worksheetRenderer);
                break;
			}
            case MsoDrawingType.Rectangle:
			{
                ApplyText(((RectangleShape) shape).TextBody, worksheetRenderer);
                ApplyRotation(shape, worksheetRenderer);
                break;
			}
            case MsoDrawingType.DialogBox:
			{
                ApplyText(((DialogBox) shape).TextBody, worksheetRenderer);
                ApplyRotation(shape, worksheetRenderer);
                break;
			}
            case MsoDrawingType.Oval:
			{
                ApplyText(((Oval) shape).TextBody, worksheetRenderer);
                break;
			}
            case MsoDrawingType.GroupBox:
			{
                ApplyText(((GroupBox) shape).TextBody, worksheetRenderer);
                break;
			}
            case MsoDrawingType.Button:
			{
                ApplyText(((Button) shape).TextBody, worksheetRenderer);
                break;
			}
            // The check state is mapped from CheckedValue, and Mixed is kept as its own value. Any
            // unlisted value falls back to the unchecked code.
            case MsoDrawingType.CheckBox:
			{
                CheckBox checkBox = (CheckBox) shape;
                ApplyText(checkBox.TextBody, worksheetRenderer);
                worksheetRenderer.xbq(MapCheckState(checkBox.CheckedValue));
                break;
			}
            case MsoDrawingType.RadioButton:
			{
                // A radio button has only two states: 1 when IsChecked, otherwise 0. These are the
                // same codes MapCheckState uses for checked and unchecked.
                RadioButton button = (RadioButton) shape;
                ApplyText(button.TextBody, worksheetRenderer);
                if (button.IsChecked)
                {
                    worksheetRenderer.xbq((CheckState) 1);
                }
                else
                {
                    worksheetRenderer.xbq((CheckState) 0);
                }
                break;
			}
            // When cehl is set and cejy() yields a range, one entry is added to the series for
            // each row of the range's first column. A row with no cell adds an empty string, so
            // the count always equals the row span; for example, rows 2 to 5 add four entries.
            case MsoDrawingType.ListBox:
			{
                ListBox listBox = (ListBox) shape;
                if (listBox.cehl != null)
                {
                    Range range = listBox.cejy();
                    if (range != null)
                    {
                        for (int i = range.chad().StartRow; i <= range.chad().EndRow; i++)
                        {
                            Cell cell = range.chaa.CheckCell(i, range.chad().StartColumn);
                            if (cell == null)
                            {
                                worksheetRenderer.GetSeries().Add(string.Empty);
                            }
                            else
                            {
                                worksheetRenderer.GetSeries().Add(cell.cbkg());
                            }
                        }
                    }
                    // The value from cduo() is passed as an IList only when it is non-null.
                    if (listBox.cduo() != null)
                    {
                        worksheetRenderer.xbr((IList) listBox.cduo());
                    }
                }
                break;
			}
            // A combo box fills the series the same way as a list box, then passes SelectedValue
            // when it is non-null.
            case MsoDrawingType.ComboBox:
			{
                ComboBox box = (ComboBox) shape;
                if (box.cehl != null)
                {
                    Range comboRange = box.cejy();
                    if (comboRange != null)
                    {
                        for (int i = comboRange.chad().StartRow; i <= comboRange.chad().EndRow; i++)
                        {
                            Cell comboCell = comboRange.chaa.CheckCell(i, comboRange.chad().StartColumn);
                            if (comboCell == null)
                            {
                                worksheetRenderer.GetSeries().Add(string.Empty);
                            }
                            else
                            {
                                worksheetRenderer.GetSeries().Add(comboCell.cbkg());
                            }
                        }
                    }
                    if (box.SelectedValue != null)
                    {
                        worksheetRenderer.xbr(box.SelectedValue);
                    }
                }
                break;
			}
            case MsoDrawingType.Label:
			{
                ApplyText(((Label) shape).TextBody, worksheetRenderer);
                break;
			}
            // A comment shape first passes its cell and anchor coordinates, then the text body
            // that cdji().ccwq() returns.
            case MsoDrawingType.Comment:
			{
                CommentShape commentShape = (CommentShape) shape;
                ApplyCommentCell(commentShape, worksheetRenderer);
                ApplyText(commentShape.cdji().ccwq(), worksheetRenderer);
                break;
			}
            // Pictures and OLE objects take only rotation from the switch. Their fill, line and
            // flip still come from the common steps below.
            case MsoDrawingType.Picture:
            case MsoDrawingType.OleObject:
            {
                ApplyRotation(shape, worksheetRenderer);
                break;
			}
            // Polygons run the full sequence: flip code, arrowheads, geometry options, text,
            // rotation, text effect and custom paths. CellsDrawing also applies adjustments before
            // the custom paths. Arc skips arrowheads, text effect and paths.
            case MsoDrawingType.Polygon:
			{
                ApplyFlipMode(shape, worksheetRenderer);
                ApplyArrowheads(lineFormat, worksheetRenderer);
                ApplyGeometryOptions(shape, worksheetRenderer);
                ApplyText(shape.TextBody, worksheetRenderer);
                ApplyRotation(shape, worksheetRenderer);
                ApplyTextEffect(shape, worksheetRenderer);
                ApplyCustomPaths(shape, worksheetRenderer);
                break;
			}
            case MsoDrawingType.CellsDrawing:
			{
                ApplyFlipMode(shape, worksheetRenderer);
                ApplyArrowheads(lineFormat, worksheetRenderer);
                ApplyGeometryOptions(shape, worksheetRenderer);
                ApplyText(shape.TextBody, worksheetRenderer);
                ApplyRotation(shape, worksheetRenderer);
                ApplyTextEffect(shape, worksheetRenderer);
                ApplyAdjustments(shape, worksheetRenderer);
                ApplyCustomPaths(shape, worksheetRenderer);
                break;
			}
            case MsoDrawingType.Arc:
			{
                ApplyFlipMode(shape, worksheetRenderer);
                ApplyText(shape.TextBody, worksheetRenderer);
                ApplyGeometryOptions(shape, worksheetRenderer);
                ApplyRotation(shape, worksheetRenderer);
                break;
			}
            // Scroll bars and spinners pass the current value, the minimum and the maximum to xdf,
            // xdh and xdj, in that order. They get no text and no rotation.
            case MsoDrawingType.ScrollBar:
			{
                ScrollBar scrollBar = (ScrollBar) shape;
                worksheetRenderer.xdf(scrollBar.CurrentValue);
                worksheetRenderer.xdh(scrollBar.Min);
                worksheetRenderer.xdj(scrollBar.Max);
                break;
			}
            case MsoDrawingType.Spinner:
			{
                Spinner spinner = (Spinner) shape;
                worksheetRenderer.xdf(spinner.CurrentValue);
                worksheetRenderer.xdh(spinner.Min);
                worksheetRenderer.xdj(spinner.Max);
                break;
			}
        }
        // These common steps run for every shape that passed the early checks, including types
        // with no case above, such as a chart member of a group.
        ApplyFill(shape, worksheetRenderer);
        ApplyLineFormat(lineFormat, worksheetRenderer);
        ApplyFlip(shape, worksheetRenderer);
        // cehi and cehj are read once and then reset to false on the shape. A second collection of
        // the same shape therefore passes false to Enable and Lock unless the flags are set again.
        worksheetRenderer.Enable(shape.cehi);
        shape.cehi = false;
        worksheetRenderer.Lock(shape.cehj);
        shape.cehj = false;
    }

    /// <summary>
    /// Passes the two flags from cejb().rum() to the renderer: bzjo() goes to xbu and bzjm() goes
    /// to xbs. These are bool arguments, so they bind to different overloads from the position
    /// calls made with Left and Top.
    /// </summary>
    private static void ApplyFlip(Shape shape, ShapeRenderer2 worksheetRenderer)
    {
        worksheetRenderer.xbu(shape.cejb().rum().bzjo());
        worksheetRenderer.xbs(shape.cejb().rum().bzjm());
    }

    private static bool HasValidSize(Shape shape)
    {
        int width = shape.Width;
        int height = shape.Height;
        switch (shape.AutoShapeType)
        {
            case AutoShapeType.Line:
            case AutoShapeType.NotPrimitive:
            case AutoShapeType.StraightConnector:
            case AutoShapeType.ElbowConnector:
            {
                if (((width == 0) && (height == 0)))
                {
                    return false;
                }
                if ((width < 0) || (height < 0))
                {
                    return false;
                }
                break;
            }
            default:
			{
                if ((width <= 0) || (height <= 0))
                {
                    return false;
                }
                break;
			}
        }
        return true;
    }

    /// <summary>
    /// Turns a transparency fraction t into alpha as (1 - t) * 255, truncated, and keeps the RGB. t
    /// of 0 gives 255, 0.25 gives 191, and 1 gives 0. Color.FromArgb throws ArgumentException if
    /// the result falls outside 0..255, so t far outside 0..1 fails.
    /// </summary>
    private static Color ApplyTransparency(double transparency, Color color)
    {
        return Color.FromArgb((int) ((1.0 - transparency) * 255.0), color);
    }

    /// <summary>
    /// Does nothing for an unfilled shape. Otherwise the fill state from aqmd() is passed back
    /// through aqma before the switch. Each fill type then sets the handle's flag with aqma(bool)
    /// and adds its own details. An unlisted fill type leaves only that first call.
    /// </summary>
    private static void ApplyFill(Shape shape, ShapeRenderer2 worksheetRenderer)
    {
        if (shape.IsFilled)
        {
            FillFormat shapeFill = shape.ceih().bhne();
            FillState shapeFillData = worksheetRenderer.GetLeftHandle().aqmd();
            worksheetRenderer.GetLeftHandle().aqma(shapeFillData);
            switch (shapeFill.FillType)
            {
                // A solid fill uses the fill color with its transparency applied; Automatic uses
                // opaque white. Both pass null to aqma after the color.
                case FillType.Solid:
                {
                    worksheetRenderer.GetLeftHandle().aqma(false);
                    worksheetRenderer.GetLeftHandle().aqma(ApplyTransparency(shapeFill.SolidFill.Transparency, shapeFill.SolidFill.Color));
                    worksheetRenderer.GetLeftHandle().aqma(null);
                    return;
                }
                case FillType.Automatic:
                {
                    worksheetRenderer.GetLeftHandle().aqma(false);
                    worksheetRenderer.GetLeftHandle().aqma(ApplyTransparency(0.0, Color.White));
                    worksheetRenderer.GetLeftHandle().aqma(null);
                    return;
                }
                // Gradient, pattern and texture fills write their details into the shared fill
                // state obtained above. Each first passes its kind code to azfp: 1 for gradient, 3
                // for pattern, 2 for texture.
                case FillType.Gradient:
                {
                    worksheetRenderer.GetLeftHandle().aqma(false);
                    shapeFillData.azfp((FillKind3) 1);
                    ApplyGradient(shape, shapeFillData.azfq());
                    return;
                }
                case FillType.Pattern:
                {
                    worksheetRenderer.GetLeftHandle().aqma(false);
                    shapeFillData.azfp((FillKind3) 3);
                    PatternFill patternFill = shapeFill.PatternFill;
                    // Both pattern colors are made opaque if their alpha is 0, and the pattern is
                    // mapped to a GDI+ hatch style.
                    shapeFillData.azfp(EnsureOpaque(patternFill.ForegroundColor), EnsureOpaque(patternFill.BackgroundColor), MapHatchStyle(shapeFill.Pattern));
                    return;
                }
                // A texture with no image data, or any exception while its settings or bytes are
                // copied, ends the same way as FillType.None, with aqma(true).
                case FillType.Texture:
                {
                    if (shapeFill.TextureFill.ImageData == null)
                    {
                        worksheetRenderer.GetLeftHandle().aqma(true);
                        return;
                    }
                    try
                    {
                        worksheetRenderer.GetLeftHandle().aqma(false);
                        shapeFillData.azfp((FillKind3) 2);
                        ApplyTexture(shapeFill.TextureFill, shapeFillData.azfp());
                        if (shapeFill.TextureFill.ImageData != null)
                        {
                            byte[] imageData = shapeFill.TextureFill.ImageData;
                            shapeFillData.azfp().ImageData(imageData);
                        }
                        return;
                    }
                    catch
                    {
                        worksheetRenderer.GetLeftHandle().aqma(true);
                        return;
                    }
                }
                case FillType.None:
                {
                    worksheetRenderer.GetLeftHandle().aqma(true);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Copies texture placement from the shape model. A tiled texture takes offsets, scales,
    /// alignment (normalized by DrawingUtils) and mirroring from TilePicOption. A non-tiled texture
    /// takes the fill mode, the four edge offsets and Scale from PicFormatOption. A null
    /// textureFill leaves the target unchanged.
    /// </summary>
    private static void ApplyTexture(TextureFill textureFill, PictureFill textureFR)
    {
        if (textureFill != null)
        {
            textureFR.IsTiled(textureFill.IsTiling);
            if (textureFill.IsTiling)
            {
                textureFR.OffsetX(textureFill.TilePicOption.OffsetX);
                textureFR.OffsetY(textureFill.TilePicOption.OffsetY);
                textureFR.ScaleX(textureFill.TilePicOption.ScaleX);
                textureFR.ScaleY(textureFill.TilePicOption.ScaleY);
                textureFR.Alignment(DrawingUtils.NormalizeAlignment(textureFill.TilePicOption.AlignmentType));
                textureFR.Mirror(textureFill.TilePicOption.MirrorType);
            }
            else
            {
                textureFR.FillMode(textureFill.PicFormatOption.Type);
                textureFR.LeftOffset(textureFill.PicFormatOption.Left);
                textureFR.RightOffset(textureFill.PicFormatOption.Right);
                textureFR.TopOffset(textureFill.PicFormatOption.Top);
                textureFR.BottomOffset(textureFill.PicFormatOption.Bottom);
                textureFR.Opacity(textureFill.PicFormatOption.Scale);
            }
        }
    }

    /// <summary>
    /// Copies the gradient's angle, fill type, direction and stops into the target; nothing happens
    /// without a GradientFill. ceja().cjet() is called on the shape before anything is copied.
    /// </summary>
    private static void ApplyGradient(Shape shape, AngleSetting graphicsPath)
    {
        if (shape.Fill.GradientFill != null)
        {
            shape.ceja().cjet();
            GradientFill gradientFill = shape.Fill.GradientFill;
            graphicsPath.tgu(gradientFill.Angle);
            graphicsPath.tgu(gradientFill.FillType);
            graphicsPath.tgu(gradientFill.DirectionType);
            for (int i = 0; i < gradientFill.GradientStops.Count; i++)
            {
                GradientStop stop = gradientFill.GradientStops[i];
                // Stop alpha is cdsm() times 255 divided by 100 in integer arithmetic, so 50 gives
                // 127 and 100 gives 255. The RGB comes from the stop's CellsColor, and the stop's
                // Position is passed unchanged as a float.
                Color color = Color.FromArgb((stop.cdsm() * 0xff) / 100, (byte) stop.CellsColor.Color.R, (byte) stop.CellsColor.Color.G, (byte) stop.CellsColor.Color.B);
                graphicsPath.tgz().amzv(color, (float) stop.Position);
            }
        }
    }

    /// <summary>
    /// Marks the outline as absent when its fill type is None, and stops there. Otherwise it maps
    /// the dash and compound styles and converts the weight from points to pixels with rounding:
    /// 1.5 pt at 96 dpi is 2.0 + 0.5, giving 2. If berj() then reports less than 1, 1 is passed
    /// instead, so 0.25 pt at 96 dpi, which rounds to 0, ends as 1. The color from cdqu() gets the
    /// line's transparency.
    /// </summary>
    private static void ApplyLineFormat(LineFormat lineFormat, ShapeRenderer2 worksheetRenderer)
    {
        bool noLine = lineFormat.FillType == FillType.None;
        worksheetRenderer.GetRightHandle().bera(noLine);
        if (!noLine)
        {
            worksheetRenderer.GetRightHandle().bera(MapDashStyle(lineFormat.DashStyle));
            worksheetRenderer.GetRightHandle().bera(MapCompoundType(lineFormat.CompoundType));
            worksheetRenderer.GetRightHandle().bera((float) (int) ((lineFormat.Weight * UnitConverter3.GetDpi()) / 72.0 + 0.5));
            if (worksheetRenderer.GetRightHandle().berj() < 1f)
            {
                worksheetRenderer.GetRightHandle().bera(1f);
            }
            worksheetRenderer.GetRightHandle().bera(ApplyTransparency(lineFormat.Transparency, lineFormat.cdqu()));
        }
    }

    /// <summary>
    /// Sends the begin arrowhead's style, length and width through bera, and the end arrowhead's
    /// through berb. Each mapper falls back to 0 for unlisted values; for length and width, 0 is
    /// the same code as Short and Narrow.
    /// </summary>
    private static void ApplyArrowheads(LineFormat lineFormat, ShapeRenderer2 worksheetRenderer)
    {
        worksheetRenderer.GetRightHandle().bera(MapArrowStyle(lineFormat.BeginArrowheadStyle));
        worksheetRenderer.GetRightHandle().bera(MapArrowLength(lineFormat.BeginArrowheadLength));
        worksheetRenderer.GetRightHandle().bera(MapArrowWidth(lineFormat.BeginArrowheadWidth));
        worksheetRenderer.GetRightHandle().berb(MapArrowStyle(lineFormat.EndArrowheadStyle));
        worksheetRenderer.GetRightHandle().berb(MapArrowLength(lineFormat.EndArrowheadLength));
        worksheetRenderer.GetRightHandle().berb(MapArrowWidth(lineFormat.EndArrowheadWidth));
    }

    /// <summary>
    /// Does nothing for null or empty text. Otherwise it passes the whole text, the font from
    /// cera() with an opaque color when present, the wrap flag and two alignments. It stops when
    /// cerg() is false. If ceqr returns exactly one run, that run's font is passed after the
    /// earlier one. With several runs, a TextRun2 is added to GetChildren for each run, and
    /// shape-wide font, color and pen are passed only if all runs match.
    /// </summary>
    private static void ApplyText(FontSettingCollection fontSetting, ShapeRenderer2 worksheetRenderer)
    {
        if ((fontSetting.Text != null) && !(fontSetting.Text == string.Empty))
        {
            FontSetting setting;
            Font shapeFont;
            System.Drawing.Font font;
            string text = fontSetting.Text;
            worksheetRenderer.xbq(text);
            ShapeTextAlignment textAlignment = fontSetting.TextAlignment;
            shapeFont = fontSetting.cera();
            if (shapeFont != null)
            {
                worksheetRenderer.xbq(DrawingUtils.ResolveFont(string.Empty, shapeFont, null, null));
                worksheetRenderer.xbq(Color.FromArgb(0xff, shapeFont.Color));
            }
            shapeFont = fontSetting.ceqy();
            worksheetRenderer.xat = textAlignment.IsTextWrapped;
            // GetRotatedAlignments is indexed at 0 and 1 here: index 0 goes to xbq and index 1 to
            // xbr.
            TextAlignmentType[] types = CellGeometryHelpers.GetRotatedAlignments(textAlignment.cesx(), fontSetting.cerk(), textAlignment.cesw());
            worksheetRenderer.xbq(types[0]);
            worksheetRenderer.xbr(types[1]);
            worksheetRenderer.xbq(textAlignment.cesx());
            if (!fontSetting.cerg())
            {
                return;
            }
            ArrayList settings = fontSetting.ceqr(false, true);
            if (settings.Count == 1)
            {
                setting = (FontSetting) settings[0];
                text.Substring(setting.StartIndex, setting.Length);
                worksheetRenderer.xbq(DrawingUtils.ResolveFont(string.Empty, setting.Font, null, null));
                return;
            }
            // uniform starts true. It turns false once any later run differs from the first in
            // name, size, bold, italic, strikeout, underline or RGB (alpha is not compared), or
            // when a later run needs NeedsRunFormatting. The first run is never tested with
            // NeedsRunFormatting. Two Arial 10 black runs stay uniform; making the second one red
            // clears the flag.
            bool uniform = true;
            Color empty = Color.Empty;
            System.Drawing.Font firstFont = null;
            SolidPen lineStyle = worksheetRenderer.GetTextStyle();
			for (int i = 0; i < settings.Count; i++)
			{
				setting = (FontSetting) settings[i];
				string runText = text.Substring(setting.StartIndex, setting.Length);
				// The font used for the baseline offset falls back to ceqy() when cfgf() is null.
				// The run's displayed font always comes from setting.Font.
				Font runFont = setting.cfgf() == null ? shapeFont : setting.Font;
				font = DrawingUtils.ResolveFont(string.Empty, setting.Font, null, null);
				worksheetRenderer.xbq(Color.FromArgb(0xff, setting.Font.Color));
				SolidPen pen = CellGeometryHelpers.GetBaselineOffset(runFont);
				if (i == 0)
				{
					firstFont = font;
					empty = Color.FromArgb(0xff, setting.Font.Color);
					lineStyle = pen;
				}
				else if ((uniform && ((!FontsEqual(firstFont, font) || (empty.R != setting.Font.Color.R)) || ((empty.G != setting.Font.Color.G) || (empty.B != setting.Font.Color.B)))) || NeedsRunFormatting(setting.Font))
				{
					uniform = false;
				}
				// Each run's alignment is computed again from the renderer's orientation and the
				// run's cfgc() and cfgb(), and only index 0 is kept.
				TextRun2 brief = new TextRun2(runText, font, Color.FromArgb(0xff, setting.Font.Color), pen, (TextRunKind) 2, CellGeometryHelpers.GetRotatedAlignments(worksheetRenderer.GetOrientation(), setting.cfgc(), setting.cfgb())[0]);
				worksheetRenderer.GetChildren().Add(brief);
			}
            if (uniform && (settings.Count > 1))
            {
                worksheetRenderer.xbq(firstFont);
                worksheetRenderer.xbq(empty);
                worksheetRenderer.xbq(lineStyle);
            }
        }
    }

    /// <summary>
    /// Compares two GDI+ fonts by name, size, bold, italic, strikeout and underline, not by
    /// reference. A null on only one side gives false.
    /// </summary>
    private static bool FontsEqual(System.Drawing.Font font1, System.Drawing.Font font2)
    {
        if ((font1 == null) && (font2 != null))
        {
            return false;
        }
        if ((font2 == null) && (font1 != null))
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
    /// A run needs its own formatting when it is sub- or superscript with a non-zero ScriptOffset,
    /// when its CapsType is anything other than 0, or when IsNormalizeHeights is set. A subscript
    /// with an offset of 0 does not count on its own.
    /// </summary>
    private static bool NeedsRunFormatting(Font font)
    {
        if ((font.IsSubscript || font.IsSuperscript) && (font.ScriptOffset != 0.0))
        {
            return true;
        }
        if (font.CapsType != 0)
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
    /// Passes the comment's cell column and row to xbu and xbv, and the shape's upper-left column
    /// and row to xbr and xbs.
    /// </summary>
    private static void ApplyCommentCell(CommentShape commentShape, ShapeRenderer2 worksheetRenderer)
    {
        worksheetRenderer.xbu(commentShape.Comment.Column);
        worksheetRenderer.xbv(commentShape.Comment.Row);
        worksheetRenderer.xbr(commentShape.UpperLeftColumn);
        worksheetRenderer.xbs(commentShape.UpperLeftRow);
    }

    /// <summary>
    /// Encodes the two flags of cejb().rum() as one code: neither set gives 1, both set give 3,
    /// only bzjm() gives 2, and only bzjo() gives 4.
    /// </summary>
    private static void ApplyFlipMode(Shape shape, ShapeRenderer2 renderer)
    {
        if (!shape.cejb().rum().bzjm() && !shape.cejb().rum().bzjo())
        {
            renderer.xau = 1;
        }
        else if (shape.cejb().rum().bzjm() && shape.cejb().rum().bzjo())
        {
            renderer.xau = 3;
        }
        else if (shape.cejb().rum().bzjm() && !shape.cejb().rum().bzjo())
        {
            renderer.xau = 2;
        }
        else
        {
            renderer.xau = 4;
        }
    }

    /// <summary>
    /// Changes only a fully transparent color, which becomes opaque with the same RGB. Red with
    /// alpha 0 becomes red with alpha 255, while a color with alpha 128 is returned as it is.
    /// </summary>
    private static Color EnsureOpaque(Color color)
    {
        if (color.A == 0)
        {
            return Color.FromArgb(0xff, color);
        }
        return color;
    }

    /// <summary>
    /// Maps the library drawing type to the renderer's kind code. CellsDrawing and Arc share 30.
    /// Any type not listed returns -1, which CollectShapeData checks through GetOwner() before
    /// collecting anything beyond the margins.
    /// </summary>
    internal static ShapeKind MapDrawingType(MsoDrawingType type)
    {
        switch (type)
        {
            case MsoDrawingType.Unknown:
                return (ShapeKind) 0x1d;

            case MsoDrawingType.Group:
                return (ShapeKind) 0;

            case MsoDrawingType.TextBox:
                return (ShapeKind) 6;

            case MsoDrawingType.Line:
                return (ShapeKind) 1;

            case MsoDrawingType.Rectangle:
                return (ShapeKind) 2;

            case MsoDrawingType.Oval:
                return (ShapeKind) 3;

            case MsoDrawingType.GroupBox:
                return (ShapeKind) 0x13;

            case MsoDrawingType.Button:
                return (ShapeKind) 7;

            case MsoDrawingType.CheckBox:
                return (ShapeKind) 11;

            case MsoDrawingType.RadioButton:
                return (ShapeKind) 12;

            case MsoDrawingType.ListBox:
                return (ShapeKind) 0x12;

            case MsoDrawingType.ComboBox:
                return (ShapeKind) 20;

            case MsoDrawingType.Label:
                return (ShapeKind) 14;

            case MsoDrawingType.Chart:
                return (ShapeKind) 5;

            case MsoDrawingType.Comment:
                return (ShapeKind) 0x19;

            case MsoDrawingType.ScrollBar:
                return (ShapeKind) 0x11;

            case MsoDrawingType.Spinner:
                return (ShapeKind) 0x10;

            case MsoDrawingType.Picture:
                return (ShapeKind) 8;

            case MsoDrawingType.OleObject:
                return (ShapeKind) 0x18;

            case MsoDrawingType.Polygon:
                return (ShapeKind) 9;

            case MsoDrawingType.DialogBox:
                return (ShapeKind) 15;

            case MsoDrawingType.CellsDrawing:
            case MsoDrawingType.Arc:
                return (ShapeKind) 30;
        }
        return (ShapeKind) (-1);
    }

    /// <summary>
    /// An unlisted dash style falls back to 6, the same code used for Solid.
    /// </summary>
    private static DashStyle2 MapDashStyle(MsoLineDashStyle type)
    {
        switch (type)
        {
            case MsoLineDashStyle.Dash:
                return (DashStyle2) 0;

            case MsoLineDashStyle.DashLongDash:
                return (DashStyle2) 2;

            case MsoLineDashStyle.DashDot:
                return (DashStyle2) 1;

            case MsoLineDashStyle.DashLongDashDot:
                return (DashStyle2) 3;

            case MsoLineDashStyle.DashDotDot:
                return (DashStyle2) 4;

            case MsoLineDashStyle.RoundDot:
                return (DashStyle2) 5;

            case MsoLineDashStyle.SquareDot:
                return (DashStyle2) 7;

            case MsoLineDashStyle.Solid:
                return (DashStyle2) 6;

            case MsoLineDashStyle.Custom:
                return (DashStyle2) 8;
        }
        return (DashStyle2) 6;
    }

    /// <summary>
    /// An unlisted compound style falls back to 0, the same code used for Single. ThickThin maps to
    /// 3 and ThinThick to 2.
    /// </summary>
    private static CompoundLineStyle MapCompoundType(MsoLineStyle type)
    {
        switch (type)
        {
            case MsoLineStyle.Single:
                return (CompoundLineStyle) 0;

            case MsoLineStyle.ThickBetweenThin:
                return (CompoundLineStyle) 1;

            case MsoLineStyle.ThickThin:
                return (CompoundLineStyle) 3;

            case MsoLineStyle.ThinThick:
                return (CompoundLineStyle) 2;

            case MsoLineStyle.ThinThin:
                return (CompoundLineStyle) 4;
        }
        return (CompoundLineStyle) 0;
    }

    /// <summary>
    /// Only five arrowhead styles map to non-zero kinds; any other style yields 0.
    /// </summary>
    private static ArrowKind MapArrowStyle(MsoArrowheadStyle type)
    {
        switch (type)
        {
            case MsoArrowheadStyle.Arrow:
                return (ArrowKind) 1;

            case MsoArrowheadStyle.ArrowDiamond:
                return (ArrowKind) 3;

            case MsoArrowheadStyle.ArrowOpen:
                return (ArrowKind) 5;

            case MsoArrowheadStyle.ArrowOval:
                return (ArrowKind) 4;

            case MsoArrowheadStyle.ArrowStealth:
                return (ArrowKind) 2;
        }
        return (ArrowKind) 0;
    }

    /// <summary>
    /// Short and any unlisted length both give 0.
    /// </summary>
    private static ArrowHeightKind MapArrowLength(MsoArrowheadLength type)
    {
        switch (type)
        {
            case MsoArrowheadLength.Medium:
                return (ArrowHeightKind) 1;

            case MsoArrowheadLength.Short:
                return (ArrowHeightKind) 0;

            case MsoArrowheadLength.Long:
                return (ArrowHeightKind) 2;
        }
        return (ArrowHeightKind) 0;
    }

    /// <summary>
    /// Narrow and any unlisted width both give 0.
    /// </summary>
    private static ArrowLengthSize MapArrowWidth(MsoArrowheadWidth type)
    {
        switch (type)
        {
            case MsoArrowheadWidth.Wide:
                return (ArrowLengthSize) 2;

            case MsoArrowheadWidth.Medium:
                return (ArrowLengthSize) 1;

            case MsoArrowheadWidth.Narrow:
                return (ArrowLengthSize) 0;
        }
        return (ArrowLengthSize) 0;
    }

    /// <summary>
    /// Mixed is kept as 2; an unlisted value gives 0, the same as UnChecked.
    /// </summary>
    private static CheckState MapCheckState(CheckValueType type)
    {
        switch (type)
        {
            case CheckValueType.Checked:
                return (CheckState) 1;

            case CheckValueType.Mixed:
                return (CheckState) 2;

            case CheckValueType.UnChecked:
                return (CheckState) 0;
        }
        return (CheckState) 0;
    }

    /// <summary>
    /// Translates fill patterns to GDI+ hatch styles, mostly by matching names. Gray5 through
    /// Gray90 become the Percent styles, and LargeGrid becomes Cross. Any pattern not listed also
    /// falls back to Cross.
    /// </summary>
    private static System.Drawing.Drawing2D.HatchStyle MapHatchStyle(FillPattern fillType)
    {
        switch (fillType)
        {
            case FillPattern.DarkDownwardDiagonal:
                return System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal;

            case FillPattern.DarkHorizontal:
                return System.Drawing.Drawing2D.HatchStyle.DarkHorizontal;

            case FillPattern.DarkUpwardDiagonal:
                return System.Drawing.Drawing2D.HatchStyle.DarkUpwardDiagonal;

            case FillPattern.DarkVertical:
                return System.Drawing.Drawing2D.HatchStyle.DarkVertical;

            case FillPattern.DashedDownwardDiagonal:
                return System.Drawing.Drawing2D.HatchStyle.DashedDownwardDiagonal;

            case FillPattern.DashedHorizontal:
                return System.Drawing.Drawing2D.HatchStyle.DashedHorizontal;

            case FillPattern.DashedUpwardDiagonal:
                return System.Drawing.Drawing2D.HatchStyle.DashedUpwardDiagonal;

            case FillPattern.DashedVertical:
                return System.Drawing.Drawing2D.HatchStyle.DashedVertical;

            case FillPattern.DiagonalBrick:
                return System.Drawing.Drawing2D.HatchStyle.DiagonalBrick;

            case FillPattern.Divot:
                return System.Drawing.Drawing2D.HatchStyle.Divot;

            case FillPattern.DottedDiamond:
                return System.Drawing.Drawing2D.HatchStyle.DottedDiamond;

            case FillPattern.DottedGrid:
                return System.Drawing.Drawing2D.HatchStyle.DottedGrid;

            case FillPattern.HorizontalBrick:
                return System.Drawing.Drawing2D.HatchStyle.HorizontalBrick;

            case FillPattern.LargeCheckerBoard:
                return System.Drawing.Drawing2D.HatchStyle.LargeCheckerBoard;

            case FillPattern.LargeConfetti:
                return System.Drawing.Drawing2D.HatchStyle.LargeConfetti;

            case FillPattern.LargeGrid:
                return System.Drawing.Drawing2D.HatchStyle.Cross;

            case FillPattern.LightDownwardDiagonal:
                return System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal;

            case FillPattern.LightHorizontal:
                return System.Drawing.Drawing2D.HatchStyle.LightHorizontal;

            case FillPattern.LightUpwardDiagonal:
                return System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;

            case FillPattern.LightVertical:
                return System.Drawing.Drawing2D.HatchStyle.LightVertical;

            case FillPattern.NarrowHorizontal:
                return System.Drawing.Drawing2D.HatchStyle.NarrowHorizontal;

            case FillPattern.NarrowVertical:
                return System.Drawing.Drawing2D.HatchStyle.NarrowVertical;

            case FillPattern.OutlinedDiamond:
                return System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond;

            case FillPattern.Plaid:
                return System.Drawing.Drawing2D.HatchStyle.Plaid;

            case FillPattern.Shingle:
                return System.Drawing.Drawing2D.HatchStyle.Shingle;

            case FillPattern.SmallCheckerBoard:
                return System.Drawing.Drawing2D.HatchStyle.SmallCheckerBoard;

            case FillPattern.SmallConfetti:
                return System.Drawing.Drawing2D.HatchStyle.SmallConfetti;

            case FillPattern.SmallGrid:
                return System.Drawing.Drawing2D.HatchStyle.SmallGrid;

            case FillPattern.SolidDiamond:
                return System.Drawing.Drawing2D.HatchStyle.SolidDiamond;

            case FillPattern.Sphere:
                return System.Drawing.Drawing2D.HatchStyle.Sphere;

            case FillPattern.Trellis:
                return System.Drawing.Drawing2D.HatchStyle.Trellis;

            case FillPattern.Wave:
                return System.Drawing.Drawing2D.HatchStyle.Wave;

            case FillPattern.Weave:
                return System.Drawing.Drawing2D.HatchStyle.Weave;

            case FillPattern.WideDownwardDiagonal:
                return System.Drawing.Drawing2D.HatchStyle.WideDownwardDiagonal;

            case FillPattern.WideUpwardDiagonal:
                return System.Drawing.Drawing2D.HatchStyle.WideUpwardDiagonal;

            case FillPattern.ZigZag:
                return System.Drawing.Drawing2D.HatchStyle.ZigZag;

            case FillPattern.Gray5:
                return System.Drawing.Drawing2D.HatchStyle.Percent05;

            case FillPattern.Gray10:
                return System.Drawing.Drawing2D.HatchStyle.Percent10;

            case FillPattern.Gray20:
                return System.Drawing.Drawing2D.HatchStyle.Percent20;

            case FillPattern.Gray25:
                return System.Drawing.Drawing2D.HatchStyle.Percent25;

            case FillPattern.Gray30:
                return System.Drawing.Drawing2D.HatchStyle.Percent30;

            case FillPattern.Gray40:
                return System.Drawing.Drawing2D.HatchStyle.Percent40;

            case FillPattern.Gray50:
                return System.Drawing.Drawing2D.HatchStyle.Percent50;

            case FillPattern.Gray60:
                return System.Drawing.Drawing2D.HatchStyle.Percent60;

            case FillPattern.Gray70:
                return System.Drawing.Drawing2D.HatchStyle.Percent70;

            case FillPattern.Gray75:
                return System.Drawing.Drawing2D.HatchStyle.Percent75;

            case FillPattern.Gray80:
                return System.Drawing.Drawing2D.HatchStyle.Percent80;

            case FillPattern.Gray90:
                return System.Drawing.Drawing2D.HatchStyle.Percent90;
        }
        return System.Drawing.Drawing2D.HatchStyle.Cross;
    }

    /// <summary>
    /// Replaces the renderer's frame with a new GeometryDefinition. It then records each option id
    /// from 327 through 336 that the shape's options contain, as a pair whose column is the id and
    /// whose row is the option's value. Absent ids are skipped, so the list holds between zero and
    /// ten pairs.
    /// </summary>
    private static void ApplyGeometryOptions(Shape shape, ShapeRenderer2 worksheetRenderer)
    {
        worksheetRenderer.SetFrame(new GeometryDefinition());
        ShapeOptions options = shape.cekg();
        for (int i = 327; i < 337; i++)
        {
            if (options.HasOption((ChartLabelStyle) i))
            {
                int value = options.GetOption((ChartLabelStyle) i);
                IndexPair2 pair = new IndexPair2();
                pair.SetColumn(i);
                pair.SetRow(value);
                worksheetRenderer.GetFrame().buyr.Add(pair);
            }
        }
    }

    /// <summary>
    /// Rounds the angle half away from zero: 12.5 gives 13, -12.5 gives -13, and -12.4 gives -12.
    /// This works because the int cast truncates toward zero after the 0.5 shift.
    /// </summary>
    private static void ApplyRotation(Shape shape, ShapeRenderer2 worksheetRenderer)
    {
        if (shape.RotationAngle >= 0.0)
        {
            worksheetRenderer.xbq((int) (shape.RotationAngle + 0.5));
        }
        else
        {
            worksheetRenderer.xbq((int) (shape.RotationAngle - 0.5));
        }
    }

    /// <summary>
    /// Builds a Font from the text effect's name, italic, bold and size, and resolves it to a GDI+
    /// font for the effect text. It then passes an ExportOptions3 holding the text, the resolved
    /// font's name, the size, the italic and bold flags, RotatedChars, cepq() and the mapped
    /// preset. The resolved name is the one stored, so it can differ from FontName if ResolveFont
    /// substitutes another font.
    /// </summary>
    private static void ApplyTextEffect(Shape shape, ShapeRenderer2 worksheetRenderer)
    {
        TextEffectFormat textEffect = shape.TextEffect;
        string text = textEffect.Text;
        string fontName = textEffect.FontName;
        bool fontItalic = textEffect.FontItalic;
        bool fontBold = textEffect.FontBold;
        int fontSize = textEffect.FontSize;
        Font effectFont = new Font(shape.Worksheet.Workbook.Worksheets, null, false);
        effectFont.Name = fontName;
        effectFont.IsItalic = fontItalic;
        effectFont.IsBold = fontBold;
        effectFont.Size = fontSize;
        System.Drawing.Font font = DrawingUtils.ResolveFont(text, effectFont, null, null);
        ExportOptions3 textEffectStyle = new ExportOptions3();
        textEffectStyle.Prefix(text);
        textEffectStyle.Suffix(font.Name);
        textEffectStyle.Precision(fontSize);
        textEffectStyle.IsLocked(fontItalic);
        textEffectStyle.IsHidden(fontBold);
        textEffectStyle.IsVisible(textEffect.RotatedChars);
        textEffectStyle.Format(textEffect.cepq());
        textEffectStyle.Alignment(MapTextEffect(textEffect.PresetShape));
        worksheetRenderer.xbq(textEffectStyle);
    }

    /// <summary>
    /// Maps each preset text effect to the renderer's preset code. Any unlisted preset falls back
    /// to 0x91, the code also used for ArchDownCurve.
    /// </summary>
    private static TextEffectPreset MapTextEffect(MsoPresetTextEffectShape type)
    {
        switch (type)
        {
            case MsoPresetTextEffectShape.ArchDownCurve:
                return (TextEffectPreset) 0x91;

            case MsoPresetTextEffectShape.ArchDownPour:
                return (TextEffectPreset) 0x95;

            case MsoPresetTextEffectShape.ArchUpCurve:
                return (TextEffectPreset) 0x90;

            case MsoPresetTextEffectShape.ArchUpPour:
                return (TextEffectPreset) 0x94;

            case MsoPresetTextEffectShape.ButtonCurve:
                return (TextEffectPreset) 0x93;

            case MsoPresetTextEffectShape.ButtonPour:
                return (TextEffectPreset) 0x97;

            case MsoPresetTextEffectShape.CanDown:
                return (TextEffectPreset) 0xaf;

            case MsoPresetTextEffectShape.CanUp:
                return (TextEffectPreset) 0xae;

            case MsoPresetTextEffectShape.CascadeDown:
                return (TextEffectPreset) 0x9b;

            case MsoPresetTextEffectShape.CascadeUp:
                return (TextEffectPreset) 0x9a;

            case MsoPresetTextEffectShape.ChevronDown:
                return (TextEffectPreset) 0x8d;

            case MsoPresetTextEffectShape.ChevronUp:
                return (TextEffectPreset) 140;

            case MsoPresetTextEffectShape.CircleCurve:
                return (TextEffectPreset) 0x92;

            case MsoPresetTextEffectShape.CirclePour:
                return (TextEffectPreset) 150;

            case MsoPresetTextEffectShape.CurveDown:
                return (TextEffectPreset) 0x99;

            case MsoPresetTextEffectShape.CurveUp:
                return (TextEffectPreset) 0x98;

            case MsoPresetTextEffectShape.Deflate:
                return (TextEffectPreset) 0xa1;

            case MsoPresetTextEffectShape.DeflateBottom:
                return (TextEffectPreset) 0xa3;

            case MsoPresetTextEffectShape.DeflateInflate:
                return (TextEffectPreset) 0xa6;

            case MsoPresetTextEffectShape.DeflateInflateDeflate:
                return (TextEffectPreset) 0xa7;

            case MsoPresetTextEffectShape.DeflateTop:
                return (TextEffectPreset) 0xa5;

            case MsoPresetTextEffectShape.DoubleWave1:
                return (TextEffectPreset) 0x9e;

            case MsoPresetTextEffectShape.DoubleWave2:
                return (TextEffectPreset) 0x9f;

            case MsoPresetTextEffectShape.FadeDown:
                return (TextEffectPreset) 0xab;

            case MsoPresetTextEffectShape.FadeLeft:
                return (TextEffectPreset) 0xa9;

            case MsoPresetTextEffectShape.FadeRight:
                return (TextEffectPreset) 0xa8;

            case MsoPresetTextEffectShape.FadeUp:
                return (TextEffectPreset) 170;

            case MsoPresetTextEffectShape.Inflate:
                return (TextEffectPreset) 160;

            case MsoPresetTextEffectShape.InflateBottom:
                return (TextEffectPreset) 0xa2;

            case MsoPresetTextEffectShape.InflateTop:
                return (TextEffectPreset) 0xa4;

            case MsoPresetTextEffectShape.Mixed:
                return (TextEffectPreset) 0xff;

            case MsoPresetTextEffectShape.PlainText:
                return (TextEffectPreset) 0x88;

            case MsoPresetTextEffectShape.RingInside:
                return (TextEffectPreset) 0x8e;

            case MsoPresetTextEffectShape.RingOutside:
                return (TextEffectPreset) 0x8f;

            case MsoPresetTextEffectShape.SlantDown:
                return (TextEffectPreset) 0xad;

            case MsoPresetTextEffectShape.SlantUp:
                return (TextEffectPreset) 0xac;

            case MsoPresetTextEffectShape.Stop:
                return (TextEffectPreset) 0x89;

            case MsoPresetTextEffectShape.TriangleDown:
                return (TextEffectPreset) 0x8b;

            case MsoPresetTextEffectShape.TriangleUp:
                return (TextEffectPreset) 0x8a;

            case MsoPresetTextEffectShape.Wave1:
                return (TextEffectPreset) 0x9c;

            case MsoPresetTextEffectShape.Wave2:
                return (TextEffectPreset) 0x9d;
        }
        return (TextEffectPreset) 0x91;
    }

    /// <summary>
    /// Copies each path point's X and Y into a System.Drawing.Point, keeping their order. An empty
    /// collection gives an empty list.
    /// </summary>
    private static System.Collections.ArrayList ToPointList(Shape shape, ShapePathPointCollection shapePathPts)
    {
        System.Collections.ArrayList list = new System.Collections.ArrayList();
        for (int i = 0; i < shapePathPts.Count; i++)
        {
            ShapePathPoint point = shapePathPts[i];
            System.Drawing.Point point2 = new System.Drawing.Point(point.X, point.Y);
            list.Add(point2);
        }
        return list;
    }

    /// <summary>
    /// Runs only when cekf() holds, and casts Geometry to CustomGeometry, which throws
    /// InvalidCastException for any other geometry type. A custom geometry with no paths returns
    /// before xbq is called. Otherwise each path becomes a PathData holding one PathCommand4 per
    /// segment, with its mapped command and points, and the full list is passed through xbq.
    /// </summary>
    private static void ApplyCustomPaths(Shape shape, ShapeRenderer2 worksheetRenderer)
    {
        if (shape.cekf())
        {
            ShapePathCollection shapePaths;
            System.Collections.ArrayList gpPts;
            PathCommand4 pathSegment;
            shapePaths = ((CustomGeometry) shape.Geometry).Paths;

            PathCollectionRecord customPath = new PathCollectionRecord();
            System.Collections.ArrayList pointCollection = new System.Collections.ArrayList();
            if (shapePaths.Count == 0)
            {
                return;
            }
            foreach (ShapePath path in shapePaths)
            {
                gpPts = new System.Collections.ArrayList();
                if (gpPts.Count > 0)
                {
                    gpPts.Clear();
                }
                PathData pathPointList = new PathData();
                pathPointList.bxfa(path.celq);
                // This flag is true unless celp equals PathFillMode value 4.
                pathPointList.bxfb(path.celp != ((PathFillMode) 4));
                pathSegment = null;
                // A new PathCommand4 is created for each segment, and segments keep their source
                // order in gpPts.
                foreach (ShapeSegmentPath segment in path.PathSegments)
                {
                    pathSegment = new PathCommand4();
                    pathSegment.btny(MapPathType(segment.Type));
                    pathSegment.btny(ToPointList(shape, segment.Points));
                    gpPts.Add(pathSegment);
                }
                pathPointList.bxfa(gpPts);
                pathPointList.bxfb(path.cels);
                pathPointList.bxfa(path.celr);
                pointCollection.Add(pathPointList);
            }
            customPath.SetItems(pointCollection);
            worksheetRenderer.xbq(customPath);
        }
    }

    /// <summary>
    /// Copies nineteen values from the shape's cejj() into a GeometryRecord, each getter paired
    /// with the setter beside it, and passes the record to the renderer. Several setters, such as
    /// axtz and axua, are called more than once with different getters, so the order of the calls
    /// is part of the mapping.
    /// </summary>
    private static void ApplyAdjustments(Shape shape, ShapeRenderer2 worksheetRenderer)
    {
        CommentAnchor adjustments = shape.cejj();
        GeometryRecord customAdj = new GeometryRecord();
        customAdj.axtz(adjustments.rzi());
        customAdj.axua(adjustments.rzk());
        customAdj.axtz(adjustments.rzj());
        customAdj.axtz(adjustments.rzz());
        customAdj.axua(adjustments.saa());
        customAdj.axua(adjustments.rzm());
        customAdj.axub(adjustments.rzn());
        customAdj.axul(adjustments.rzx());
        customAdj.axum(adjustments.rzy());
        customAdj.axtz(adjustments.rzl());
        customAdj.axui(adjustments.rzu());
        customAdj.axuj(adjustments.rzv());
        customAdj.axue(adjustments.rzq());
        customAdj.axug(adjustments.rzs());
        customAdj.axuf(adjustments.rzr());
        customAdj.axuh(adjustments.rzt());
        customAdj.axuc(adjustments.rzo());
        customAdj.axud(adjustments.rzp());
        customAdj.axuk(adjustments.rzw());
        worksheetRenderer.xbq(customAdj);
    }

    /// <summary>
    /// Maps path segment types to commands: LineTo gives 0, CubicBezierCurveTo 1, MoveTo 2, Close
    /// 3, End 4, and every other type 6.
    /// </summary>
    private static PathCommand MapPathType(ShapePathType type)
    {
        switch (type)
        {
            case ShapePathType.CubicBezierCurveTo:
                return (PathCommand) 1;

            case ShapePathType.End:
                return (PathCommand) 4;

            case ShapePathType.LineTo:
                return (PathCommand) 0;

            case ShapePathType.MoveTo:
                return (PathCommand) 2;
        }
        if (type != ShapePathType.Close)
        {
            return (PathCommand) 6;
        }
        return (PathCommand) 3;
    }

}
