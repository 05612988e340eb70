/*
 * Holds one positioned run of text with its font, fill and stroke styles, layout size and attached
 * drawing data, exposed through get/set pairs. The fill and outline colors are never set on their
 * own: SetStyleSource and SetTextRun derive them from a solid brush or fall back to transparent,
 * and the constructor calls both so the colors start consistent with the styles. The geometry
 * methods place the top above location.Y by the font's ascent (or size) and the bottom below it by
 * the descent. CreateFrame runs a row writer and then a glyph layout over this block to build an
 * outline path. ReleaseResources releases the frame and resource before dropping its references.
 */
using System;
using System.Drawing;

[Serializable]
internal partial class TextBlock2 : Node5, IDocumentHolder2
{
	private bool isReadOnly;

	private readonly TextFont font;

	/// <summary>
	/// Derived from styleSource by SetStyleSource; Clone copies it directly.
	/// </summary>
	private ColorValue9 fillColor;

	private ScaledSource styleSource;

	/// <summary>
	/// Derived from textRun by SetTextRun; Clone copies it directly.
	/// </summary>
	private ColorValue9 outlineColor;

	private StrokeStyle5 textRun;

	private float leading;

	private PointF location = PointF.Empty;

	private SizeF size = SizeF.Empty;

	private string text;

	private TransformMatrix4 annotation;

	private GraphicsPath2 frame;

	private ElementKey border;

	private MultiLineLabel padding;

	private readonly float tolerance;

	private int order;

	private ChannelData resource;

	private object tag;

	private bool isVisible;

	private ElementKind3 kind = ElementKind3.Text;

