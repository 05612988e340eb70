/*
 * Represents a consolidation pivot source made of one ConsolidationItem per range. Each item
 * carries its own sheet source and its selection in the page fields. Refresh, reference
 * resolution, cell insertion, deletion and moves, and name formatting are passed to every item's
 * source in order. Page fields come either from a supplied PivotPageFields, compacted by
 * ApplyPageFields, or, with autoPage, from one generated field that names each range.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Pivot;

internal sealed class PivotFieldSet : PivotSource
{
	internal bool IsAutoPage;

	internal ConsolidationItem[] Items;

	internal string[][] PageFieldItems;

	[FieldFlag]
	internal PivotCache Cache;

	internal PivotFieldSet(PivotCache cache)
	{
		Cache = cache;
	}

	internal PivotFieldSet(PivotCache cache, string[] ranges, PivotPageFields pageFields, bool autoPage)
	{
		Cache = cache;
		IsAutoPage = autoPage;
		Items = new ConsolidationItem[ranges.Length];
		int index;
		for (index = 0; index < Items.Length; index++)
		{
			Items[index] = new ConsolidationItem(this, 1);
		}
		if (!autoPage)
		{
			ApplyPageFields(pageFields);
			return;
		}
		// With autoPage there is one field holding a numbered item per range, counting from 1, and
		// item i selects entry i of that field.
		int count = Items.Length;
		string[] names = new string[count];
		for (int i = 0; i < count; i++)
		{
			names[i] = StringTable.GetString(-301425545) + NumberFormatter.Format(i + 1);
			Items[i].PageIndexes = new int[1] { i };
		}
		PageFieldItems = new string[1][] { names };
	}

	internal override void Refresh()
	{
		for (int i = 0; i < Items.Length; i++)
		{
			Items[i].Source.Refresh();
		}
	}

	internal override FormulaParser3 ResolveSource(FormulaParser3 parser, CellFlags2 flags)
	{
		for (int i = 0; i < Items.Length; i++)
		{
			// The parser returned by each item is passed into the next one, so the results chain
			// across items.
			parser = Items[i].Source.ResolveSource(parser, flags);
		}
		return parser;
	}

	internal override void CopyFrom(PivotSource source, CopyOptions options)
	{
		PivotFieldSet other = (PivotFieldSet)source;
		// The page item lists and each item's index array are assigned by reference, so this set
		// shares them with the source set. Every item still gets a new sheet source built against
		// this set's own Cache.
		PageFieldItems = other.PageFieldItems;
		Items = new ConsolidationItem[other.Items.Length];
		for (int i = 0; i < other.Items.Length; i++)
		{
			Items[i] = new ConsolidationItem(this, other.Items[i].PageIndexes.Length);
			Items[i].PageIndexes = other.Items[i].PageIndexes;
			Items[i].Source = (PivotCacheSheetSource)PivotSource.CreateSource(Cache, PivotTableSourceType.Sheet);
			Items[i].Source.CopyFrom((PivotSource)other.Items[i].Source, options);
		}
	}

	internal override void InsertCells(int index, int count, Worksheet sheet)
	{
		for (int i = 0; i < Items.Length; i++)
		{
			Items[i].Source.InsertCells(index, count, sheet);
		}
	}

	internal override void DeleteCells(int index, int count, Worksheet sheet)
	{
		for (int i = 0; i < Items.Length; i++)
		{
			Items[i].Source.DeleteCells(index, count, sheet);
		}
	}

	internal override void MoveCells(int index, int count, Worksheet sheet)
	{
		for (int i = 0; i < Items.Length; i++)
		{
			Items[i].Source.MoveCells(index, count, sheet);
		}
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	internal override PivotTableSourceType GetSourceType()
	{
		return PivotTableSourceType.Consolidation;
	}

	private void ApplyPageFields(PivotPageFields pageFields)
	{
		// If any part is null, PageFieldItems and every item's indexes stay as they were.
		if (pageFields == null || pageFields.ItemLists == null || pageFields.IndexLists == null)
		{
			return;
		}
		PageFieldItems = new string[pageFields.ItemLists.Count][];
		for (int field = 0; field < pageFields.ItemLists.Count; field++)
		{
			string[] items = pageFields.ItemLists[field];
			int count = items.Length;
			for (int i = 0; i < items.Length; i++)
			{
				if (items[i] == null)
				{
					count--;
				}
			}
			PageFieldItems[field] = new string[count];
			int position = 0;
			for (int i = 0; i < items.Length; i++)
			{
				if (items[i] != null)
				{
					PageFieldItems[field][position++] = items[i];
				}
			}
		}
		for (int item = 0; item < pageFields.IndexLists.Count; item++)
		{
			int[] indexes = pageFields.IndexLists[item];
			// Each item needs exactly one index per page field; any other count throws
			// ArgumentException.
			if (indexes.Length != pageFields.ItemLists.Count)
			{
				throw new ArgumentException(string.Empty);
			}
			Items[item].PageIndexes = new int[pageFields.ItemLists.Count];
			int value = 0;
			for (int field = 0; field < indexes.Length; field++)
			{
				value = indexes[field];
				// Indexes past the list or at a dropped null entry become -1, meaning no item;
				// others shift down by the null entries dropped before them.
				string[] fieldItems = pageFields.ItemLists[field];
				if (value != -1 && (value >= fieldItems.Length || (value >= 0 && fieldItems[value] == null)))
				{
					value = -1;
				}
				// Example: with items [A, null, B], index 2 becomes 1, which matches the compacted
				// [A, B], while index 1 or 5 becomes -1. Negative values other than -1 pass
				// through unchanged.
				for (int k = value - 1; k >= 0; k--)
				{
					if (fieldItems[k] == null)
					{
						value--;
					}
				}
				Items[item].PageIndexes[field] = value;
			}
		}
	}

	internal override string[] GetFieldNames(FormatOptions options, bool flag)
	{
		string[] names = new string[Items.Length];
		for (int i = 0; i < names.Length; i++)
		{
			names[i] = Items[i].Source.FormatFormula(options, flag);
		}
		return names;
	}

	internal override void SetFieldNames(string[] names, FormulaParser3 parser)
	{
		for (int i = 0; i < Items.Length; i++)
		{
			// Extra names are ignored, and items past the end of names keep their current
			// references.
			if (i >= names.Length)
			{
				break;
			}
			Items[i].Source.ParseReference(names[i], parser);
		}
	}
}
