/*
 * Draws a bar pattern, encoded from the text of a style found on the record's source, into a
 * target group. It reports no required names, no measured size and no fill of its own, so all
 * drawing happens in Render. A kind setting picks the encoder: one branch gets bars from rqe and
 * builds them into a path with zoc, the other encodes with Code39Encoder and hands the samples to
 * LabelRenderer.
 */
using System;
using System.Drawing;
using System.Globalization;

internal sealed class FillRenderer : ham
{
	internal override ConfigNode2 CreateInstance()
	{
		return new FillRenderer();
	}

	internal static string GetKind()
	{
		return StringTable5.Lookup(-844423672);
	}

	internal override string __n16eab3381e3b27ffdec9deab()
	{
		return GetKind();
	}

	internal override string[] GetRequiredNames()
	{
		return new string[0];
	}

	protected override IStyleMetrics ComputeBounds(BaseElement2 element, PropertyAccessor2 accessor)
	{
		// Applies fnil(0f) to the base bounds and wraps the result in a new vin; the base result
		// must be a vin or the cast throws.
		return new vin(((vin)base.ComputeBounds(element, accessor)).fnil(0f));
	}

	protected override bool IsCompound()
	{
		return false;
	}

	internal override SizeF MeasureItem(BaseElement2 element, IStyleMetrics metrics)
	{
		return SizeF.Empty;
	}

	internal override GroupElement2 CreateFill(RectangleF bounds, float scale)
	{
		return null;
	}

	public override void Render(GroupElement2 target, GroupElement2 parent, Canvas2 canvas, PointF location, SizeF size)
	{
		// The target reaches the canvas before any early return, so this call happens even when
		// nothing is drawn.
		canvas.flix(target);
		NamedRecord2 record = bwga() as NamedRecord2;
		ify source = record.fiyz();
		// Without a source, or without the looked-up style on it, the method stops after the
		// canvas call.
		if (source == null) {
			return;
		}

		riu style = source.cfpr().gfwr(StringTable5.Lookup(-844711529)) as riu;
		if (style == null) {
			return;
		}

		// A style that yields null text gets a fallback string from the table, which is encoded
		// instead.
		string text = style.elia() ?? StringTable5.Lookup(-844756260);
		string kind = (string)FindItem(StringTable5.Lookup(-844747364)).fpeg();
		// The kind is compared ignoring case; a kind that matches neither branch draws nothing.
		if (kind.Equals(StringTable5.Lookup(-844423654), StringComparison.OrdinalIgnoreCase)) {
			rqe barEncoder = new rqe();
			rqe.rqi[] bars = barEncoder.eogy(text, size.Width, size.Height, (float)FindItem(StringTable5.Lookup(-844423685)).fpeg(), (int)FindItem(StringTable5.Lookup(-844423735)).fpeg());
			PathElement path = new PathElement();
			target.__n0e5adb02bc38ca699b6bf8d1(path);
			zoc barBuilder = new zoc();
			// The second size argument is size.Height divided by the number of bars, e.g. height
			// 100 with 20 bars gives 5.
			barBuilder.gorr(path, bars, 1f, size.Height / bars.Length, location.X, location.Y);
			return;
		}

		if (kind.Equals(StringTable5.Lookup(-844423635), StringComparison.OrdinalIgnoreCase)) {
			// Parsed with the invariant culture, so the setting must use a period as its decimal
			// separator, e.g. "2.5".
			double ratio = double.Parse((string)FindItem(StringTable5.Lookup(-844423602)).fpeg(), CultureInfo.InvariantCulture);
			bmq countItem = FindItem(StringTable5.Lookup(-844423909)) as bmq;
			// When the count item is missing, -1 is passed to the encoder.
			int count = countItem != null ? (int)countItem.fpeg() : -1;
			Code39Encoder encoder = new Code39Encoder();
			SampleBuffer samples = encoder.Encode(text, ratio, count);
			LabelRenderer renderer = new LabelRenderer();
			sst captionItem = FindItem(StringTable5.Lookup(-844423575)) as sst;
			// When the caption item is missing, the enum's default value is used.
			ValueParser.CaptionPosition caption = captionItem != null ? (ValueParser.CaptionPosition)captionItem.fpeg() : default(ValueParser.CaptionPosition);
			renderer.DrawLabelBand(target, location, size, record, samples, caption);
		}
	}
}
