/*
 * Tracks a worksheet's set of access option bits and caches its cell area. The first GetCellArea
 * reads the area from cizf.ccxb(), and ReleaseCellArea calls cizf.ccxa() only if that load
 * happened. HasAccess checks the local bits first, and for Global requests it falls back to the
 * workbook's cirv.auxq.
 */
using Aspose.Cells;



internal sealed class CellAccessCache
{
	private readonly Worksheet worksheet;

	private AccessCacheOptions accessOptions;

	private bool cellAreaLoaded;

	private CellArea cellArea = CellArea.cblj;

	internal CellAccessCache(Worksheet worksheet)
	{
		this.worksheet = worksheet;
	}

	internal AccessCacheOptions GetAccessOptions()
	{
		return this.accessOptions;
	}

	internal void AddAccessOptions(AccessCacheOptions options)
	{
		this.accessOptions |= options;
	}

	internal void RemoveAccessOptions(AccessCacheOptions options)
	{
		this.accessOptions = (this.accessOptions & ~options);
	}

	internal CellArea GetCellArea()
	{
		if (!this.cellAreaLoaded)
		{
			this.cellAreaLoaded = true;
			this.cellArea = this.worksheet.cizf.ccxb();
		}
		return this.cellArea;
	}

	internal void ReleaseCellArea()
	{
		if (this.cellAreaLoaded)
		{
			this.cellAreaLoaded = false;
			this.worksheet.cizf.ccxa();
		}
	}

	internal bool HasAccess(CacheMode mode)
	{
		// Modes use the low 20 bits (mask 0xFFFFF) and every requested bit must be set. For
		// example, options 0b11 satisfy mode 0b01, but options 0b01 do not satisfy 0b11.
		int mask = (int)mode & 1048575;
		if (((int)this.accessOptions & mask) == mask)
		{
			return true;
		}
		return (mode & CacheMode.Global) != 0 && this.worksheet.Workbook.cirv.auxq(mode);
	}

	internal bool HasAccess(AccessFlag flag)
	{
		// Flags use the upper 12 bits (-1048576 is 0xFFF00000), and one shared bit is enough.
		if (((int)this.accessOptions & -1048576 & (int)flag) != 0)
		{
			return true;
		}
		return (flag & AccessFlag.Global) != 0 && this.worksheet.Workbook.cirv.auxq(flag);
	}

	public void Flush()
	{
	}
}
