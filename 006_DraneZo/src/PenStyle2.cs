/*
 * Stores pen settings (stroke holder, width, cap, join, miter limit, offset and dash) and turns
 * caps, joins and dash patterns into lowercase names or on/off strings. Dash kind and dash array
 * are kept in step. SetDashKind picks a preset pattern, while SetDashArray stores caller values
 * and marks the kind as Custom.
 */
using System;
using System.Drawing.Drawing2D;
using System.Text;

internal sealed class PenStyle2
{
	private ResourceHolderBase2 stroke;
	/// <summary>
	/// The default DashStyle value is Solid, so the starting empty pattern matches the starting
	/// dash kind.
	/// </summary>
	private float[] dashArray = EmptyPattern;
	private float offset;
	private DashStyle dashKind;
	private float width = 0.4f;
	private LineCap capStyle;
	private LineJoin joinStyle;
	private float miterLimit = 10f;
	/// <summary>
	/// In each pattern, even indexes are "on" lengths and odd indexes are "off" lengths, which is
	/// how FormatDashPattern reads them.
	/// </summary>
	private static readonly float[] DotPattern = new float[2] { 0.4f, 2f };
	private static readonly float[] DotWidePattern = new float[2] { 0.4f, 4f };
	private static readonly float[] DotNarrowPattern = new float[2] { 0.4f, 1f };
	private static readonly float[] DashPattern = new float[2] { 3f, 3f };
	private static readonly float[] DashWidePattern = new float[2] { 3f, 6f };
	private static readonly float[] DashNarrowPattern = new float[2] { 3f, 2f };
	private static readonly float[] DashDotPattern = new float[4] { 3f, 2f, 0.4f, 2f };
	private static readonly float[] DashDotWidePattern = new float[4] { 3f, 4f, 0.4f, 4f };
	private static readonly float[] DashDotNarrowPattern = new float[4] { 3f, 1f, 0.4f, 1f };
	private static readonly float[] DashDotDotPattern = new float[6] { 3f, 2f, 0.4f, 2f, 0.4f, 2f };
	private static readonly float[] DashDotDotWidePattern = new float[6] { 3f, 4f, 0.4f, 4f, 0.4f, 4f };
	private static readonly float[] DashDotDotNarrowPattern = new float[6] { 3f, 1f, 0.4f, 1f, 0.4f, 1f };
	private static readonly float[] EmptyPattern = new float[0];

	public PenStyle2(ResourceHolderBase2 stroke, float width)
	{
		// Only the stroke is checked; width is stored as given.
		if (stroke == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1579550356));
		}
		this.stroke = stroke;
		this.width = width;
	}

	public float GetWidth()
	{
		return width;
	}

	public void SetWidth(float value)
	{
		width = value;
	}

	public ResourceHolderBase2 GetStroke()
	{
		return stroke;
	}

	public void SetStroke(ResourceHolderBase2 value)
	{
		stroke = value;
	}

	public LineCap GetCapStyle()
	{
		return capStyle;
	}

	public void SetCapStyle(LineCap value)
	{
		capStyle = value;
	}

	/// <summary>
	/// Square maps to "square" and Round to "round". Every other cap, including Flat and the anchor
	/// caps, maps to "butt".
	/// </summary>
	internal static string CapToName(LineCap cap)
	{
		if (cap == LineCap.Square)
		{
			return "square";
		}
		if (cap != LineCap.Round)
		{
			return "butt";
		}
		return "round";
	}

	public LineJoin GetJoinStyle()
	{
		return joinStyle;
	}

	public void SetJoinStyle(LineJoin value)
	{
		joinStyle = value;
	}

	/// <summary>
	/// Bevel maps to "bevel" and Round to "round". Miter, MiterClipped and any other value map to
	/// "miter".
	/// </summary>
	internal static string JoinToName(LineJoin join)
	{
		if (join == LineJoin.Bevel)
		{
			return "bevel";
		}
		if (join != LineJoin.Round)
		{
			return "miter";
		}
		return "round";
	}

	public float GetMiterLimit()
	{
		return miterLimit;
	}

	public void SetMiterLimit(float value)
	{
		miterLimit = value;
	}

	public float GetOffset()
	{
		return offset;
	}

	public void SetOffset(float value)
	{
		offset = value;
	}

	public DashStyle GetDashKind()
	{
		return dashKind;
	}

	public void SetDashKind(DashStyle value)
	{
		dashKind = value;
		// Custom keeps whatever array is already stored. DashStyle defines only the six values
		// named here, so the exception is reached only by a cast integer outside that set.
		switch (dashKind)
		{
		case DashStyle.Solid:
			dashArray = EmptyPattern;
			break;
		case DashStyle.Dash:
			dashArray = DashPattern;
			break;
		case DashStyle.DashDot:
			dashArray = DashDotPattern;
			break;
		case DashStyle.DashDotDot:
			dashArray = DashDotDotPattern;
			break;
		case DashStyle.Dot:
			dashArray = DotPattern;
			break;
		case DashStyle.Custom:
			break;
		default:
			throw new ArgumentException(StringDecoder2.GetString(1580495264));
		}
	}

	public float[] GetDashArray()
	{
		return dashArray;
	}

	/// <summary>
	/// The array is stored as given, not copied, and the kind becomes Custom, so a later
	/// SetDashKind(Custom) keeps it.
	/// </summary>
	public void SetDashArray(float[] values)
	{
		if (values == null)
		{
			throw new ArgumentNullException("values");
		}
		dashArray = values;
		dashKind = DashStyle.Custom;
	}

	/// <summary>
	/// Solid, Custom and any other value give an empty string.
	/// </summary>
	internal static string DashStyleToName(DashStyle style)
	{
		switch (style)
		{
		case DashStyle.Dot:
			return "dot";
		case DashStyle.Dash:
			return "dash";
		case DashStyle.DashDot:
			return "dashdot";
		case DashStyle.DashDotDot:
			return "dashdotdot";
		}
		return string.Empty;
	}

	/// <summary>
	/// Each length is multiplied by scale and formatted with ImageTools.Culture, and the trailing
	/// space is trimmed. For example, {3, 2} at scale 2 gives "on 6 off 4". A null or empty pattern
	/// gives null, not an empty string.
	/// </summary>
	internal static string FormatDashPattern(float[] pattern, float scale)
	{
		if (pattern == null || pattern.Length == 0)
		{
			return null;
		}
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < pattern.Length; i++)
		{
			if (i % 2 == 0)
			{
				stringBuilder.Append("on ").Append((pattern[i] * scale).ToString(ImageTools.Culture)).Append(" ");
			}
			else
			{
				stringBuilder.Append("off ").Append((pattern[i] * scale).ToString(ImageTools.Culture)).Append(" ");
			}
		}
		return stringBuilder.ToString().TrimEnd(' ');
	}
}
