/*
 * Describes a pen by color or brush, width in points, caps, join, dash, miter limit, offset and
 * compound array, and converts it to and from LinePen. Every constructor sets the same defaults:
 * flat caps, miter join, solid dash, miter limit 1 and the SolidColor type. Width is scaled by
 * dpi/72 going to the native pen and by 72/dpi coming back, so the default 72 leaves it unchanged.
 * ToNativePen does not carry enabled or fillBrush to the native pen.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class StrokePen
{
	private float width;

	/// <summary>
	/// Stays Empty when the brush constructor is used.
	/// </summary>
	private Color color = Color.Empty;

	private LineCap startCap;

	private LineCap endCap;

	private DashCap dashCap;

	private LineJoin lineJoin;

	private DashStyle dashStyle;

	private float[] dashPattern;

	private float miterLimit;

	/// <summary>
	/// Decides whether ToNativePen builds the native pen from color or from brush.
	/// </summary>
	private PenType penType;

	private Brush brush;

	/// <summary>
	/// Filled by FromNativePen from the native pen's GetBrush, separately from brush.
	/// </summary>
	private Brush fillBrush;

	private float offset;

	private bool enabled = true;

	private float[] compoundArray;

	/// <summary>
	/// penType still starts as SolidColor, so ToNativePen uses color, which is Empty here, unless
	/// SetPenType chooses another type.
	/// </summary>
	public StrokePen(Brush brush, float width)
	{
		this.brush = brush;
		this.width = width;
		startCap = LineCap.Flat;
		endCap = LineCap.Flat;
		dashCap = DashCap.Flat;
		lineJoin = LineJoin.Miter;
		dashStyle = DashStyle.Solid;
		dashPattern = null;
		// Defaults to 1; ToNativePen copies only other values to the native pen.
		miterLimit = 1f;
		penType = PenType.SolidColor;
		offset = 0f;
		compoundArray = null;
	}

	public StrokePen(Color color, float width)
	{
		this.color = color;
		this.width = width;
		startCap = LineCap.Flat;
		endCap = LineCap.Flat;
		dashCap = DashCap.Flat;
		lineJoin = LineJoin.Miter;
		dashStyle = DashStyle.Solid;
		dashPattern = null;
		miterLimit = 1f;
		penType = PenType.SolidColor;
		brush = null;
		offset = 0f;
		compoundArray = null;
	}

	/// <summary>
	/// Width defaults to 1 point.
	/// </summary>
	public StrokePen(Color color)
	{
		this.color = color;
		width = 1f;
		startCap = LineCap.Flat;
		endCap = LineCap.Flat;
		dashCap = DashCap.Flat;
		lineJoin = LineJoin.Miter;
		dashStyle = DashStyle.Solid;
		dashPattern = null;
		miterLimit = 1f;
		penType = PenType.SolidColor;
		brush = null;
		offset = 0f;
		compoundArray = null;
	}

	public Color GetColor()
	{
		return color;
	}

	public void SetColor(Color value)
	{
		color = value;
	}

	public float GetWidth()
	{
		return width;
	}

	public void SetWidth(float value)
	{
		width = value;
	}

	public LineCap GetStartCap()
	{
		return startCap;
	}

	public void SetStartCap(LineCap value)
	{
		startCap = value;
	}

	public LineCap GetEndCap()
	{
		return endCap;
	}

	public void SetEndCap(LineCap value)
	{
		endCap = value;
	}

	public DashCap GetDashCap()
	{
		return dashCap;
	}

	public void SetDashCap(DashCap value)
	{
		dashCap = value;
	}

	public LineJoin GetLineJoin()
	{
		return lineJoin;
	}

	public void SetLineJoin(LineJoin value)
	{
		lineJoin = value;
	}

	public DashStyle GetDashStyle()
	{
		return dashStyle;
	}

	public void SetDashStyle(DashStyle value)
	{
		dashStyle = value;
	}

	public float GetMiterLimit()
	{
		return miterLimit;
	}

	public void SetMiterLimit(float value)
	{
		miterLimit = value;
	}

	public PenType GetPenType()
	{
		return penType;
	}

	public void SetPenType(PenType value)
	{
		penType = value;
	}

	public Brush GetBrush()
	{
		return brush;
	}

	public void SetBrush(Brush value)
	{
		brush = value;
	}

	internal Brush GetFillBrush()
	{
		return fillBrush;
	}

	internal void SetFillBrush(Brush value)
	{
		fillBrush = value;
	}

	public float GetOffset()
	{
		return offset;
	}

	public void SetOffset(float value)
	{
		offset = value;
	}

	public bool GetEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	public float[] GetCompoundArray()
	{
		return compoundArray;
	}

	/// <summary>
	/// The array is stored and returned by reference, so changes to it later show in this pen.
	/// </summary>
	public void SetCompoundArray(float[] value)
	{
		compoundArray = value;
	}

	internal static LinePen ToNativePen(StrokePen stroke)
	{
		return ToNativePen(stroke, 72f);
	}

	/// <summary>
	/// For example, width 2 at dpi 96 becomes 2 * 96 / 72, about 2.67; the dash offset is not
	/// scaled.
	/// </summary>
	internal static LinePen ToNativePen(StrokePen stroke, float dpi)
	{
		LinePen pen;
		if (stroke.penType == PenType.SolidColor)
		{
			pen = new LinePen(stroke.color);
		}
		else
		{
			pen = new LinePen(stroke.brush);
		}
		pen.SetWidth(stroke.width * dpi / 72f);
		pen.SetStartCap(stroke.startCap);
		pen.SetEndCap(stroke.endCap);
		pen.SetDashCap(stroke.dashCap);
		pen.SetDashOffset(stroke.offset);
		pen.SetDashStyle(stroke.dashStyle);
		pen.SetLineJoin(stroke.GetLineJoin());
		// The default of 1 is left out, so the native pen keeps its own default limit.
		if (stroke.miterLimit != 1f)
		{
			pen.SetMiterLimit(stroke.miterLimit);
		}
		// The pattern is copied only for non-solid styles.
		if (stroke.dashStyle != DashStyle.Solid)
		{
			pen.SetDashPattern(stroke.dashPattern);
		}
		// A null or empty compound array is not passed on.
		if (stroke.compoundArray != null && stroke.compoundArray.Length != 0)
		{
			pen.SetCompoundArray(stroke.compoundArray);
		}
		return pen;
	}

	public static StrokePen FromNativePen(LinePen pen)
	{
		return FromNativePen(pen, 72f);
	}

	/// <summary>
	/// A null pen gives null; for example, native width 3 at dpi 144 gives 1.5.
	/// </summary>
	public static StrokePen FromNativePen(LinePen pen, float dpi)
	{
		StrokePen stroke = null;
		if (pen == null)
		{
			return null;
		}
		float penWidth = pen.GetWidth() * 72f / dpi;
		if (pen.GetPenType() == PenType.SolidColor)
		{
			stroke = new StrokePen(pen.GetColor(), penWidth);
		}
		else
		{
			stroke = new StrokePen(pen.GetPenBrush(), penWidth);
		}
		// brush is overwritten whenever the native pen has one, so a solid-color result can still
		// carry a brush.
		if (pen.GetPenBrush() != null)
		{
			stroke.brush = pen.GetPenBrush();
		}
		if (pen.GetBrush() != null)
		{
			stroke.fillBrush = pen.GetBrush();
			stroke.penType = pen.GetPenType();
		}
		stroke.startCap = pen.GetStartCap();
		stroke.endCap = pen.GetEndCap();
		stroke.dashCap = pen.GetDashCap();
		stroke.offset = pen.GetDashOffset();
		if (pen.GetDashStyle() != DashStyle.Solid)
		{
			stroke.dashPattern = pen.GetDashPattern();
		}
		stroke.dashStyle = pen.GetDashStyle();
		stroke.lineJoin = pen.GetLineJoin();
		// The native limit is copied as it is, so a round trip can leave a value other than 1 that
		// ToNativePen then passes on.
		stroke.miterLimit = pen.GetMiterLimit();
		stroke.penType = pen.GetPenType();
		// Any exception while reading the compound array is swallowed, which leaves compoundArray
		// null.
		try
		{
			if (pen.GetCompoundArray() != null && pen.GetCompoundArray().Length != 0)
			{
				stroke.compoundArray = pen.GetCompoundArray();
			}
		}
		catch
		{
		}
		return stroke;
	}

	public float[] GetCustomDashPattern()
	{
		return dashPattern;
	}

	/// <summary>
	/// null is ignored and keeps the current pattern and style; any other array switches the style
	/// to Custom.
	/// </summary>
	public void SetCustomDashPattern(float[] value)
	{
		if (value != null)
		{
			dashPattern = value;
			dashStyle = DashStyle.Custom;
		}
	}

	internal void SetCaps(LineCap start, LineCap end, DashCap dash)
	{
		startCap = start;
		endCap = end;
		dashCap = dash;
	}
}
