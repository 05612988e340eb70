/*
 * Holds the settings for drawing a line: a required brush, width, cap, join, miter limit, dash
 * offset, and a dash style tied to an array of alternating dash and gap lengths. Setting a named
 * dash style swaps in one of the shared static arrays. Setting a pattern directly switches the
 * style to Custom. Static helpers turn caps, joins, styles and patterns into text, with the
 * pattern scaled by a factor the caller gives.
 */
using System;
using System.Drawing.Drawing2D;
using System.Text;

internal sealed class StrokeStyle
{
	/// <summary>
	/// Each array alternates drawn length and gap length, starting with a dash. The Wide and Dense
	/// variants keep the dash lengths and change only the gaps.
	/// </summary>
	private static readonly float[] DotPattern;

	private static readonly float[] WideDotPattern;

	private static readonly float[] DenseDotPattern;

	private static readonly float[] DashedPattern;

	private static readonly float[] WideDashedPattern;

	private static readonly float[] DenseDashedPattern;

	private static readonly float[] DashDotPattern;

	private static readonly float[] WideDashDotPattern;

	private static readonly float[] DenseDashDotPattern;

	private static readonly float[] DashDotDotPattern;

	private static readonly float[] WideDashDotDotPattern;

	private static readonly float[] DenseDashDotDotPattern;

	private static readonly float[] SolidPattern;

	private ValueHolder5 brush;

	/// <summary>
	/// Starts solid. The static constructor runs before any instance field initializer, so
	/// SolidPattern is already set when this reads it.
	/// </summary>
	private float[] dashPattern = SolidPattern;

	private float dashOffset;

	private DashStyle dashStyle;

	private float width = 0.4f;

	private LineCap lineCap;

	private LineJoin lineJoin;

	private float miterLimit = 10f;

