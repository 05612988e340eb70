using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;

/// <summary>
/// Represents Pen class.
/// </summary>
internal sealed class StrokeStyle5
{
	private bool enabled;

	/// <summary>
	/// The preset pattern arrays are static and shared by every pen, so an array returned from
	/// DashPattern must not be edited in place.
	/// </summary>
	private static readonly float[] DashArray;

	private static readonly float[] DashDotArray;

	private static readonly float[] DashDotDotArray;

	private static readonly float[] DotArray;

	private static readonly float[] SolidArray;

	private BorderStyle3 modifier;

	private ScaledSource brush;

	private DashCap dashCap;

	private float dashOffset;

	private DashStyle dashStyle;

	private LineCap endCap;

	private LineJoin lineJoin;

	private LineCap startCap;

	private float inset;

	/// <summary>
	/// Caps stay at their default values; only the join is set.
	/// </summary>
	public StrokeStyle5(ColorValue9 theColor, float width, LineJoin lineJoin) : this (new SolidFillBrush(theColor), width)
	{
		this.lineJoin = lineJoin;
	}

	public StrokeStyle5(ColorValue9 theColor, float width, LineCap startCap, LineCap endCap) : this (new SolidFillBrush(theColor), width)
	{
		this.startCap = startCap;
		this.endCap = endCap;
	}

