/*
 * Base for page objects that copy an element's position, visibility and bounds when constructed
 * and later write them as a PDF-style dictionary. Write emits the fixed entries, flips the bounds
 * into bottom-up coordinates against the container height and adds Border when the accumulated
 * flags are nonzero. It calls the subclass hook WriteContent inside the dictionary and WriteExtras
 * after the trailer. The static helpers write raw content-stream operators for rectangles, fonts,
 * leading, text position and strings.
 */
using System.Drawing;

internal abstract class PageBuilderBase : IndexedItem6
{
	private readonly System.Drawing.PointF origin = System.Drawing.PointF.Empty;

	private readonly bool visible = true;

	private System.Drawing.RectangleF bounds = System.Drawing.RectangleF.Empty;

	private readonly string caption;

	protected readonly CanvasElement Container;

	/// <summary>
	/// Bits from GetFlags are ORed in on each Write and never cleared, so once set they stay set
	/// for later writes.
	/// </summary>
	private int flags;

	protected abstract DrawKind GetKind();

	[SkipPort(true)]
	protected abstract void WriteContent(ContentWriter3 p0);

	[SkipPort(true)]
	protected abstract void WriteExtras(ContentWriter3 p0);

	protected PageBuilderBase(CanvasElement container, Element2 element)
		: base(container.GetContext())
	{
		// GetIndex comes from the base class, so label "box" with index 3 gives anchor_box_3.
		caption = string.Format("anchor_{0}_{1}", element.GetLabel(), GetIndex());
		origin = element.GetPosition();
		visible = element.IsVisible();
		bounds = element.GetBounds();
		Container = container;
	}

	public override void Write(ContentWriter3 writer)
	{
		writer.SetEncryptor(GetSourceRange());
		writer.AddEntry(this);
		writer.WriteDictionaryStart();
		writer.WriteNamedString("Dest", "voidref");
		writer.WriteNamedString("ANN", "pdfmark");
		writer.WriteNamedString("View", Container.FormatIndex());
		writer.WriteNamedString("Subtype", EnumDisplayNames.GetFourthKindName(GetKind()));
		writer.WriteNamedInt("F", 4);
		// Y is measured from the container bottom: a height of 800 and a bounds.Y of 100 give 700,
		// while width and height pass through unchanged.
		System.Drawing.RectangleF rect = new RectangleF(bounds.X, Container.GetHeight() - bounds.Y, bounds.Width, bounds.Height);
		writer.WriteNamedRectangle("Rect", rect);
		flags |= GetFlags();
		// The default GetFlags gives 1 for a hidden element, so a visible element with no override
		// writes no Border entry.
		if (HasFlags())
		{
			writer.WriteNamedInt("Border", flags);
		}
		writer.WriteNamedUnicodeString("Name", caption);
		// WriteContent adds its entries before the dictionary closes, and anything WriteExtras
		// writes comes after the trailer.
		WriteContent(writer);
		writer.WriteDictionaryEnd();
		writer.WriteTrailer();
		WriteExtras(writer);
	}

	protected virtual int GetFlags()
	{
		return (!visible) ? 1 : 0;
	}

	protected string FormatLabel(TextFont font, ColorValue9 color)
	{
		FontBase2 fontObject = context.GetFontManager().GetFont(font);
		return string.Format("{0}\n/{1} {2} Tf", PdfWriter2.ColorToString(color), fontObject.GetName(), PdfWriter2.FloatToString(font.GetSize()));
	}

	/// <summary>
	/// Writes q, a rectangle and s, then a second rectangle inset so that left 10, top 20, right
	/// 110, bottom 70 becomes 11, 21, 108, 68.
	/// </summary>
	protected static void WriteRectangle(PdfWriter2 writer, System.Drawing.RectangleF rect)
	{
		writer.WriteRaw("q");
		writer.WriteRaw(rect.Left);
		writer.WriteNewLine();
		writer.WriteRaw(rect.Top);
		writer.WriteNewLine();
		writer.WriteRaw(rect.Right);
		writer.WriteNewLine();
		writer.WriteRaw(rect.Bottom);
		writer.WriteRaw(" re");
		writer.WriteRaw(" s");
		writer.WriteRaw(rect.Left + 1f);
		writer.WriteNewLine();
		writer.WriteRaw(rect.Top + 1f);
		writer.WriteNewLine();
		writer.WriteRaw(rect.Right - 2f);
		writer.WriteNewLine();
		writer.WriteRaw(rect.Bottom - 2f);
		writer.WriteRaw(" re");
	}

	protected static void WriteBlockStart(PdfWriter2 writer)
	{
		writer.WriteRaw(" H ");
	}

	protected static void WriteBlockEnd(PdfWriter2 writer)
	{
		writer.WriteRaw(" n ");
	}

	protected static void WriteFontRef(PdfWriter2 writer, ColorValue9 color)
	{
		writer.WriteRaw(PdfWriter2.ColorToString(color));
		writer.WriteRaw(" rg");
	}

	protected FontBase2 WriteEntry(PdfWriter2 writer, TextFont font)
	{
		writer.WriteRaw(" /");
		FontBase2 fontObject = context.GetFontManager().GetFont(font);
		writer.WriteRaw(fontObject.GetName());
		writer.WriteNewLine();
		writer.WriteRaw(font.GetSize());
		writer.WriteRaw(" Tf");
		return fontObject;
	}

	protected static void WriteSize(PdfWriter2 writer, float size)
	{
		writer.WriteRaw(" ");
		writer.WriteRaw(size);
		writer.WriteRaw(" TL");
	}

	protected static void WritePoint(PdfWriter2 writer, float x, float y)
	{
		writer.WriteNewLine();
		writer.WriteRaw(x);
		writer.WriteNewLine();
		writer.WriteRaw(y);
		writer.WriteRaw(" Tm");
	}

	/// <summary>
	/// Any font that is not a SubsetFontObject is cast to FilteredTextWriter, so a font of a third
	/// type throws InvalidCastException.
	/// </summary>
	protected static void WriteNamedItem(PdfWriter2 writer, string text, FontBase2 font)
	{
		SubsetFontObject subsetFont = font as SubsetFontObject;
		if (subsetFont != null)
		{
			WriteNamedRef(writer, text, subsetFont);
		}
		else
		{
			WriteNamedGroup(writer, text, (FilteredTextWriter)(object)font);
		}
	}

	protected static void WriteNamedRef(PdfWriter2 writer, string text, SubsetFontObject font)
	{
		writer.WriteRaw(" (");
		font.WriteCharCodes(text, writer);
		writer.WriteRaw(")Tj");
	}

	protected static void WriteNamedGroup(PdfWriter2 writer, string text, FilteredTextWriter font)
	{
		writer.WriteRaw(" (");
		// The text is passed to Include before it is written escaped between the parentheses.
		font.Include(text);
		writer.WriteEscapedString(text);
		writer.WriteRaw(")Tj");
	}

	private bool HasFlags()
	{
		return flags != 0;
	}

	internal System.Drawing.PointF GetOrigin()
	{
		return origin;
	}

	internal string GetCaption()
	{
		return caption;
	}

	internal System.Drawing.RectangleF GetBounds()
	{
		return bounds;
	}

	internal void SetBounds(System.Drawing.RectangleF newBounds)
	{
		bounds = newBounds;
	}

	internal CanvasElement GetContainer()
	{
		return Container;
	}
}