	public TextBlock2(TextFont font, ScaledSource styleSource, StrokeStyle5 textRun, float leading, PointF location, string text, SizeF size, float tolerance)
	{
		// Font and text are required because the geometry methods read font metrics and AppendText
		// concatenates onto text.
		if (font == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580860338));
		}
		if (text == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580859975));
		}
		this.font = font;
		// Uses the setters rather than plain assignment so fillColor and outlineColor are computed
		// from the given styles.
		SetStyleSource(styleSource);
		SetTextRun(textRun);
		this.leading = leading;
		this.location = location;
		this.text = text;
		this.size = size;
		this.tolerance = tolerance;
	}

	/// <summary>
	/// Wraps plain colors in a solid brush and a stroke style, then sets kind after the chained
	/// constructor, which leaves it at the default Text.
	/// </summary>
	public TextBlock2(TextFont font, ColorValue9 fillColor, ColorValue9 strokeColor, float leading, PointF location, string text, SizeF size, float tolerance, ElementKind3 kind)
		: this(font, new SolidFillBrush(fillColor), new StrokeStyle5(strokeColor, leading), leading, location, text, size, tolerance)
	{
		this.kind = kind;
	}

	/// <summary>
	/// The visitor is called only when GetVisible reports true; hidden blocks are skipped silently.
	/// </summary>
	public override void Accept(NodeVisitor8 visitor)
	{
		if (GetVisible())
		{
			visitor.VisitZkg(this);
		}
	}

	public bool GetReadOnly()
	{
		return isReadOnly;
	}

	public void SetReadOnly(bool value)
	{
		isReadOnly = value;
	}

	public ElementKind3 GetKind()
	{
		return kind;
	}

	public void SetKind(ElementKind3 value)
	{
		kind = value;
	}

	public override void Accept(ElementRenderer4 visitor)
	{
		if (GetVisible())
		{
			visitor.VisitZkg(this);
		}
	}

	/// <summary>
	/// Returns this instance whatever type is requested.
	/// </summary>
	public override Node5 GetByType(Type type)
	{
		return this;
	}

	public TextFont GetFont()
	{
		return font;
	}

	public ColorValue9 GetTransform()
	{
		return fillColor;
	}

	public ScaledSource GetStyleSource()
	{
		return styleSource;
	}

	public void SetStyleSource(ScaledSource value)
	{
		styleSource = value;
		if (styleSource != null)
		{
			// A source kind of 0 is read as a solid brush and its color is taken; the cast relies
			// on that kind being a SolidFillBrush, and any other kind gives transparent.
			fillColor = ((styleSource.GetSource() == 0) ? ((SolidFillBrush)styleSource).GetSource3() : ColorValue9.Transparent);
		}
		else
		{
			fillColor = ColorValue9.Transparent;
		}
	}

	public ColorValue9 GetOutline()
	{
		return outlineColor;
	}

	public StrokeStyle5 GetTextRun()
	{
		return textRun;
	}

	public void SetTextRun(StrokeStyle5 value)
	{
		textRun = value;
		if (textRun == null)
		{
			outlineColor = ColorValue9.Transparent;
		}
		else if (textRun.Brush() != null)
		{
			// Same rule as the fill color, applied to the stroke's brush; a missing stroke or
			// brush also gives transparent.
			outlineColor = ((textRun.Brush().GetSource() == 0) ? ((SolidFillBrush)textRun.Brush()).GetSource3() : ColorValue9.Transparent);
		}
		else
		{
			outlineColor = ColorValue9.Transparent;
		}
	}

	public float GetLeading()
	{
		return leading;
	}

	public void SetLeading(float value)
	{
		leading = value;
	}

	public PointF GetLocation()
	{
		return location;
	}

	public void SetLocation(PointF value)
	{
		location = value;
	}

	public SizeF GetSize()
	{
		return size;
	}

	public void SetSize(SizeF value)
	{
		size = value;
	}

	public virtual string GetText()
	{
		return text;
	}

	public TransformMatrix4 GetTree()
	{
		return annotation;
	}

	public void SetAnnotation(TransformMatrix4 value)
	{
		annotation = value;
	}

	public GraphicsPath2 GetFrame()
	{
		return frame;
	}

	public void SetFrame(GraphicsPath2 value)
	{
		frame = value;
	}

	public ElementKey GetBorder()
	{
		return border;
	}

	public void SetBorder(ElementKey value)
	{
		border = value;
	}

	public MultiLineLabel GetPadding()
	{
		return padding;
	}

	public void SetPadding(MultiLineLabel value)
	{
		padding = value;
	}

	public float GetTolerance()
	{
		return tolerance;
	}

	public int GetOrder()
	{
		return order;
	}

	public void SetOrder(int value)
	{
		order = value;
	}

	public ChannelData GetResource()
	{
		return resource;
	}

	public void SetResource(ChannelData value)
	{
		resource = value;
	}

	public object GetTag()
	{
		return tag;
	}

	public void SetTag(object value)
	{
		tag = value;
	}

	public PointF GetAnchorPoint()
	{
		return new PointF(GetLeft(), GetVerticalOffset());
	}

	public float GetVerticalOffset()
	{
		// Subtracts the font size when half the size exceeds the ascent, otherwise the ascent;
		// e.g. Y 100, size 12, ascent 9: 6 > 9 is false, giving 91, while with ascent 4 the result
		// is 100 - 12 = 88.
		return (location.Y - (((double)font.GetSize() * 0.5 > (double)font.GetAscent()) ? font.GetSize() : font.GetAscent()));
	}

	public float GetBottom()
	{
		// Bottom lies below location.Y by the font's descent.
		return location.Y + font.GetDescent();
	}

	public float GetLeft()
	{
		return location.X;
	}

	public virtual RectangleF GetBounds()
	{
		return new RectangleF(GetLeft(), GetVerticalOffset(), GetSize().Width, GetSize().Height);
	}

	public bool HasResource()
	{
		if (resource != null)
		{
			return resource.HasSpecialFlag();
		}
		return false;
	}

	public bool GetVisible2()
	{
		return isVisible;
	}

	public void SetVisible3(bool value)
	{
		isVisible = value;
	}

	public void AppendText(string contantToAdd, float contantWidth)
	{
		// Width grows by the caller's measured width and height is kept; e.g. 40x12 plus width 10
		// gives 50x12.
		text += contantToAdd;
		size = new SizeF(size.Width + contantWidth, size.Height);
	}

	public void ClearText()
	{
		text = string.Empty;
		// Width drops to zero with the text while the height is kept.
		size = new SizeF(0f, size.Height);
	}

	public virtual GraphicsPath2 CreateFrame(bool scaleToFit)
	{
		// The writer must run first because the layout is built from its output.
		RowWriter writer = new RowWriter(this);
		writer.Execute();
		GlyphLayout2 layout = new GlyphLayout2(this, writer.GetWriter(), scaleToFit);
		layout.Execute();
		return layout.GetPath();
	}

	public TextBlock2 Clone()
	{
		// Each field is copied by assignment, so reference-typed members such as frame and
		// resource are shared with the copy; the colors are copied over the values the constructor
		// derived.
		TextBlock2 copy = new TextBlock2(font, styleSource, textRun, location, text, size, tolerance)
		{
			fillColor = fillColor,
			outlineColor = outlineColor,
			leading = leading
		};
		copy.annotation = annotation;
		copy.frame = frame;
		copy.border = border;
		copy.padding = padding;
		copy.order = order;
		copy.resource = resource;
		copy.tag = tag;
		copy.isVisible = isVisible;
		copy.kind = kind;
		return copy;
	}

	internal override void ReleaseResources()
	{
		if (!disposed)
		{
			// The disposed guard keeps a second call from releasing the frame or clearing the
			// resource again.
			fillColor = null;
			outlineColor = null;
			annotation = null;
			if (frame != null)
			{
				frame.ReleaseResources();
				frame = null;
			}
			border = null;
			padding = null;
			if (resource != null)
			{
				resource.Clear();
				resource = null;
			}
			base.ReleaseResources();
		}
	}
}