	/// <summary>
	/// Throws ArgumentNullException when brush is null; width is taken as given, with no range
	/// check.
	/// </summary>
	public StrokeStyle(ValueHolder5 brush, float width)
	{
		if (brush == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-843613009));
		}
		this.brush = brush;
		this.width = width;
	}

	static StrokeStyle()
	{
		float[] pattern = new float[2] { 0.4f, 2f };
		DotPattern = pattern;
		WideDotPattern = new float[2] { 0.4f, 4f };
		DenseDotPattern = new float[2] { 0.4f, 1f };
		DashedPattern = new float[2] { 3f, 3f };
		WideDashedPattern = new float[2] { 3f, 6f };
		DenseDashedPattern = new float[2] { 3f, 2f };
		DashDotPattern = new float[4] { 3f, 2f, 0.4f, 2f };
		WideDashDotPattern = new float[4] { 3f, 4f, 0.4f, 4f };
		DenseDashDotPattern = new float[4] { 3f, 1f, 0.4f, 1f };
		DashDotDotPattern = new float[6] { 3f, 2f, 0.4f, 2f, 0.4f, 2f };
		WideDashDotDotPattern = new float[6] { 3f, 4f, 0.4f, 4f, 0.4f, 4f };
		DenseDashDotDotPattern = new float[6] { 3f, 1f, 0.4f, 1f, 0.4f, 1f };
		// An empty array stands for a solid line, and DashPatternToString returns null for it.
		SolidPattern = new float[0];
	}

	public float GetWidth()
	{
		return width;
	}

	public void SetWidth(float value)
	{
		width = value;
	}

	public ValueHolder5 GetBrush()
	{
		return brush;
	}

	public void SetBrush(ValueHolder5 value)
	{
		brush = value;
	}

	public LineCap GetLineCap()
	{
		return lineCap;
	}

	public void SetLineCap(LineCap value)
	{
		lineCap = value;
	}

	/// <summary>
	/// Round and Square have their own names; Flat and every other LineCap value get the default
	/// name.
	/// </summary>
	internal static string LineCapName(LineCap cap)
	{
		switch (cap)
		{
		case LineCap.Round:
			return StringTable5.Lookup(-844990739);
		case LineCap.Square:
			return StringTable5.Lookup(-844991376);
		default:
			return StringTable5.Lookup(-844991069);
		}
	}

	public LineJoin GetLineJoin()
	{
		return lineJoin;
	}

	public void SetLineJoin(LineJoin value)
	{
		lineJoin = value;
	}

	/// <summary>
	/// Round uses the same string lookup as the round line cap; Miter and MiterClipped both fall to
	/// the default name.
	/// </summary>
	internal static string LineJoinName(LineJoin join)
	{
		switch (join)
		{
		case LineJoin.Round:
			return StringTable5.Lookup(-844990739);
		case LineJoin.Bevel:
			return StringTable5.Lookup(-844990844);
		default:
			return StringTable5.Lookup(-844991064);
		}
	}

	public float GetMiterLimit()
	{
		return miterLimit;
	}

	public void SetMiterLimit(float value)
	{
		miterLimit = value;
	}

	public float GetDashOffset()
	{
		return dashOffset;
	}

	public void SetDashOffset(float value)
	{
		dashOffset = value;
	}

	public DashStyle GetDashStyle()
	{
		return dashStyle;
	}

	/// <summary>
	/// Each named style points dashPattern at a shared static array, so an array returned by
	/// GetDashPattern must not be modified, or every stroke using that style changes. Custom keeps
	/// whatever pattern is already set.
	/// </summary>
	public void SetDashStyle(DashStyle value)
	{
		dashStyle = value;
		switch (dashStyle)
		{
		case DashStyle.Solid:
			dashPattern = SolidPattern;
			break;
		case DashStyle.Dash:
			dashPattern = DashedPattern;
			break;
		case DashStyle.DashDot:
			dashPattern = DashDotPattern;
			break;
		case DashStyle.DashDotDot:
			dashPattern = DashDotDotPattern;
			break;
		case DashStyle.Dot:
			dashPattern = DotPattern;
			break;
		case DashStyle.Custom:
			break;
		default:
			throw new ArgumentException(StringTable5.Lookup(-844772493));
		}
	}

	public float[] GetDashPattern()
	{
		return dashPattern;
	}

	/// <summary>
	/// Stores the caller's array itself, not a copy, and marks the style Custom so that a later
	/// SetDashStyle(Custom) keeps it.
	/// </summary>
	public void SetDashPattern(float[] pattern)
	{
		if (pattern == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-843613004));
		}
		dashPattern = pattern;
		dashStyle = DashStyle.Custom;
	}

	/// <summary>
	/// Solid, Custom and any other value give an empty string.
	/// </summary>
	internal static string DashStyleName(DashStyle style)
	{
		DashStyle dashStyle = style;
		switch (dashStyle)
		{
		case DashStyle.Dot:
			return StringTable5.Lookup(-844740331);
		case DashStyle.Dash:
			return StringTable5.Lookup(-844740328);
		case DashStyle.DashDot:
			return StringTable5.Lookup(-843612999);
		case DashStyle.DashDotDot:
			return StringTable5.Lookup(-843612856);
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Even indexes are dashes and odd ones are gaps. Each value is scaled, formatted in
	/// GraphicsUtilities.DefaultCulture, and wrapped in its own prefix and a shared suffix. For
	/// DashDotPattern with scale 2, the numbers come out as 6, 4, 0.8 and 4.
	/// </summary>
	internal static string DashPatternToString(float[] pattern, float scale)
	{
		if (pattern == null || pattern.Length == 0)
		{
			return null;
		}
		int i;
		StringBuilder stringBuilder = new StringBuilder();
		for (i = 0; i < pattern.Length; i++)
		{
			if (i % 2 == 0)
			{
				float scaled = pattern[i] * scale;
				stringBuilder.Append(StringTable5.Lookup(-843612828)).Append(scaled.ToString(GraphicsUtilities.DefaultCulture)).Append(StringTable5.Lookup(-843612822));
			}
			else
			{
				stringBuilder.Append(StringTable5.Lookup(-843612816)).Append((pattern[i] * scale).ToString(GraphicsUtilities.DefaultCulture)).Append(StringTable5.Lookup(-843612822));
			}
		}
		// Trailing spaces are trimmed from the joined text, while separators between entries are
		// kept.
		return stringBuilder.ToString().TrimEnd(' ');
	}
}
