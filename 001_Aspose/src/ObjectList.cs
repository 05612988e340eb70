/*
 * Holds a list of CodeConverter items under category egr.bpyx. CopyItemsFrom copies bvar through
 * uae, then appends one new object per source item, without clearing the list. Each object's type
 * follows the kind BuildNode() reports; it is built from boil and boim and filled by its own copy
 * method. Items of other kinds are skipped.
 */
using Aspose.Cells;
using System.Collections.Generic;

internal sealed class ObjectList : SheetEntry
{
	public ObjectList()
	{
		this.items = new List<CodeConverter>();
	}

	internal override egr Category()
	{
		return egr.bpyx;
	}

	internal void CopyItemsFrom(ObjectList source, CopyOptions options)
	{
		base.bvar.uae(source.bvar);
		foreach (CodeConverter item in source.items)
		{
			// Each case casts the item to the matching type, so a BuildNode() result that
			// disagrees with the runtime type throws InvalidCastException.
			switch (item.BuildNode())
			{
			case RangeKind.bpmq:
			{
				CellRecord5 record = new CellRecord5(item.boil, item.boim);
				record.bxov((CellRecord5)item, options);
				this.items.Add(record);
				continue;
			}
			case RangeKind.bpmr:
			{
				ChartDataSource dataSource = new ChartDataSource(item.boil, item.boim);
				dataSource.ahxm((ChartDataSource)item, options);
				this.items.Add(dataSource);
				continue;
			}
			case RangeKind.bpms:
			{
				CellSpan span = new CellSpan(item.boil, item.boim);
				span.CopyFrom((CellSpan)item, options);
				this.items.Add(span);
				continue;
			}
			case RangeKind.bpmt:
			{
				CellStyle style = new CellStyle(item.boil, item.boim);
				style.CopyFrom((CellStyle)item, options);
				this.items.Add(style);
				continue;
			}
			default:
				continue;
			}
		}
	}

	internal List<CodeConverter> items;
}
