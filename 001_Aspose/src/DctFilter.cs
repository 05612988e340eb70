/*
 * A StreamFilter whose Decode returns the input stream unchanged, and which returns null instead
 * of creating a filter stream.
 */
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class DctFilter : StreamFilter
{
	public DctFilter()
	{
	}

	internal override MemoryStream Decode(MemoryStream c)
	{
		return c;
	}

	protected override FilterStream CreateFilterStream(Stream c)
	{
		return null;
	}

	[SpecialName]
	protected override string GetFilterName()
	{
		return StringTable.xjd(-301247402);
	}
}
