/*
 * Holds the settings of a line stroke: width, caps, joins, dashes, brush, opacity, an optional
 * Matrix transform and a StrokeCore. Most properties are plain virtual get/set pairs that store
 * and return references unchanged. ApplyTransform builds up the transform, and CloneStyle makes a
 * copy whose transform and core are separate from the original's, while the other reference fields
 * stay shared.
 */
using System;
using System.Drawing.Drawing2D;

[System.Runtime.InteropServices.ComVisible(true)]
internal class StrokeStyle : ICloneable
{
	/// <summary>
	/// Static wrappers that reach the internal dash cap, extension and tag. The tag can only be
	/// reached this way, through the private field, because it has no accessor of its own.
	/// </summary>
	internal static class StrokeStyleExtensions
	{
		public static void SetDashCap(StrokeStyle style, DashCap dashCap)
		{
			style.SetDashCap(dashCap);
		}

		public static DashCap GetDashCap(StrokeStyle style)
		{
			return style.GetDashCap();
		}

		public static void SetExtension(StrokeStyle style, ILabelSource extension)
		{
			style.SetExtension(extension);
		}

		public static ILabelSource GetExtension(StrokeStyle style)
		{
			return style.GetExtension();
		}

		public static void SetTag(StrokeStyle style, Element2 tag)
		{
			style.tag = tag;
		}

		public static Element2 GetTag(StrokeStyle style)
		{
			return style.tag;
		}
	}

	private Element2 tag;

	private LineCap lineCap;

	private float width;

	private float[] dashPattern;

	private DashStyle dashStyle;

	private LineJoin lineJoin;

	private float miterLimit;

	private float dashOffset;

	private BrushPaint startCap;

	private BrushPaint endCap;

	private IImageInfo brush;

	private float compoundOffset;

	private System.Drawing.FontStyle fontStyle;

	private float opacity;

	private Matrix transform;

	private StrokeCore core;

	private DashCap dashCap;

	private ILabelSource extension;

	/// <summary>
	/// The constructor always gives the style a StrokeCore, and CloneStyle relies on that when it
	/// calls GetCore().Clone().
	/// </summary>
	public StrokeStyle()
	{
		SetCore(new StrokeCore());
	}

	public virtual LineCap GetLineCap()
	{
		return lineCap;
	}

	public virtual void SetLineCap(LineCap value)
	{
		lineCap = value;
	}

	public virtual float GetWidth()
	{
		return width;
	}

	public virtual void SetWidth(float value)
	{
		width = value;
	}

	/// <summary>
	/// Returns the stored array itself, so changing its elements also changes this style.
	/// </summary>
	public virtual float[] GetDashPattern()
	{
		return dashPattern;
	}

	public virtual void SetDashPattern(float[] value)
	{
		dashPattern = value;
	}

	public virtual DashStyle GetDashStyle()
	{
		return dashStyle;
	}

	public virtual void SetDashStyle(DashStyle value)
	{
		dashStyle = value;
	}

	public virtual LineJoin GetLineJoin()
	{
		return lineJoin;
	}

	public virtual void SetLineJoin(LineJoin value)
	{
		lineJoin = value;
	}

	public virtual float GetMiterLimit()
	{
		return miterLimit;
	}

	public virtual void SetMiterLimit(float value)
	{
		miterLimit = value;
	}

	public virtual float GetDashOffset()
	{
		return dashOffset;
	}

	public virtual void SetDashOffset(float value)
	{
		dashOffset = value;
	}

	public virtual BrushPaint GetStartCap()
	{
		return startCap;
	}

	public virtual void SetStartCap(BrushPaint value)
	{
		startCap = value;
	}

	public virtual BrushPaint GetEndCap()
	{
		return endCap;
	}

	public virtual void SetEndCap(BrushPaint value)
	{
		endCap = value;
	}

	public virtual IImageInfo GetBrush()
	{
		return brush;
	}

	public virtual void SetBrush(IImageInfo value)
	{
		brush = value;
	}

	public virtual float GetCompoundOffset()
	{
		return compoundOffset;
	}

	public virtual void SetCompoundOffset(float value)
	{
		compoundOffset = value;
	}

	public virtual System.Drawing.FontStyle GetFontStyle()
	{
		return fontStyle;
	}

	public virtual void SetFontStyle(System.Drawing.FontStyle value)
	{
		fontStyle = value;
	}

	public virtual float GetOpacity()
	{
		return opacity;
	}

	public virtual void SetOpacity(float value)
	{
		opacity = value;
	}

	public virtual Matrix GetTransform()
	{
		return transform;
	}

	public virtual void SetTransform(Matrix value)
	{
		transform = value;
	}

	public virtual StrokeCore GetCore()
	{
		return core;
	}

	private void SetCore(StrokeCore value)
	{
		core = value;
	}

	internal virtual DashCap GetDashCap()
	{
		return dashCap;
	}

	internal virtual void SetDashCap(DashCap value)
	{
		dashCap = value;
	}

	internal ILabelSource GetExtension()
	{
		return extension;
	}

	internal void SetExtension(ILabelSource value)
	{
		extension = value;
	}

	object ICloneable.Clone()
	{
		return CloneStyle();
	}

	/// <summary>
	/// The first matrix is stored as a clone, so later changes to the argument do not reach this
	/// style. After that, Matrix.Multiply changes the stored matrix in place, with the default
	/// prepend order, and that also affects any other holder of the same Matrix.
	/// </summary>
	public virtual void ApplyTransform(Matrix matrix)
	{
		if (GetTransform() == null)
		{
			SetTransform(matrix.Clone());
		}
		else
		{
			GetTransform().Multiply(matrix);
		}
	}

	/// <summary>
	/// MemberwiseClone copies every field shallowly. Only the transform and the core are then
	/// replaced with clones, so the dash array, caps, brush, tag and extension are still shared
	/// with the original.
	/// </summary>
	public virtual StrokeStyle CloneStyle()
	{
		StrokeStyle copy = (StrokeStyle)MemberwiseClone();
		if (GetTransform() != null)
		{
			copy.SetTransform(GetTransform().Clone());
		}
		copy.SetCore(GetCore().Clone());
		return copy;
	}
}
