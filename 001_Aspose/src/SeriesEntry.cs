/*
 * Pairs a source object with a kind byte; the other fields start false, null or zero for callers
 * to set.
 */
using Aspose.Cells.Charts;

internal sealed class SeriesEntry
{
	internal object source;

	internal byte kind;

	internal bool flag = false;

	internal byte[] data = null;

	internal int length = 0;

	internal int index = 0;

	internal LegendEntry legendEntry;

	internal SeriesEntry(object source, byte kind)
	{
		this.source = source;
		this.kind = kind;
	}
}
