/*
 * Supplies table-index services built from a reader and an offset holder.
 */
using System.Collections.Generic;

internal sealed class PageIndexProvider : IFontTableProvider
{
	private BinaryFontReader reader;

	private OffsetHolder offsets;

	/// <summary>
	/// Initializes a new instance of the PageIndexProvider class.
	/// </summary>
	public PageIndexProvider(BinaryFontReader reader, OffsetHolder offsets)
	{
		this.reader = reader;
		this.offsets = offsets;
	}

	/// <summary>
	/// Each call returns a new, empty SortedDictionary of table records keyed by string, so callers
	/// never share one.
	/// </summary>
	public SortedDictionary<string, TtfFontWriter2.TableRecord> CreateIndex()
	{
		return new SortedDictionary<string, TtfFontWriter2.TableRecord>();
	}

	/// <summary>
	/// The offset holder passed to the constructor is returned as the cache store.
	/// </summary>
	public FontTableHeader GetCacheStore()
	{
		return this.offsets;
	}
}
