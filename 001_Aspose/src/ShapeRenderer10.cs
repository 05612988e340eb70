/*
 * Turns a drawing shape into a drawing element, and a string with a GDI+ font and format into a
 * text layout. RenderShape sends SVG pictures to a separate SVG renderer sized to the shape; other
 * shapes go through CreateRenderableShape, which fills one of two shape-data objects, then
 * RenderToElement, which draws onto a 1×1 metafile renderer at the given scale. RenderText maps
 * the System.Drawing font and format settings onto a single rich text run and a cell style model,
 * then builds a renderer sized to the rectangle.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Rendering;

internal sealed class ShapeRenderer10
{
	public ShapeRenderer10()
	{}

    internal static DrawingElement RenderShape(Aspose.Cells.Drawing.Shape shape, float scale, ImageOrPrintOptions options)
    {
        var isSvg = false;
        Aspose.Cells.Drawing.Picture picture = null;
        // Only pictures with ImageType Svg take the SVG path; picture stays null otherwise, so the
        // SVG branch always has a non-null picture.
        if (shape.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Picture)
        {
            picture = shape as Aspose.Cells.Drawing.Picture;
            if (picture != null && picture.ImageType == Aspose.Cells.Drawing.ImageType.Svg)
            {
                isSvg = true;
            }
        }
        if (isSvg)
        {
            var svg = new DocumentRenderer2();
            return svg.CreateRenderTree(picture.Data, new Size(shape.Width, shape.Height));
        }
        else
        {
            var renderableShape = CreateRenderableShape(shape, options);
            if (renderableShape == null)
            {
                // A shape that yields no renderable data makes the whole render return null.
                return null;
            }
            // The text renderer comes from the options, keyed by the name of the worksheet that
            // cjgf returns from the workbook's worksheets.
            var textRenderer = options.chdq(shape.Worksheet.Workbook.Worksheets.cjgf().Name);
            return RenderToElement(renderableShape, scale, textRenderer);
        }
    }

    private static IStateFlags CreateRenderableShape(Aspose.Cells.Drawing.Shape shape, ImageOrPrintOptions options)
    {
        ShapeOptions2 dt;
        if (shape.ceja().cjet().cisy() || shape.ceij())
        {
            // In this branch the shape is replaced by the result of cehx, and a null replacement
            // ends rendering with null.
            shape = shape.cehx();
            if (shape == null) return null;
            dt = new ShapeOptions2(ShapeImageExporter.bmci(shape.MsoDrawingType));
            ShapeImageExporter.bmci(shape, dt, options);
            // Both branches clear xbs and xbu to 0 when xax is false.
            if (!dt.xax)
            {
                dt.xbs(0f);
                dt.xbu(0f);
            }
            return dt;
        }
        else
        {
            var cs = new ShapeRenderer2(ShapeRenderer.MapDrawingType(shape.MsoDrawingType));
            ShapeRenderer.CollectShapeData(shape, cs);
            if (!cs.xax)
            {
                cs.xbs(0f);
                cs.xbu(0f);
            }
            return cs;
        }
    }


    private static DrawingElement RenderToElement(IStateFlags shape, float scale, AbstractTextRenderer format)
    {
        // The renderer is created at 1×1 with the Bmp format; the scale is applied before EndPage2
        // produces the element.
        var image0 = (BitmapRenderer)ImageFactory.CreateRenderer(ImageFactory.MetafileKind, 1, 1,
            ImageFormat.Bmp, null, null, shape, format);
        image0.bkyi(scale);
        return image0.EndPage2();
    }

    internal static JustifiedLayout RenderText(RenderContext shape, string text, System.Drawing.Font font, RectangleF rect, StringFormat format)
	{
		// Null or empty text returns null before the font is checked, so a null font with empty
		// text does not throw.
		if (text == null || text.Length == 0) return null;
		if (font == null) throw new ArgumentNullException("font");
		// Vertical text direction is rejected.
		if (format != null &&
            (int)(format.FormatFlags & StringFormatFlags.DirectionVertical) != 0)
		{
			throw new ArgumentNullException("StringFormatFlags.DirectionVertical");
		}

		var fontName = font.Name;
		// Font fallback: when aucb rejects the font for this text, the context's RenderFormatted
		// name is tried, then a font mapped by the catalog; if both give nothing the original name
		// stays.
		if (!FontCatalog.atnc().aucb(fontName, font.Style, text))
		{
			var s = shape.GetContext().RenderFormatted(fontName, font.Style, text);
            if (s == null)
            {
                FontMetrics mappedFont = FontCatalog.atnc().amyb(font.Style, text);
                if (mappedFont != null)
                {
                    fontName = mappedFont.GetFontName();
                }
            }
            else
            {
                fontName = s;
            }
		}

        var runs = new System.Collections.ArrayList();
        var run = new RichTextRun();
        runs.Add(run);
        text = text.Replace("“", "\0");
        run.buxy = TextHelpers.ReverseIfMatch(text);

        var ft = new Aspose.Cells.Font(null, null, true);
        ft.Name = fontName;
        var fs = 0f;
        // Point sizes are used as given; Pixel, Display and World sizes are converted with
        // shape.OffsetX as the DPI argument; Inch, Document and Millimeter throw
        // NotSupportedException.
        if (font.Unit == GraphicsUnit.Point)
        {
            fs = font.Size;
        }
        else if (font.Unit == GraphicsUnit.Pixel
            || font.Unit == GraphicsUnit.Display
            || font.Unit == GraphicsUnit.World)
        {
            fs = (float)UnitConverter2.PixelsToPointsAtDpi(font.Size, shape.OffsetX);
        }
        else
            throw new NotSupportedException();
        ft.cfet((double)fs);
        ft.Color = Color.Black;
        // Each style flag maps on its own, and strikeout sets both IsStrikeout and a single strike
        // type.
        if ((font.Style & FontStyle.Bold) != 0) ft.IsBold = true;
        if ((font.Style & FontStyle.Italic) != 0) ft.IsItalic = true;
        if ((font.Style & FontStyle.Underline) != 0) ft.Underline = FontUnderlineType.Single;
        if ((font.Style & FontStyle.Strikeout) != 0)
        {
            ft.IsStrikeout = true;
            ft.StrikeType = TextStrikeType.Single;
        }
        run.font = ft;
        FontScale.axpv(runs, false);

        var style = new WorksheetCellModel();
        style.CellStyle = new CellsFactory().CreateStyle();
        // With a null format, wrapping and aotr are both false; otherwise wrapping is on unless
        // NoWrap is set.
        style.CellStyle.IsTextWrapped = (format != null &&
            (int)(format.FormatFlags & (StringFormatFlags.NoWrap)) == 0);
        style.aotr = (format != null &&
            (int)(format.FormatFlags & (StringFormatFlags.LineLimit)) != 0);
        var rt2l = (format != null &&
            (int)(format.FormatFlags & StringFormatFlags.DirectionRightToLeft) != 0);
        // Near and Far swap sides under DirectionRightToLeft, e.g. Far with right-to-left gives
        // Left; vertically Near is Top and Far is Bottom.
        if (format != null)
        {
            if (format.Alignment == StringAlignment.Center)
                style.HorizontalAlign = TextAlignmentType.Center;
            else if (format.Alignment == StringAlignment.Far)
            {
                if (rt2l)
                    style.HorizontalAlign = TextAlignmentType.Left;
                else
                    style.HorizontalAlign = TextAlignmentType.Right;
            }
            else if (format.Alignment == StringAlignment.Near)
            {
                if (rt2l)
                    style.HorizontalAlign = TextAlignmentType.Right;
                else
                    style.HorizontalAlign = TextAlignmentType.Left;
            }

            if (format.LineAlignment == StringAlignment.Center)
                style.VerticalAlign = TextAlignmentType.Center;
            else if (format.LineAlignment == StringAlignment.Far)
                style.VerticalAlign = TextAlignmentType.Bottom;
            else if (format.LineAlignment == StringAlignment.Near)
                style.VerticalAlign = TextAlignmentType.Top;
        }
        else
        {
            // With no format, text is placed at the top left.
            style.HorizontalAlign = TextAlignmentType.Left;
            style.VerticalAlign = TextAlignmentType.Top;
        }

        style.Items = runs;
        style.IsDirty = false;
        // Only the rectangle's width and height reach the renderer; its X and Y are not used here.
        var image = RendererFactory.CreateRenderer(style, rect.Width, rect.Height, 1f, new double[] { 1.0, 1.0 });
        return image;
    }
}
