/*
 * Holds a names offset and a major and minor version given at construction, plus two FontHeader2
 * ranges that are read through getters.
 */
using Aspose.Font.VariationSupport.STAT;

internal sealed class CodeRangeSet
{
	private long namesOffset;

	private ushort majorVersion;

	private ushort minorVersion;

	private FontHeader2 primaryRange;

	private FontHeader2 secondaryRange;

	public CodeRangeSet(long nameOffset, ushort major, ushort minor)
	{
		namesOffset = nameOffset;
		majorVersion = major;
		minorVersion = minor;
	}

	public FontHeader2 PrimaryRange()
	{
		return primaryRange;
	}

	public FontHeader2 SecondaryRange()
	{
		return secondaryRange;
	}
}
