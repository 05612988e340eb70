/*
 * Draws a check-box annotation as a square with two appearance images, one plain outline and one
 * with a check mark. The constructor squares the given rectangle before passing it to the base. It
 * then takes the checked flag from an HtmlInputElement and builds both appearances. WriteContent
 * refers to the images by identifier and WriteFooter renders them, so both are created in the
 * constructor before any writing.
 */
using System;
using System.Drawing;
using System.IO;

internal sealed class CheckBoxPainter : DrawableElement3
{
	private readonly bool isChecked;

	private ImageElement7 onAppearance;

	private ImageElement7 offAppearance;

	internal CheckBoxPainter(PageOverlay parent, Element6 annot, RectangleF rect)
		: base(parent, annot, GetSquareBounds(rect))
	{
		// Any annotation that is not an HtmlInputElement stays unchecked.
		if (annot is HtmlInputElement input && input.Checked)
		{
			isChecked = true;
		}
		CreateAppearances();
	}

	private static RectangleF GetSquareBounds(RectangleF rect)
	{
		// Centres the largest square that fits: a 20x10 rectangle at (0,0) gives a 10x10 square at
		// (5,0).
		float size = Math.Min(rect.Width, rect.Height);
		PointF location = rect.Location;
		float x = location.X + (rect.Width - size) / 2f;
		return new RectangleF(new PointF(x, location.Y + (rect.Height - size) / 2f), new SizeF(size, size));
	}

	protected override ModeKind GetMode()
	{
		return ModeKind.Default;
	}

	protected override void WriteContent(StreamTableWriter sw)
	{
		if (isChecked)
		{
			sw.WriteNameValue(StringDecoder2.GetString(1580292103), isChecked ? StringDecoder2.GetString(1580292114) : StringDecoder2.GetString(1580292121));
		}
		// Opens two nested entries holding name/identifier pairs, one pair per appearance; the two
		// WriteEndArray calls below close them in reverse order.
		sw.WriteRaw(StringDecoder2.GetString(1580668659));
		sw.WriteBeginEntry();
		sw.WriteRaw(StringDecoder2.GetString(1580290225));
		sw.WriteBeginEntry();
		sw.WriteLine(StringDecoder2.GetString(1580292121));
		sw.WriteLine(offAppearance.GetIdentifier());
		sw.WriteLine(StringDecoder2.GetString(1580292114));
		sw.WriteLine(onAppearance.GetIdentifier());
		sw.WriteEndArray();
		sw.WriteEndArray();
		// The shown appearance is picked by isChecked, using the same two strings that name the
		// pairs above.
		sw.WriteNameValue(StringDecoder2.GetString(1580292132), isChecked ? StringDecoder2.GetString(1580292114) : StringDecoder2.GetString(1580292121));
	}

	protected override void WriteFooter(StreamTableWriter sw)
	{
		onAppearance.Render(sw);
		offAppearance.Render(sw);
	}

	private void CreateAppearances()
	{
		RectangleF bounds = GetBounds();
		float width = bounds.Width;
		bounds = GetBounds();
		// Both images use local coordinates starting at the origin, so their drawing does not
		// depend on where the annotation sits on the page.
		RectangleF rect = new RectangleF(0f, 0f, width, bounds.Height);
		offAppearance = new ImageElement7(layoutHost);
		offAppearance.Bounds = rect;
		offAppearance.ContentStream = new MemoryStream();
		DrawableElement3.WriteRectangle(new ContentWriter8(offAppearance.ContentStream), offAppearance.Bounds);
		onAppearance = new ImageElement7(layoutHost);
		onAppearance.Bounds = rect;
		onAppearance.ContentStream = new MemoryStream();
		ContentWriter8 writer = new ContentWriter8(onAppearance.ContentStream);
		// The two images share the same outline, and only the on image also gets the check mark.
		DrawableElement3.WriteRectangle(writer, rect);
		DrawCheckMark(writer, rect);
	}

	private static void DrawCheckMark(ContentWriter8 cb, RectangleF rect)
	{
		// Writes three points scaled to the rectangle, with one string after each of the last two;
		// for a 10x10 rectangle at the origin they are (2,5), (4,2) and (8,8).
		cb.WriteRaw(StringDecoder2.GetString(1580292429));
		cb.WriteRaw(rect.Left + rect.Width * 0.2f);
		cb.WriteNewLine();
		cb.WriteRaw(rect.Top + rect.Height * 0.5f);
		cb.WriteRaw(StringDecoder2.GetString(1580292422));
		cb.WriteRaw(rect.Left + rect.Width * 0.4f);
		cb.WriteNewLine();
		cb.WriteRaw(rect.Top + rect.Height * 0.2f);
		cb.WriteRaw(StringDecoder2.GetString(1580292158));
		cb.WriteRaw(rect.Left + rect.Width * 0.8f);
		cb.WriteNewLine();
		cb.WriteRaw(rect.Top + rect.Height * 0.8f);
		cb.WriteRaw(StringDecoder2.GetString(1580292158));
		cb.WriteRaw(StringDecoder2.GetString(1580292144));
	}
}
