/// <summary>
/// Per-glyph record holding its id, a fresh MetricsHolder, an optional cache key and its owning
/// font file. Metric() works out the glyph class once and caches it. For an embedded context it
/// converts a byte read from the primary table for this glyph; otherwise it uses the default class.
/// </summary>
internal sealed class GlyphInfo
{
	private Aspose.Font.Glyphs.GlyphId glyphId;

	private MetricsHolder glyphData;

	private ItemCollection2 fontFile;

	private GlyphClassHelper.GlyphClass? metric;

	internal int linkIndex = -1;

	private ulong cacheKey;

	internal ChunkRecord link;

	public Aspose.Font.Glyphs.GlyphId GlyphId()
	{
		return glyphId;
	}

	public MetricsHolder GlyphData()
	{
		return glyphData;
	}

	public ItemCollection2 FontFile()
	{
		return fontFile;
	}

	public void SetFontFile(ItemCollection2 value)
	{
		fontFile = value;
	}

	internal GlyphInfo(Aspose.Font.Glyphs.GlyphId id)
	{
		glyphId = id;
		glyphData = new MetricsHolder();
	}

	internal GlyphInfo(Aspose.Font.Glyphs.GlyphId id, ulong key)
	{
		glyphId = id;
		glyphData = new MetricsHolder();
		SetCacheKey(key);
	}

	internal ulong CacheKey()
	{
		return cacheKey;
	}

	internal void SetCacheKey(ulong value)
	{
		cacheKey = value;
	}

	/// <summary>
	/// SetFontFile must run before the first call, because fontFile is dereferenced here; replacing
	/// the file later does not clear the cached class.
	/// </summary>
	public GlyphClassHelper.GlyphClass Metric()
	{
		if (!metric.HasValue)
		{
			metric = fontFile.GetContext().IsEmbedded()
				? GlyphClassHelper.FromByte(fontFile.GetContext().GetFont().TtfTables.nkv()
					.GetPrimaryTable()
					.dcd(glyphId))
				: default(GlyphClassHelper.GlyphClass);
		}
		return metric.Value;
	}
}
