/*
 * Imports RTF into a document: the stream is parsed, its paragraphs and pictures are stacked down
 * fixed pages, and the pages go to the converter. Layout works in points, with Y falling from the
 * top margin. Each element is built at the current Y; if it would reach the bottom margin, the
 * page is closed and the element is rebuilt at the top of a new page. Text size is estimated from
 * a measured width, and image size from pixel size and resolution.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
internal sealed class RtfImporter : ContentWriter4
{
	public static void ImportRtf(DraneZo.Document document, global::System.IO.Stream stream, DraneZo.RtfLoadOptions options)
	{
		RtfDocument rtfDocument = new RtfParser().Parse(stream);
		// Pages are A4 in points with 72 pt margins on every side, which leaves a 451.28 by 697.89
		// content box.
		List<ResizableBox> pages = LayoutPages(rtfDocument, 595.28f, 841.89f, 72f, 72f, 72f, 72f, false);
		DocumentConverter2.ConvertPages(pages, document, options);
	}

	private static List<ResizableBox> LayoutPages(RtfDocument document, float pageWidth, float pageHeight, float marginLeft, float marginRight, float marginTop, float marginBottom, bool reserved)
	{
		List<ResizableBox> list = new List<ResizableBox>();
		ResizableBox page = new ResizableBox(pageWidth, pageHeight);
		float contentWidth = pageWidth - marginLeft - marginRight;
		float contentHeight = pageHeight - marginTop - marginBottom;
		SizeF size = new SizeF(contentWidth, contentHeight);
		// Y starts at 841.89 - 72 = 769.89 and decreases as elements are placed.
		float currentY = pageHeight - marginTop;
		foreach (RenderState3 section in document.GetSections())
		{
			foreach (FileProfile item in section.get_Items())
			{
				PointF location = new PointF(marginLeft, currentY);
				AnnotationElement textElement = CreateTextElement(document.GetStyleContext(), location, size, section, item);
				// A page breaks when an element's bottom would reach the margin: at Y 100, a 40 pt
				// element ends at 60, which is at or below 72, so it moves to a new page. An
				// element taller than the content box still goes whole onto the new page.
				if (currentY - textElement.GetSize().Height <= marginBottom)
				{
					list.Add(page);
					page = new ResizableBox(pageWidth, pageHeight);
					currentY = pageHeight - marginTop;
					// The position is stored inside the element, so the element is rebuilt for the
					// new page.
					textElement = CreateTextElement(document.GetStyleContext(), new PointF(marginLeft, currentY), size, section, item);
				}
				page.AddElement(textElement);
				currentY -= textElement.GetSize().Height;
			}
			// A section's pictures follow all of its paragraphs; pictures that are empty or of an
			// unsupported kind give null and are skipped.
			foreach (RtfPicture picture in section.get_Entries())
			{
				PointF pictureLocation = new PointF(marginLeft, currentY);
				ImageElement5 imageElement = CreateImageElement(document.GetStyleContext(), pictureLocation, size, section, picture);
				if (imageElement != null)
				{
					if (currentY - imageElement.GetSize().Height <= marginBottom)
					{
						list.Add(page);
						page = new ResizableBox(pageWidth, pageHeight);
						currentY = pageHeight - marginTop;
						imageElement = CreateImageElement(document.GetStyleContext(), new PointF(marginLeft, currentY), size, section, picture);
					}
					page.AddElement(imageElement);
					currentY -= imageElement.GetSize().Height;
				}
			}
		}
		// The open page is always kept, so even a document with no content yields one page.
		list.Add(page);
		return list;
	}

	private static AnnotationElement CreateTextElement(StyleContext styleContext, PointF origin, SizeF available, RenderState3 section, FileProfile paragraph)
	{
		// Each element is shifted right and down by the section's two offsets, which are converted
		// from twips.
		float left = Units.TwipsToPoints(section.get_Mode());
		float top = Units.TwipsToPoints(section.get_Offset());
		PointF location = new PointF(origin.X + left, origin.Y - top);
		float fontSize = 0f;
		StyledFont font = null;
		RenderOptions2 options = paragraph.GetProfile();
		// Font 0 is the default and must exist; the seed replaces it only if it is below the font
		// count and is present as a key.
		FontEntry3 fontEntry = styleContext.GetFonts()[0];
		if (options.GetSeed().HasValue && options.GetSeed().Value < styleContext.GetFonts().Count && styleContext.GetFonts().ContainsKey(options.GetSeed().Value))
		{
			fontEntry = styleContext.GetFonts()[options.GetSeed().Value];
		}
		if (font == null && !string.IsNullOrEmpty(fontEntry.GetFamilyName()))
		{
			font = FontFactory.GetDefault().CreateFont(fontEntry.GetFontName(), options.GetPrecision(), GetFontStyle(options));
		}
		if (font == null)
		{
			// The fallback uses font 0 at 12 pt in regular style.
			font = CreateFont(styleContext.GetFonts(), null);
		}
		// A precision of zero or less leaves the size at 0, which makes the element zero high.
		if ((float)options.GetPrecision() > fontSize)
		{
			fontSize = (float)options.GetPrecision();
		}
		ColorValue6 color = GetColor(styleContext.GetColors(), options);
		ServiceHost2 host = new ServiceHost2();
		ITextRenderingState state = host.GetStyle().GetRenderer().GetTextState(FontObjectRef.Standard);
		ITextRange textRange = PdfObjectFactory.CreateTextRange(paragraph.GetFilePath(), host);
		double width = state.MeasureString(textRange, fontSize);
		SizeF elementSize = new SizeF((float)width, fontSize * 1.2f);
		if (width > available.Width)
		{
			// Text wider than the available width is clamped to it, with a line count of (rounded
			// ratio + 1) / 2. For example, 1000 pt across 451.28 gives a ratio of 2.22, which
			// rounds to 2, so 1.5 lines; at 12 pt that is 14.4 * 1.5 = 21.6 high.
			float lines = ((float)Math.Round(width / available.Width) + 1f) / 2f;
			elementSize = new SizeF(available.Width, fontSize * 1.2f * lines);
			// Wrapped text is anchored lower by its own height.
			location = new PointF(origin.X + left, origin.Y - top - elementSize.Height);
		}
		AnnotationElement element = new AnnotationElement(location, StringTable5.Lookup(-844445667), elementSize, true);
		element.SetContents(paragraph.GetFilePath());
		element.SetText(paragraph.GetFilePath());
		element.SetColor(color);
		element.SetFont(font);
		element.SetWordWrap(true);
		element.SetLineHeight(fontSize * 1.2f);
		return element;
	}

	private static ImageElement5 CreateImageElement(StyleContext styleContext, PointF origin, SizeF available, RenderState3 section, RtfPicture picture)
	{
		if (picture == null || picture.GetData() == null || picture.GetData().Length == 0)
		{
			return null;
		}
		SizeF imageSize;
		// JPEG and untyped pictures give no element; other kinds are decoded with System.Drawing
		// to read their pixel size, and data that cannot be decoded throws.
		if (picture.GetKind() != ImageKind2.AsJpeg && picture.GetKind() != ImageKind2.None)
		{
			using MemoryStream memoryStream = new MemoryStream(picture.GetData());
			using global::System.Drawing.Image image = global::System.Drawing.Image.FromStream(memoryStream);
			// Resolution falls back to 96 dpi when the image reports none, and pixels convert at
			// 72 points per inch, so 960 px at 96 dpi gives 720 pt.
			float horizontalDpi = ((image.HorizontalResolution > 0f) ? image.HorizontalResolution : 96f);
			float verticalDpi = ((image.VerticalResolution > 0f) ? image.VerticalResolution : 96f);
			float width = (float)image.Width * 72f / horizontalDpi;
			float height = (float)image.Height * 72f / verticalDpi;
			imageSize = new SizeF(width, height);
		}
		else
		{
			return null;
		}
		float left = Units.TwipsToPoints(section.get_Mode());
		float top = Units.TwipsToPoints(section.get_Offset());
		return new ImageElement5(new PointF(origin.X + left, origin.Y - top), imageSize, picture.GetData());
	}

	private static StyledFont CreateFont(Dictionary<int, FontEntry3> fonts, RenderOptions2 options)
	{
		// The dictionary indexer throws KeyNotFoundException unless key 0 exists, and likewise for
		// a given seed.
		FontEntry3 fontEntry = fonts[0];
		int size = 12;
		if (options != null)
		{
			size = options.GetPrecision();
			if (options.GetSeed().HasValue)
			{
				fontEntry = fonts[options.GetSeed().Value];
			}
		}
		// The style is computed from null options, so it is always regular.
		return FontFactory.GetDefault().CreateFont(fontEntry.GetFontName(), size, GetFontStyle(null));
	}

	private static ColorValue6 GetColor(List<global::System.Drawing.Color> colors, RenderOptions2 options)
	{
		// An empty color table gives black; otherwise the retry count picks the color when it is
		// in range, else the first color is used.
		if (colors.Count == 0)
		{
			return ColorValue6.Black;
		}
		global::System.Drawing.Color value = colors[0];
		if (options.GetRetryCount() < colors.Count)
		{
			value = colors[options.GetRetryCount()];
		}
		return ColorValue6.FromColor(value);
	}

	/// <summary>
	/// Flags combine, so bold and italic set together give Bold | Italic.
	/// </summary>
	private static FontStyle GetFontStyle(RenderOptions2 options)
	{
		FontStyle fontStyle = FontStyle.Regular;
		if (options == null)
		{
			return fontStyle;
		}
		if (options.GetEnableCache())
		{
			fontStyle |= FontStyle.Bold;
		}
		if (options.GetEnableTrace())
		{
			fontStyle |= FontStyle.Italic;
		}
		if (options.GetVerbose())
		{
			fontStyle |= FontStyle.Underline;
		}
		return fontStyle;
	}
}
