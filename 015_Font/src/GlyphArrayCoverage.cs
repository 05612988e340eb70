/// <summary>
/// Reads a list of 16-bit glyph indices from the position held in version and exposes it as an
/// array and a count; the array stays null until ReadFrom runs.
/// </summary>
internal sealed class GlyphArrayCoverage : GlyphTableBase
{
	private ushort[] glyphIndices;

	private CmapTable cmapTable;

	internal GlyphArrayCoverage(long offset, long length, CmapTable fontParent)
		: base(offset, length)
	{
		cmapTable = fontParent;
	}

	public int GetCount()
	{
		return this.glyphIndices.Length;
	}

	public ushort[] GetIndices()
	{
		return this.glyphIndices;
	}

	internal override void ReadFrom(BinaryFontReader br)
	{
		br.SeekTo(this.version);
		this.glyphIndices = GlyphTableBase.ReadUShortList(br).ToArray();
	}
}
