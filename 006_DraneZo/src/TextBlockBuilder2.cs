/*
 * Collects text, a TextRun2 font and placement settings, which Build turns into a TextBlock2 on a
 * TurtleCanvas. The block carries a font, an optional brush and stroke, the measured text size and
 * a transform matrix. Offsets and margins start at -1, alignment at Left, mode at 0 and scale at
 * 100 percent. Clone copies every field and clones the font rather than sharing it.
 */
using System.Drawing;

internal sealed class TextBlockBuilder2
{
	private string text;

	private TextRun2 font;

	private float offsetX = -1f;

	private float offsetY = -1f;

	private float marginLeft = -1f;

	private float marginTop = -1f;

	private float angle;

	private TextAlignment3 alignment;

	private int mode;

	private float scalePercent;

	public TextBlockBuilder2()
	{
		ResetDefaults();
	}

	private void ResetDefaults()
	{
		alignment = TextAlignment3.Left;
		mode = 0;
		scalePercent = 100f;
	}

	internal TextBlock2 Build(TurtleCanvas canvas)
	{
		return Build(canvas, false);
	}

	internal TextBlock2 Build(TurtleCanvas canvas, bool useCanvasScale)
	{
		float scaleX = 1f;
		float scaleY = 1f;
		// With canvas scaling, offsets and the scale are divided by the canvas scale; for example,
		// ScaleX 2 gives scaleX 0.5, which halves the X offset.
		if (useCanvasScale)
		{
			scaleX = 1f / (float)canvas.ScaleX;
			scaleY = 1f / (float)canvas.ScaleY;
		}
		// The font must be set before Build, since it is dereferenced unchecked. The cached source
		// font is used only when the run comes from the source and canvas scaling is on. Otherwise
		// a font is created from the name, the absolute size and the style flags, so a negative
		// size still yields a positive font.
		TextFont textFont = ((!font.IsFromSource() || !useCanvasScale) ? canvas.GetZone().__n9fa4901e5b2a1cb1e75e7790().CreateFont(font.GetName(), System.Math.Abs(font.GetFontSize()), (FontStyle)font.GetStyleFlags()) : ((FontCache)((gni)canvas).GetSource()).Resolve(font));
		ScaledSource brush = null;
		// A brush needs an anchor and a kind that fills, so the Stroke and Invisible kinds get no
		// brush.
		if (font.GetAnchor() != null && font.GetAlignment() != FillStrokeKind.Stroke && font.GetAlignment() != FillStrokeKind.Invisible)
		{
			brush = BrushFactory2.CreateBrush(font.GetAnchor());
		}
		StrokeStyle5 stroke = null;
		// A stroke needs an origin, a positive width taken from GetRotation, and either the Stroke
		// or FillStroke kind.
		if (font.GetOrigin() != null && font.GetRotation() > 0f && (font.GetAlignment() == FillStrokeKind.Stroke || font.GetAlignment() == FillStrokeKind.FillStroke))
		{
			stroke = canvas.CreateStroke(font.GetOrigin());
			stroke.Width(font.GetRotation());
		}
		SizeF glyphsSize = default(SizeF);
		// Null text skips measuring and leaves the size empty.
		if (text != null)
		{
			glyphsSize = textFont.GetTextSize(text);
		}
		TextBlock2 block = new TextBlock2(textFont, brush, stroke, default(PointF), text, glyphsSize, 0f);
		TransformMatrix4 matrix = new TransformMatrix4();
		matrix.ffsg(offsetX * scaleX, offsetY * scaleY);
		matrix.ffsl(angle);
		if (font.GetFontSize() < 0f)
		{
			scaleY = 0f - scaleY;
		}
		// Without canvas scaling, Y is negated once more, so a positive font size gives a Y scale
		// of -1 and a negative size gives 1.
		if (useCanvasScale)
		{
			matrix.ffsf(scaleX * scalePercent / 100f, scaleY);
		}
		else
		{
			matrix.ffsf(scaleX * scalePercent / 100f, 0f - scaleY);
		}
		block.SetAnnotation(matrix);
		return block;
	}

	public bool IsExpanded()
	{
		// Modes 1 and 3 count as expanded; any other mode, including the default 0, does not.
		if (mode != 3)
		{
			return mode == 1;
		}
		return true;
	}

	public string Text()
	{
		return text;
	}

	public void SetText(string value)
	{
		text = value;
	}

	public TextRun2 Font()
	{
		return font;
	}

	public void SetFont(TextRun2 value)
	{
		font = value;
	}

	public float OffsetX()
	{
		return offsetX;
	}

	public void SetOffsetX(float value)
	{
		offsetX = value;
	}

	public float OffsetY()
	{
		return offsetY;
	}

	public void SetOffsetY(float value)
	{
		offsetY = value;
	}

	public float MarginLeft()
	{
		return marginLeft;
	}

	public void SetMarginLeft(float value)
	{
		marginLeft = value;
	}

	public float MarginTop()
	{
		return marginTop;
	}

	public void SetMarginTop(float value)
	{
		marginTop = value;
	}

	public float Angle()
	{
		return angle;
	}

	public void SetAngle(float value)
	{
		angle = value;
	}

	public TextAlignment3 Alignment()
	{
		return alignment;
	}

	public void SetAlignment(TextAlignment3 value)
	{
		alignment = value;
	}

	public int Mode()
	{
		return mode;
	}

	public void SetMode(int value)
	{
		mode = value;
	}

	public float ScalePercent()
	{
		return scalePercent;
	}

	public void SetScalePercent(float value)
	{
		scalePercent = value;
	}

	internal object Clone()
	{
		TextBlockBuilder2 copy = new TextBlockBuilder2();
		copy.SetOffsetX(offsetX);
		copy.SetOffsetY(offsetY);
		copy.SetAngle(angle);
		copy.marginLeft = marginLeft;
		copy.marginTop = marginTop;
		copy.SetText(text);
		if (font != null)
		{
			copy.SetFont(font.Clone());
		}
		copy.SetAlignment(alignment);
		copy.SetMode(mode);
		copy.SetScalePercent(scalePercent);
		return copy;
	}
}
