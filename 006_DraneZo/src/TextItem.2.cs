/*
 * Holds one piece of text with its font, offsets, spacing, state and percentage scale, and
 * BuildDrawable turns these into a TextElement with a font, an optional brush and pen, a measured
 * size and a transform matrix. Offsets and skews start at -1 and scale at 100. Clone copies every
 * setting, and the font through its own copy method.
 */
using System;
using System.Drawing;

internal sealed class TextItem
{
	private string text;

	private FontMetrics font;

	private float spacing;

	private fdg alignment;

	private int state;

	private float scale;

	private bool flag;

	/// <summary>
	/// Offsets start at -1 until set, and BuildDrawable uses them directly as the translation.
	/// </summary>
	private float offsetX = -1f;

	private float offsetY = -1f;

	private float skewX = -1f;

	private float skewY = -1f;

	public TextItem()
	{
		Initialize();
	}

	private void Initialize()
	{
		this.alignment = fdg.emmh;
		this.state = 0;
		// Scale is a percentage: 100 gives a horizontal factor of 1 in BuildDrawable.
		this.scale = 100f;
	}

	internal TextElement BuildDrawable(ShapeTool tool)
	{
		return this.BuildDrawable(tool, false);
	}

	/// <summary>
	/// With useDeviceScale the factors are the reciprocals of the tool's duvv and duvw, for example
	/// duvv 2 gives scaleX 0.5.
	/// </summary>
	internal TextElement BuildDrawable(ShapeTool tool, bool useDeviceScale)
	{
		float scaleX = 1f;
		float scaleY = 1f;
		if (useDeviceScale)
		{
			scaleX = 1f / tool.duvv;
			scaleY = 1f / tool.duvw;
		}
		StyledFont styledFont;
		// The cached renderer font is used only for a font that comes from a font file when device
		// scale is on.
		if (this.font.IsFromFontFile() && useDeviceScale)
		{
			FontCache3 fontCache = (FontCache3)((PathRenderer)(object)tool).GetRenderer();
			styledFont = fontCache.GetFont(this.font);
		}
		else
		{
			// The size is passed as an absolute value because a negative size is handled later as
			// a vertical flip.
			styledFont = tool.__n10ccf460ad6cb8cd121e0cc4().__n6cd3a20b99d8b1e976480efa()
				.CreateFont(this.font.GetFontName(), Math.Abs(this.font.GetSize()), (FontStyle)this.font.GetStyleFlags());
		}
		BrushBase3 brush = null;
		// A brush is made only when TransformA is set and the extra attribute is neither emgi nor
		// emgk.
		if (this.font.GetTransformA() != null && this.font.GetExtra() != FontAttributes.emgi && this.font.GetExtra() != FontAttributes.emgk)
		{
			brush = BrushFactory2.CreateBrush(this.font.GetTransformA());
		}
		PenSettings pen = null;
		// A pen is made only when TransformB is set, the skew is positive and the attribute is
		// emgi or emgj; the skew value becomes the pen width.
		if (this.font.GetTransformB() != null && this.font.GetSkew() > 0f && (this.font.GetExtra() == FontAttributes.emgi || this.font.GetExtra() == FontAttributes.emgj))
		{
			pen = tool.CreatePen(this.font.GetTransformB());
			pen.SetWidth(this.font.GetSkew());
		}
		SizeF sizeF = default(SizeF);
		// Null text leaves the measured size at zero.
		if (this.text != null)
		{
			sizeF = styledFont.MeasureSize(this.text);
		}
		TextElement element = new TextElement(styledFont, brush, pen, default(PointF), this.text, sizeF, 0f);
		TransformMatrix2 matrix = new TransformMatrix2();
		matrix.ceyb(this.offsetX * scaleX, this.offsetY * scaleY);
		matrix.ceyg(this.spacing);
		// A negative font size flips the vertical factor.
		if (this.font.GetSize() < 0f)
		{
			scaleY = 0f - scaleY;
		}
		// Worked example: no device scale, positive size and scale 150 gives ceya(1.5, -1), and a
		// negative size gives ceya(1.5, 1); with device scale the vertical factor is not negated
		// again.
		if (useDeviceScale)
		{
			matrix.ceya(scaleX * this.scale / 100f, scaleY);
		}
		else
		{
			matrix.ceya(scaleX * this.scale / 100f, 0f - scaleY);
		}
		element.cifu(matrix);
		return element;
	}

	public bool IsActive()
	{
		// Only states 1 and 3 count as active.
		if (this.state == 3)
		{
			return true;
		}
		return this.state == 1;
	}

	public string GetText()
	{
		return this.text;
	}

	public void SetText(string value)
	{
		this.text = value;
	}

	public FontMetrics GetFont()
	{
		return this.font;
	}

	public void SetFont(FontMetrics value)
	{
		this.font = value;
	}

	public float GetOffsetX()
	{
		return this.offsetX;
	}

	public void SetOffsetX(float value)
	{
		this.offsetX = value;
	}

	public float GetOffsetY()
	{
		return this.offsetY;
	}

	public void SetOffsetY(float value)
	{
		this.offsetY = value;
	}

	public float GetSkewX()
	{
		return this.skewX;
	}

	public void SetSkewX(float value)
	{
		this.skewX = value;
	}

	public float GetSkewY()
	{
		return this.skewY;
	}

	public void SetSkewY(float value)
	{
		this.skewY = value;
	}

	public float GetSpacing()
	{
		return this.spacing;
	}

	public void SetSpacing(float value)
	{
		this.spacing = value;
	}

	public fdg GetAlignment()
	{
		return this.alignment;
	}

	public void SetAlignment(fdg value)
	{
		this.alignment = value;
	}

	public int GetState()
	{
		return this.state;
	}

	public void SetState(int value)
	{
		this.state = value;
	}

	public float GetScale()
	{
		return this.scale;
	}

	public void SetScale(float value)
	{
		this.scale = value;
	}

	internal object Clone()
	{
		TextItem copy = new TextItem();
		copy.SetOffsetX(this.offsetX);
		copy.SetOffsetY(this.offsetY);
		// The skews are written straight to the fields because there are no setters in use here; a
		// null font stays null in the copy.
		copy.skewX = this.skewX;
		copy.skewY = this.skewY;
		copy.SetText(this.text);
		if (this.font != null)
		{
			copy.SetFont(this.font.__n3a71f41ae2317cdee5dc9b28());
		}
		copy.SetAlignment(this.alignment);
		copy.SetState(this.state);
		copy.SetScale(this.scale);
		copy.SetSpacing(this.spacing);
		return copy;
	}
}
