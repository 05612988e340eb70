/// <summary>
/// Exposes fill and stroke GlyphRangeTable values, an ItemList6 of font data, transform info and a
/// 16-bit line width through getters only; GetName returns a string from StringDecoder2.
/// </summary>
internal sealed class StyleState3 : NamedEntry2
{
	private GlyphRangeTable fillStyle;

	private GlyphRangeTable strokeStyle;

	private ItemList6 fontInfo;

	private TransformInfo transformInfo;

	private ushort lineWidth;

	public GlyphRangeTable GetFillStyle()
	{
		return fillStyle;
	}

	public GlyphRangeTable GetStrokeStyle()
	{
		return strokeStyle;
	}

	public ItemList6 GetFontInfo()
	{
		return fontInfo;
	}

	public TransformInfo GetTransformInfo()
	{
		return transformInfo;
	}

	public ushort GetLineWidth()
	{
		return lineWidth;
	}

	internal override string GetName()
	{
		return StringDecoder2.GetString(1580479668);
	}
}
