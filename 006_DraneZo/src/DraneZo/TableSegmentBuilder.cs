/*
 * Builds one gpx reader per entry of the table's eigz() list, all sharing the accessor given at
 * construction. An entry whose aqpf() is not 2, or is 2 but not an ovx, throws and aborts the
 * whole build.
 */
namespace DraneZo;

internal sealed class TableSegmentBuilder : iyk
{
	private IItemAccessor itemAccessor;

	internal TableSegmentBuilder(qrc table, bhe context, IItemAccessor accessor)
		: base(table, context)
	{
		itemAccessor = accessor;
	}

	protected override void BuildSegments()
	{
		ovx segment = null;
		gddb = new ITokenReader[gdcz.eigz().Count];
		for (int i = 0; i < gdcz.eigz().Count; i++)
		{
			if (gdcz.eigz()[i].aqpf() == 2)
			{
				segment = gdcz.eigz()[i] as ovx;
				if (segment == null)
				{
					throw new qum(string.Format(StringTable2.GetString2(2122076228), gdcz.eigw()));
				}
				gddb[i] = new gpx(segment, gdcz, gdda, itemAccessor);
				continue;
			}
			throw new esf(string.Format(StringTable2.GetString2(2122076304), gdcz.eigw(), gdcz.eigz()[i].aqpf()));
		}
	}
}
