/*
 * Turns drawing calls into markup written to a TextWriter. Path commands accumulate in a
 * PathDataBuilder, and each paint call (SetStroke, SetFill, SetClip2, ClosePath) writes the
 * collected path under a numbered label, then clears the builder for the next path. SetStroke also
 * opens a nested group by raising the top frame's order, and EndPage writes one closing piece per
 * open group before handing off to the base class.
 */
using System.Drawing;
using System.IO;

internal sealed class PathWriter2 : RenderSession<ElementState2, SourceDocument>
{
	private readonly TextWriter output;

	/// <summary>
	/// Counts written paths; FormatPageLabel builds each label from this count.
	/// </summary>
	private int pathCounter;

	/// <summary>
	/// Counts paint references and is advanced by NextSequenceLabel each time it is invoked.
	/// </summary>
	private int sequenceCounter;

	private string currentTitle;

	private IGraphicsFactory graphicsFactory;

	private readonly PathDataBuilder pathBuilder = new PathDataBuilder();

	public PathWriter2(SourceDocument doc, TextWriter writer)
		: base(doc, null)
	{
		output = writer;
	}

	internal string GetCurrentTitle()
	{
		return currentTitle;
	}

	internal void SetCurrentTitle(string inf)
	{
		currentTitle = inf;
	}

	public override void LineTo(PointF point)
	{
		pathBuilder.LineTo(point);
	}

	public override void MoveTo(PointF point)
	{
		pathBuilder.MoveTo(point);
	}

	public override void CurveTo(PointF control1, PointF control2, PointF end)
	{
		pathBuilder.BezierTo(control1, control2, end);
	}

	public override void AddRectangle(RectangleF rect)
	{
		pathBuilder.AddRectangle(rect);
	}

	public override void __n503909506a0734acbabc1e86()
	{
		pathBuilder.BeginPath();
	}

	public void DrawPathWithWidth(IShapeDrawer gm, float width)
	{
		gm.Draw(pathBuilder, width);
	}

	internal string FormatPageLabel()
	{
		return string.Format(StringDecoder2.GetString(1580335951), pathCounter);
	}

	internal string NextSequenceLabel()
	{
		int num = sequenceCounter + 1;
		sequenceCounter = num;
		return string.Format(StringDecoder2.GetString(1580335938), num);
	}

	public override void EndPage()
	{
		// Loops until the frame's order reaches zero, writing one closing text per step and
		// decrementing the order. For example, order 3 writes three times, going 3 to 2 to 1 to 0.
		for (int num = 0; PeekFrame().GetOrder() != 0; PeekFrame().SetOrder(num - 1))
		{
			TextWriterExtensions2.WriteLabeledText(output, GetCurrentTitle(), StringDecoder2.GetString(1580707625));
			num = PeekFrame().GetOrder();
		}
		base.EndPage();
	}

	public override void SetStroke(FillRule3 stroke)
	{
		// The counter is advanced before the label is formatted, so the first path is labelled
		// with 1.
		pathCounter++;
		string text = FormatPageLabel();
		MarkupWriter5.fmvp(output, GetCurrentTitle(), pathBuilder.GetPathData(), PeekFrame(), text, stroke);
		pathBuilder.Clear();
		ElementState2 state = PeekFrame();
		int num = state.GetOrder();
		// Raising the order here is what EndPage later unwinds.
		state.SetOrder(num + 1);
		TextWriterExtensions2.WriteText(output, GetCurrentTitle(), StringDecoder2.GetString(1580707625));
		TextWriterExtensions2.WriteProperty(output, StringDecoder2.GetString(1580376289), string.Format(StringDecoder2.GetString(1580335953), text));
		TextWriterExtensions2.WriteSpace(output);
	}

	internal void FillPath(string use_el)
	{
		// Passes NextSequenceLabel as a delegate, so the sequence counter advances only when
		// MarkupWriter5 calls it. The fill paint comes from the frame's EndPoint, and the stroke
		// paint is null.
		MarkupWriter5.WriteFieldSection(output, GetCurrentTitle(), PeekFrame(), use_el, PaintFormatter.DescribePaint(PeekFrame().EndPoint()), null, NextSequenceLabel, FillRule3.Winding);
	}

	internal void StrokePath(string use_el, FillRule3 stroke)
	{
		MarkupWriter5.WriteFieldSection(output, GetCurrentTitle(), PeekFrame(), use_el, null, PaintFormatter.DescribePaint(PeekFrame().StartPoint()), NextSequenceLabel, stroke);
	}

	internal void StrokeAndFillPath(string use_el, FillRule3 stroke)
	{
		MarkupWriter5.WriteFieldSection(output, GetCurrentTitle(), PeekFrame(), use_el, PaintFormatter.DescribePaint(PeekFrame().EndPoint()), PaintFormatter.DescribePaint(PeekFrame().StartPoint()), NextSequenceLabel, stroke);
	}

	public override void SetFill(FillRule3 stroke)
	{
		string text = pathBuilder.GetPathData();
		// Empty path data writes nothing and leaves the counter unchanged, but the builder is
		// still cleared.
		if (!string.IsNullOrEmpty(text))
		{
			pathCounter++;
			MarkupWriter5.WriteScaledElement(output, GetCurrentTitle(), text, FormatPageLabel(), 1f);
			// Both FormatPageLabel calls read the same counter, so the stroke references the
			// element just written.
			StrokePath(FormatPageLabel(), stroke);
		}
		pathBuilder.Clear();
	}

	public override void SetClip2(FillRule3 stroke)
	{
		string text = pathBuilder.GetPathData();
		if (!string.IsNullOrEmpty(text))
		{
			pathCounter++;
			MarkupWriter5.WriteScaledElement(output, GetCurrentTitle(), text, FormatPageLabel(), 1f);
			StrokeAndFillPath(FormatPageLabel(), stroke);
		}
		pathBuilder.Clear();
	}

	public override void ClosePath()
	{
		string text = pathBuilder.GetPathData();
		if (!string.IsNullOrEmpty(text))
		{
			pathCounter++;
			MarkupWriter5.WriteScaledElement(output, GetCurrentTitle(), text, FormatPageLabel(), 1f);
			FillPath(FormatPageLabel());
		}
		pathBuilder.Clear();
	}

	public override void __n059befa0d3cbf9f49e61da34(string text, PointF point)
	{
	}

	public override void DrawTextOutline(string text, PointF point)
	{
	}

	public override bool Contains(Element6 image, RectangleF rectF)
	{
		// Renders only when the image's context value equals the configured action key, and
		// returns true either way.
		if (Config2.ActionKeys.ActionKey036.Equals(Accessors.GetContextValue(image).axcw))
		{
			RenderImage(image, rectF);
		}
		return true;
	}

	public override void SetPageSize(SizeF size)
	{
		base.SetPageSize(size);
		Layouter.bnqo(graphicsFactory, this, size);
	}

	public override void DrawElement(Element6 element)
	{
	}

	public override void DrawBitmap(byte[] data, ImageFormat3 format, RectangleF rect)
	{
	}

	private void RenderImage(Element6 image, RectangleF rectF)
	{
	}

	public override string GetSourceName()
	{
		return StringDecoder2.GetString(1580695706);
	}
}
