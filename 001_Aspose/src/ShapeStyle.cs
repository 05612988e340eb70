/*
 * Holds the drawing state applied to a shape: the transform and optional post-transform matrices,
 * fill and line paints and colours, line width, scale, opacity, cap, miter limit and similar
 * values. Each value is read and replaced through its own getter and setter. Clone gives a copy
 * whose matrices can be changed without affecting the source.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ShapeStyle
{
	/// <summary>
	/// Stays null until SetPostTransform is called; Clone copies it only when present.
	/// </summary>
	private Matrix postTransform;

	private Matrix transform = new Matrix();

	private guy fillPaint = guy.besq();

	private guy linePaint = guy.besq();

	private Color fillColor = Color.Black;

	private Color lineColor = Color.Black;

	private float lineWidth = 1f;

	private float scaleX = 1f;

	private float margin;

	[FieldFlag]
	private ScaledFontBase outline;

	private float offset;

	private int lineCap;

	private float opacity = 1f;

	private int pattern;

	private int blend;

	private float miterLimit = 10f;

	[FieldFlag]
	private ExtGStateResource shadow;

	internal ShapeStyle()
	{
	}

	internal ShapeStyle Clone()
	{
		// MemberwiseClone copies every field, so reference fields such as the paints, outline and
		// shadow stay shared with the source. Only the matrices are cloned below, because Matrix
		// is mutable and a shared instance would carry transform changes from one style into the
		// other.
		ShapeStyle shapeStyle = (ShapeStyle)base.MemberwiseClone();
		shapeStyle.transform = this.transform.Clone();
		if (this.postTransform != null)
		{
			shapeStyle.postTransform = this.postTransform.Clone();
		}
		return shapeStyle;
	}

	internal Matrix GetTransform()
	{
		return this.transform;
	}

	/// <summary>
	/// Stores the caller's Matrix itself, so later changes the caller makes to it show up in this
	/// style.
	/// </summary>
	internal void SetTransform(Matrix c)
	{
		this.transform = c;
	}

	internal guy GetFillPaint()
	{
		return this.fillPaint;
	}

	internal void SetFillPaint(guy c)
	{
		this.fillPaint = c;
	}

	internal guy GetLinePaint()
	{
		return this.linePaint;
	}

	internal void SetLinePaint(guy c)
	{
		this.linePaint = c;
	}

	internal Color GetFillColor()
	{
		return this.fillColor;
	}

	internal void SetFillColor(Color c)
	{
		this.fillColor = c;
	}

	internal Color GetLineColor()
	{
		return this.lineColor;
	}

	internal void SetLineColor(Color c)
	{
		this.lineColor = c;
	}

	internal float GetLineWidth()
	{
		return this.lineWidth;
	}

	internal void SetLineWidth(float c)
	{
		this.lineWidth = c;
	}

	internal float GetScaleX()
	{
		return this.scaleX;
	}

	internal void SetScaleX(float c)
	{
		this.scaleX = c;
	}

	internal float GetMargin()
	{
		return this.margin;
	}

	internal void SetMargin(float c)
	{
		this.margin = c;
	}

	internal ScaledFontBase GetOutline()
	{
		return this.outline;
	}

	internal void SetOutline(ScaledFontBase c)
	{
		this.outline = c;
	}

	internal float GetOffset()
	{
		return this.offset;
	}

	internal void SetOffset(float c)
	{
		this.offset = c;
	}

	internal int GetLineCap()
	{
		return this.lineCap;
	}

	internal void SetLineCap(int c)
	{
		this.lineCap = c;
	}

	internal float GetOpacity()
	{
		return this.opacity;
	}

	internal void SetOpacity(float c)
	{
		this.opacity = c;
	}

	internal int GetPattern()
	{
		return this.pattern;
	}

	internal void SetPattern(int c)
	{
		this.pattern = c;
	}

	internal int GetBlend()
	{
		return this.blend;
	}

	internal void SetBlend(int c)
	{
		this.blend = c;
	}

	internal float GetMiterLimit()
	{
		return this.miterLimit;
	}

	internal void SetMiterLimit(float c)
	{
		this.miterLimit = c;
	}

	internal ExtGStateResource GetShadow()
	{
		return this.shadow;
	}

	internal void SetShadow(ExtGStateResource c)
	{
		this.shadow = c;
	}

	internal Matrix GetPostTransform()
	{
		return this.postTransform;
	}

	internal void SetPostTransform(Matrix c)
	{
		this.postTransform = c;
	}
}
