/// <summary>
/// Walks the RecordBuffer entries of an EntryList3 row by row, using a RangeEnumerator over
/// startColumn..endColumn within each row. position is -2 when empty or finished, -1 before the
/// first MoveNext, and otherwise the index of the record whose enumerator is current. Scanning
/// stops at the first record whose tfh() exceeds endRow, so it relies on entries ascending by
/// tfh(). Unless useOriginal is set, styles come wrapped in a new CellRecord4, cached until the
/// next MoveNext.
/// </summary>
internal sealed class SheetCacheView : LayoutMetricsBase
{
	private readonly EntryList3 entryList;
	private readonly int startRow;
	private readonly int endRow;
	private readonly int startColumn;
	private readonly int endColumn;
	private readonly bool useOriginal;
	private RangeEnumerator current;
	private int position;
	private CellRecord4 cachedRecord;
	/// <summary>
	/// Bounds are inclusive, so the default view spans rows 0–1048575 and columns 0–16383.
	/// </summary>
	public SheetCacheView(EntryList3 entryList, bool useOriginal) : this(entryList, 0, 0, 1048575, 16383, useOriginal)
	{
	}
	public SheetCacheView(EntryList3 entryList, int startRow, int startColumn, int endRow, int endColumn, bool useOriginal)
	{
		this.entryList = entryList;
		if (this.entryList.entries.Count < 1)
		{
			this.position = -2;
		}
		else
		{
			this.position = -1;
		}
		this.startRow = startRow;
		this.startColumn = startColumn;
		this.endRow = endRow;
		this.endColumn = endColumn;
		this.useOriginal = useOriginal;
	}
	public override void Reset()
	{
		// Only a started view is reset; -2 is left alone, so an empty or finished view stays
		// finished.
		if (this.position > -1)
		{
			base.Reset();
			this.position = -1;
		}
	}
	public override object CurrentItem()
	{
		return this.GetDefaultStyle();
	}
	public override int GetFirstMetric()
	{
		return this.current.GetFirstMetric();
	}
	public override int GetSecondMetric()
	{
		return this.current.GetSecondMetric();
	}
	public override CellRecord4 GetDefaultStyle()
	{
		if (this.useOriginal)
		{
			return this.current.GetDefaultStyle();
		}
		if (this.cachedRecord == null)
		{
			this.cachedRecord = new CellRecord4(this.current.GetDefaultStyle());
		}
		return this.cachedRecord;
	}
	public override bool MoveNext()
	{
		// Dropping the cached wrapper makes GetDefaultStyle build a fresh one for the new current
		// item.
		this.cachedRecord = null;
		if (this.position < -1)
		{
			return false;
		}
		if (this.position < 0)
		{
			// The first call handles record 0 here.
			RecordBuffer record = (RecordBuffer)this.entryList.entries[0];
			if (record.tfh() > this.endRow)
			{
				this.position = -2;
				return false;
			}
			if (record.tfh() >= this.startRow && record.HasPayload())
			{
				this.current = new RangeEnumerator(record, this.startColumn, this.endColumn);
				if (this.current.MoveNext())
				{
					this.position = 0;
					return true;
				}
			}
			// Record 0 gave nothing, so the scan resumes at index 1.
			this.position = 1;
			if (this.AdvanceToNextRecord())
			{
				return true;
			}
			this.position = -2;
			return false;
		}
		if (this.current.MoveNext())
		{
			return true;
		}
		this.position++;
		return this.AdvanceToNextRecord();
	}
	private bool AdvanceToNextRecord()
	{
		while (this.position < this.entryList.entries.Count)
		{
			RecordBuffer record = (RecordBuffer)this.entryList.entries[this.position];
			if (record.tfh() > this.endRow)
			{
				return false;
			}
			if (record.tfh() >= this.startRow && record.HasPayload())
			{
				this.current = new RangeEnumerator(record, this.startColumn, this.endColumn);
				if (this.current.MoveNext())
				{
					return true;
				}
			}
			this.position++;
		}
		// Once the list runs out, current is null, so the metric and style getters must not be
		// called after MoveNext returns false.
		this.current = null;
		return false;
	}
}
