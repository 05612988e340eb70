/*
 * Renders a choice-list widget. The constructor first grows its bounds, clamped to the host page,
 * and then builds an appearance image at that final size that draws the selected option.
 * WriteContent emits the option list, the selected name, a style string and a reference to the
 * appearance. WriteFooter then renders the appearance object that the reference points to.
 * AdjustBounds must run before CreateAppearance, because the appearance and its text offset read
 * the adjusted bounds.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal sealed class ChoiceListRenderer : DrawableElement3
{
	private readonly int selectedIndex;

	private readonly List<string> options;

	private ImageElement7 appearance;

	private readonly ITextMetrics metrics;

	private readonly Color textColor = Color.Black;

	internal ChoiceListRenderer(PageOverlay page, Element6 element, RectangleF bounds, int selectedIndex, List<string> options, ITextMetrics metrics)
		: base(page, element, bounds)
	{
		this.selectedIndex = selectedIndex;
		this.options = options;
		this.metrics = metrics;
		AdjustBounds();
		CreateAppearance();
	}

	protected override ModeKind GetMode()
	{
		return ModeKind.Choice;
	}

	protected override int ComputeFlags()
	{
		// Adds bit 17 (131072 = 1 << 17) to whatever flags the base class sets.
		return 131072 | base.ComputeFlags();
	}

	protected override void WriteContent(StreamTableWriter stream)
	{
		stream.WriteRaw("Resources<<");
		for (int i = 0; i < options.Count; i++)
		{
			stream.WriteUnicodeString(options[i]);
			stream.WriteNewLine();
		}
		stream.WriteRaw(">>");
		// A selectedIndex of -1 writes an empty name; any other value must be a valid index into
		// options or the lookup throws.
		stream.WriteNameString("Name", (selectedIndex != -1) ? options[selectedIndex] : string.Empty);
		stream.WriteTextString("DA", BuildStyleString(metrics, textColor), false);
		stream.WriteRaw("Subtype/Widget/Type/Annot");
		stream.WriteBeginEntry();
		stream.WriteLine("AP<</N R>>");
		// This identifier names the appearance object that WriteFooter renders afterwards.
		stream.WriteRaw(appearance.GetIdentifier());
		stream.WriteEndArray();
	}

	protected override void WriteFooter(StreamTableWriter stream)
	{
		appearance.Render(stream);
	}

	/// <summary>
	/// Widens the right edge by 10 and lowers the bottom by 2, each clamped to the host's width and
	/// height, while left and top stay put. For example, 0,0,100,20 on a 105-wide host becomes
	/// 0,0,105,22.
	/// </summary>
	private void AdjustBounds()
	{
		RectangleF rectangleF = GetBounds();
		float right = rectangleF.Right + 10f;
		rectangleF = GetBounds();
		float bottom = rectangleF.Bottom + 2f;
		if (bottom > host.GetHeight())
		{
			bottom = host.GetHeight();
		}
		if (right > host.GetWidth())
		{
			right = host.GetWidth();
		}
		rectangleF = GetBounds();
		float left = rectangleF.Left;
		rectangleF = GetBounds();
		SetBounds(RectangleF.FromLTRB(left, rectangleF.Top, right, bottom));
	}

	private void CreateAppearance()
	{
		appearance = new ImageElement7(layoutHost);
		float left = 0f;
		float top = 0f;
		RectangleF rectangleF = GetBounds();
		float width = rectangleF.Width;
		rectangleF = GetBounds();
		// The appearance is placed at its own origin with the adjusted width and height.
		appearance.Bounds = new RectangleF(left, top, width, rectangleF.Height);
		appearance.ContentStream = BuildAppearanceStream();
	}

	private MemoryStream BuildAppearanceStream()
	{
		MemoryStream memoryStream = new MemoryStream();
		ContentWriter8 writer = new ContentWriter8(memoryStream);
		DrawableElement3.WriteRectangle(writer, appearance.Bounds);
		DrawableElement3.WriteGroupStart(writer);
		DrawableElement3.WriteFill(writer, textColor);
		GlyphLayoutBase spp = WritePaint(writer, metrics);
		// The baseline sits 2 in from the left and at the height minus the descent minus 1, so a
		// height of 22 with a descent of 3 gives 18.
		DrawableElement3.WriteOffset(writer, 2f, GetBounds().Height - metrics.GetDescent() - 1f);
		DrawableElement3.WriteScale(writer, 0f, 0f);
		string text = ((selectedIndex != -1) ? options[selectedIndex] : string.Empty);
		DrawableElement3.WriteReference(writer, text, spp);
		DrawableElement3.WriteGroupEnd(writer);
		return memoryStream;
	}
}
