/*
 * Abstract base for font resources that derives scaled metrics from an IFontMetrics source. Create
 * picks the subclass by kind: kinds 0 to 2 build a PdfFontWriter with the given options, kind 3
 * builds a CharMappingStream, and any other kind throws. Metric methods pass raw values through
 * ToScaledUnits. The style checks compare the requested style flags against the metrics' own
 * flags.
 */
using System;
using System.Drawing;
using System.IO;

internal abstract class GlyphLayoutBase : ItemBase
{
	private FontStyle3 style;

	protected IFontMetrics metrics;

	private FontKind kind;

	protected string fontName;

	private bool enabled;

	protected GlyphLayoutBase(RenderContext4 context, FontStyle3 style, IFontMetrics metrics, FontKind kind)
		: base(context)
	{
		this.style = style;
		this.metrics = metrics;
		this.kind = kind;
	}

	public virtual void ReadStream(Stream stream)
	{
	}

	/// <summary>
	/// Only kinds 0 to 3 are accepted; anything else raises InvalidOperationException.
	/// </summary>
	public static GlyphLayoutBase Create(RenderContext4 context, FontStyle3 style, IFontMetrics metrics, FontKind kind, Context7 options)
	{
		switch (kind)
		{
		default:
			throw new InvalidOperationException(StringDecoder2.GetString(1580293174));
		case (FontKind)2:
		case (FontKind)1:
		case (FontKind)0:
			return new PdfFontWriter(context, style, metrics, kind, options);
		case (FontKind)3:
			return new CharMappingStream(context, style, metrics, kind);
		}
	}

	protected int ToScaledUnits(int value)
	{
		int scaled = value * 1000;
		// Integer division truncates: a value of 1638 with GetLeft returning 2048 gives 1638000 /
		// 2048 = 799. A GetLeft of zero throws DivideByZeroException.
		return scaled / metrics.GetLeft();
	}

	public bool IsFixedPitch()
	{
		// True only when the style asks for flag 2 and the metrics lack it. Style 2 with metric
		// flags 0 gives true, and metric flags 2 give false.
		if ((style & (FontStyle3)2) != 0)
		{
			return (metrics.GetBounds() & (FontStyle3)2) == 0;
		}
		return false;
	}

	public bool IsBold()
	{
		if ((style & (FontStyle3)1) != 0)
		{
			return (metrics.GetBounds() & (FontStyle3)1) == 0;
		}
		return false;
	}

	public string Name()
	{
		return fontName;
	}

	public int Ascent()
	{
		// Negated, so a raw value of -1638 at 2048 units becomes 799.
		return -ToScaledUnits(metrics.GetRight());
	}

	public int Descent()
	{
		return ToScaledUnits(metrics.__n35e40b7213b4a923384ebbe8());
	}

	public int Leading()
	{
		return ToScaledUnits(metrics.GetStemH());
	}

	public int StyleFlagsValue()
	{
		// Starts at 96 when metric flag 2 is set, otherwise 32, then ORs in 262144 for flag 1.
		// Metric flags 3 give 262240.
		int flags = ((metrics.GetBounds() & (FontStyle3)2) == 0) ? 32 : 96;
		return flags | (((metrics.GetBounds() & (FontStyle3)1) != 0) ? 262144 : 0);
	}

	public RectangleF Bounds()
	{
		// Width and height are raw differences taken before scaling, measured from the scaled
		// LineGap and CapHeight origin.
		return new RectangleF(ToScaledUnits(metrics.GetLineGap()), ToScaledUnits(metrics.GetCapHeight()), ToScaledUnits(metrics.GetXHeight() - metrics.GetLineGap()), ToScaledUnits(metrics.GetStemV() - metrics.GetCapHeight()));
	}

	public float Size()
	{
		return metrics.GetItalicAngle();
	}

	internal override ResourceKind GetCategory()
	{
		return ResourceKind.Font;
	}

	internal FontKind GetKind()
	{
		return kind;
	}

	internal bool IsEnabled()
	{
		return enabled;
	}

	internal void SetEnabled(bool value)
	{
		enabled = value;
	}

	protected string ResolveName()
	{
		// The first metrics name is used when non-null; otherwise the version string with one
		// decoded substring replaced.
		return metrics.__ncbe6481896506f3ca09e8c43() ?? metrics.GetVersion().Replace(StringDecoder2.GetString(1580706615), StringDecoder2.GetString(1580293338));
	}
}