	public StrokeStyle5(ColorValue9 theColor, float width, LineCap startCap, LineCap endCap, LineJoin lineJoin) : this (new SolidFillBrush(theColor), width)
	{
		this.startCap = startCap;
		this.endCap = endCap;
		this.lineJoin = lineJoin;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="StrokeStyle5"/> class.
	/// </summary>
	/// <param name="brush">Name of brush used to draw. Can't be null</param>
	/// <param name="startCap">Cap style of a line start</param>
	/// <param name="endCap">Cap style of a line end</param>
	public StrokeStyle5(ScaledSource brush, LineCap startCap, LineCap endCap) : this (brush, 1)
	{
		this.startCap = startCap;
		this.endCap = endCap;
	}

	/// <summary>
	/// Compound array.
	/// </summary>
	float[] compoundArray = SolidArray;

	/// <summary>
	/// Trail dash style.
	/// </summary>
	float[] dashPattern = SolidArray;

	/// <summary>
	/// Starts at 10 and is never checked against a range when set.
	/// </summary>
	float miterLimit = 10f;

	float width = 1f;

	/// <summary>
	/// Initializes a new instance of the <see cref="StrokeStyle5"/> class.
	/// </summary>
	/// <param name="brush">An instance of Brush class that is used to outline path.</param>
	/// <param name="width">A Single that specifies the width of this Pen.</param>
	public StrokeStyle5(ScaledSource brush, float width)
	{
		// Only this constructor checks the brush for null; every other constructor chains here,
		// but the Brush setter accepts null.
		if (brush == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580495279));
		}
		this.brush = brush;
		this.width = width;
	}

	/// <summary>
	/// Creates an exact copy of this Pen.
	/// </summary>
	/// <returns>The Pen this method creates.</returns>
	public StrokeStyle5 Clone()
	{
		// MemberwiseClone is shallow, so the clone shares the brush, modifier and the dash and
		// compound arrays with this pen; replacing an array through a setter on one pen leaves the
		// other alone, but mutating the shared array in place changes both.
		return (StrokeStyle5)MemberwiseClone();
	}

	/// <summary>
	/// Gets the border style modifier of a Pen.
	/// </summary>
	public BorderStyle3 Modifier()
	{
		return modifier;
	}

	/// <summary>
	/// Sets the border style modifier of this Pen.
	/// </summary>
	public void Modifier(BorderStyle3 value)
	{
		modifier = value;
	}

	/// <summary>
	/// Gets the width of this Pen.
	/// </summary>
	public float Width()
	{
		return width;
	}

	/// <summary>
	/// Sets the width of this Pen.
	/// </summary>
	public void Width(float value)
	{
		width = value;
	}

	/// <summary>
	/// Gets the inset.
	/// </summary>
	public float Inset()
	{
		return inset;
	}

	/// <summary>
	/// Sets the inset.
	/// </summary>
	public void Inset(float value)
	{
		inset = value;
	}

	/// <summary>
	/// Gets the cap style at the start of lines drawn with this pen.
	/// </summary>
	public LineCap StartCap()
	{
		return startCap;
	}

	/// <summary>
	/// Sets the cap style at the start of lines drawn with this pen.
	/// </summary>
	public void StartCap(LineCap value)
	{
		startCap = value;
	}

	/// <summary>
	/// Gets the cap style at the ends of lines drawn with this pen.
	/// </summary>
	public LineCap EndCap()
	{
		return endCap;
	}

	/// <summary>
	/// Sets the cap sylte at the ends of lines drawn with this pen.
	/// </summary>
	public void EndCap(LineCap value)
	{
		endCap = value;
	}

	/// <summary>
	/// Gets the join style for a sequence of lines drawn with this Pen.
	/// </summary>
	public LineJoin LineJoin()
	{
		return lineJoin;
	}

	/// <summary>
	/// Sets the join style for a sequence of lines drawn with this Pen.
	/// </summary>
	public void LineJoin(LineJoin value)
	{
		lineJoin = value;
	}

	/// <summary>
	/// Gets the brush used to draw.
	/// </summary>
	public ScaledSource Brush()
	{
		return brush;
	}

	/// <summary>
	/// Sets the brush used to draw
	/// </summary>
	public void Brush(ScaledSource value)
	{
		brush = value;
	}

	public float MiterLimit()
	{
		return miterLimit;
	}

	public void MiterLimit(float value)
	{
		miterLimit = value;
	}

	/// <summary>
	/// Gets a value indicating the offset to the start of the dash pattern.
	/// </summary>
	public float DashOffset()
	{
		return dashOffset;
	}

	/// <summary>
	/// Sets a value indicating the offset to the start of the dash pattern.
	/// </summary>
	public void DashOffset(float value)
	{
		dashOffset = value;
	}

	/// <summary>
	/// Gets the cap style used at the beginning or end of dashed lines.
	/// </summary>
	public DashCap DashCap()
	{
		return dashCap;
	}

	/// <summary>
	/// Sets the cap style used at the beginning or end of dashed lines.
	/// </summary>
	public void DashCap(DashCap value)
	{
		dashCap = value;
	}

	/// <summary>
	/// Gets the style used for lines drawn with this Pen.
	/// </summary>
	public DashStyle DashStyle()
	{
		return dashStyle;
	}

	/// <summary>
	/// Sets the style used for lines drawn with this Pen.
	/// </summary>
	public void DashStyle(DashStyle value)
	{
		dashStyle = value;

		// Custom keeps whatever pattern is already stored, so setting Custom after a preset leaves
		// that preset's array in place.
		switch (dashStyle)
		{
			case System.Drawing.Drawing2D.DashStyle.Solid:
				dashPattern = SolidArray;
				break;

			case System.Drawing.Drawing2D.DashStyle.Dash:
				dashPattern = DashArray;
				break;

			case System.Drawing.Drawing2D.DashStyle.Dot:
				dashPattern = DotArray;
				break;

			case System.Drawing.Drawing2D.DashStyle.DashDot:
				dashPattern = DashDotArray;
				break;

			case System.Drawing.Drawing2D.DashStyle.DashDotDot:
				dashPattern = DashDotDotArray;
				break;

			case System.Drawing.Drawing2D.DashStyle.Custom:
				// do nothing here
				break;

			// Any other enum value throws after dashStyle has already been assigned, so the field
			// keeps the rejected value.
			default:
				throw new ArgumentException(StringDecoder2.GetString(1580495264));
		}
	}

	/// <summary>
	/// Gets the dash pattern.
	/// </summary>
	public float[] DashPattern()
	{
		return dashPattern;
	}

	/// <summary>
	/// Sets the dash pattern and switches the dash style to custom.
	/// </summary>
	public void DashPattern(float[] value)
	{
		// Null is rejected because DashPattern is returned as is to callers.
		if (value == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580494922));
		}
		dashPattern = value;
		// Assigning a pattern always forces Custom, even if the array equals a preset.
		dashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
	}

	/// <summary>
	/// Gets a value indicating whether this pen is enabled.
	/// </summary>
	public bool Enabled()
	{
		return enabled;
	}

	/// <summary>
	/// Sets a value indicating whether this pen is enabled.
	/// </summary>
	public void Enabled(bool value)
	{
		enabled = value;
	}

	/// <summary>
	/// Gets the compound array.
	/// </summary>
	public float[] CompoundArray()
	{
		return compoundArray;
	}

	/// <summary>
	/// Sets the compound array.
	/// </summary>
	public void CompoundArray(float[] value)
	{
		// Null is rejected; the default is the shared solid array.
		if (value == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1580494943));
		}
		compoundArray = value;
	}

	/// <summary>
	/// Returns a human-readable string representation of this <see cref="StrokeStyle5"/> object.
	/// </summary>
	/// <returns>A String that represents this Pen?</returns>
	public override string ToString()
	{
		string result = string.Format(StringDecoder2.GetString(1580494928), Brush(), Width());
		return result;
	}
}
