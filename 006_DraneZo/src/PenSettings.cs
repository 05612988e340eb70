/*
 * Holds the stroke settings for a drawing pen as plain mutable state: a required source brush,
 * width, caps, join, miter limit, dash offset, and dash and compound arrays. Constructors that
 * take a color wrap it in a ContextBinding and chain to the brush-and-width constructor, which
 * rejects a null brush. Choosing a preset dash style swaps in a shared static pattern array, and
 * setting a custom pattern forces the style to Custom. Clone copies only references, so a clone
 * shares its arrays and brush with the original.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PenSettings
{
	/// <summary>
	/// Each pattern alternates dash and gap lengths. These static arrays are returned directly by
	/// GetDashPattern, so writing into a returned preset array changes it for every pen using that
	/// style.
	/// </summary>
	private static readonly float[] dashPattern = new float[2] { 50f, 10f };

	private static readonly float[] dashDotPattern = new float[4] { 50f, 10f, 10f, 10f };

	private static readonly float[] dashDotDotPattern = new float[6] { 50f, 10f, 10f, 10f, 10f, 10f };

	private static readonly float[] dotPattern = new float[2] { 20f, 10f };

	/// <summary>
	/// A single zero element. It serves as the solid dash pattern and also as the default compound
	/// array.
	/// </summary>
	private static readonly float[] solidPattern = new float[1];

	/// <summary>
	/// This field is separate from source. Only GetBrush and SetBrush touch it, and no constructor
	/// sets it.
	/// </summary>
	private BoxAlignment brush;

	private BrushBase3 source;

	private DashCap dashCap;

	private float startOffset;

	private DashStyle dashStyle;

	private LineCap endCap;

	private LineJoin lineJoin;

	private LineCap startCap;

	private float dashOffset;

	private bool compoundEnabled;

	/// <summary>
	/// Every color-based constructor wraps the color in a ContextBinding as the source brush and
	/// chains to the (brush, width) constructor before setting its own caps or join.
	/// </summary>
	public PenSettings(ColorValue6 colName, float width, System.Drawing.Drawing2D.LineJoin lineJoin)
		: this(new ContextBinding(colName), width)
	{
		this.lineJoin = lineJoin;
	}

	public PenSettings(ColorValue6 colName, float width, System.Drawing.Drawing2D.LineCap startCap, System.Drawing.Drawing2D.LineCap endCap)
		: this(new ContextBinding(colName), width)
	{
		this.startCap = startCap;
		this.endCap = endCap;
	}

	public PenSettings(ColorValue6 colName, float width, System.Drawing.Drawing2D.LineCap startCap, System.Drawing.Drawing2D.LineCap endCap, System.Drawing.Drawing2D.LineJoin lineJoin)
		: this(new ContextBinding(colName), width)
	{
		this.startCap = startCap;
		this.endCap = endCap;
		this.lineJoin = lineJoin;
	}

	/// <summary>
	/// The chained constructor sets the width to 1.
	/// </summary>
	public PenSettings(BrushBase3 brush, System.Drawing.Drawing2D.LineCap startCap, System.Drawing.Drawing2D.LineCap endCap)
		: this(brush, 1f)
	{
		this.startCap = startCap;
		this.endCap = endCap;
	}

	/// <summary>
	/// These initializers run before the body of the (brush, width) constructor, even though they
	/// are declared after other constructors. All other constructors chain to that one, so every
	/// pen gets these defaults, and the width of 1 is then overwritten by the argument.
	/// </summary>
	private float[] compoundArray = solidPattern;

	private float[] currentDashPattern = solidPattern;

	private float miterLimit = 10f;

	private float width = 1f;

	public PenSettings(BrushBase3 brush, float width)
	{
		if (brush == null)
		{
			throw new ArgumentNullException("brush");
		}
		source = brush;
		this.width = width;
	}

	/// <summary>
	/// This is a shallow copy: the dash pattern, compound array and source brush objects are shared
	/// with the original.
	/// </summary>
	public PenSettings Clone()
	{
		return (PenSettings)MemberwiseClone();
	}

	public BoxAlignment GetBrush()
	{
		return brush;
	}

	public void SetBrush(BoxAlignment value)
	{
		brush = value;
	}

	public float GetWidth()
	{
		return width;
	}

	public void SetWidth(float value)
	{
		width = value;
	}

	public float GetDashOffset()
	{
		return dashOffset;
	}

	public void SetDashOffset(float value)
	{
		dashOffset = value;
	}

	public System.Drawing.Drawing2D.LineCap GetStartCap()
	{
		return startCap;
	}

	public void SetStartCap(System.Drawing.Drawing2D.LineCap value)
	{
		startCap = value;
	}

	public System.Drawing.Drawing2D.LineCap GetEndCap()
	{
		return endCap;
	}

	public void SetEndCap(System.Drawing.Drawing2D.LineCap value)
	{
		endCap = value;
	}

	public System.Drawing.Drawing2D.LineJoin GetLineJoin()
	{
		return lineJoin;
	}

	public void SetLineJoin(System.Drawing.Drawing2D.LineJoin value)
	{
		lineJoin = value;
	}

	public BrushBase3 GetSource()
	{
		return source;
	}

	public void SetSource(BrushBase3 value)
	{
		source = value;
	}

	public float GetMiterLimit()
	{
		return miterLimit;
	}

	public void SetMiterLimit(float value)
	{
		miterLimit = value;
	}

	public float GetStartOffset()
	{
		return startOffset;
	}

	public void SetStartOffset(float value)
	{
		startOffset = value;
	}

	public System.Drawing.Drawing2D.DashCap GetDashCap()
	{
		return dashCap;
	}

	public void SetDashCap(System.Drawing.Drawing2D.DashCap value)
	{
		dashCap = value;
	}

	public DashStyle GetDashStyle()
	{
		return dashStyle;
	}

	public void SetDashStyle(DashStyle value)
	{
		dashStyle = value;
		// Each preset style maps to its static pattern, and Custom keeps the current pattern. The
		// field is assigned before the switch, so it keeps the new value even when an unknown
		// style throws.
		switch (dashStyle)
		{
			case DashStyle.Solid:
				currentDashPattern = solidPattern;
				break;
			case DashStyle.Dash:
				currentDashPattern = dashPattern;
				break;
			case DashStyle.DashDot:
				currentDashPattern = dashDotPattern;
				break;
			case DashStyle.DashDotDot:
				currentDashPattern = dashDotDotPattern;
				break;
			case DashStyle.Dot:
				currentDashPattern = dotPattern;
				break;
			default:
				throw new ArgumentException("dashStyle");
			case DashStyle.Custom:
				break;
		}
	}

	public float[] GetDashPattern()
	{
		return currentDashPattern;
	}

	/// <summary>
	/// The caller's array is stored by reference and the style becomes Custom. A later SetDashStyle
	/// with a preset replaces this array again.
	/// </summary>
	public void SetDashPattern(float[] value)
	{
		if (value == null)
		{
			throw new ArgumentNullException("dashPattern");
		}
		currentDashPattern = value;
		dashStyle = DashStyle.Custom;
	}

	public bool GetCompoundEnabled()
	{
		return compoundEnabled;
	}

	public void SetCompoundEnabled(bool value)
	{
		compoundEnabled = value;
	}

	public float[] GetCompoundArray()
	{
		return compoundArray;
	}

	public void SetCompoundArray(float[] value)
	{
		if (value == null)
		{
			throw new ArgumentNullException("stop");
		}
		compoundArray = value;
	}

	/// <summary>
	/// The source brush is formatted through its own ToString.
	/// </summary>
	public override string ToString()
	{
		return string.Format("\tRender.Pen color={0} width={1}", GetSource(), GetWidth());
	}
}
