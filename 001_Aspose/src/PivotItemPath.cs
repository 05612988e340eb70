/*
 * Represents one row or column entry on a pivot table axis as a packed int array, together with a
 * shared list of entries and a lazily found page reference. Slots[0] holds a sequence id and
 * Slots[1] a line kind. Slots[2] holds the depth of fields the entry reaches, Slots[3] holds bit
 * flags, and the rest holds one item index per field, read through the indexer. The kind and flags
 * decide how the entry is shown and which subtotal function or label applies.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells;
using Aspose.Cells.Pivot;

internal sealed class PivotItemPath
{
	/// <summary>
	/// Fixed layout: four header slots, then item indices, so the array length is always at least
	/// four.
	/// </summary>
	internal int[] Slots;

	/// <summary>
	/// Shared by reference with copies made by Duplicate, never copied.
	/// </summary>
	internal List<ChunkBatch> Entries;

	[FieldFlag]
	internal PageRef CachedCell;

	/// <summary>
	/// Nothing in this class sets this to true, so GetCachedCell only short-circuits if other code
	/// sets it.
	/// </summary>
	internal bool IsCellCached;

	/// <summary>
	/// With clone false the caller's array is kept, so later writes through the indexer or flag
	/// setters change the caller's data too.
	/// </summary>
	internal PivotItemPath(int[] slots, bool clone, List<ChunkBatch> entries)
	{
		Slots = slots;
		if (clone)
		{
			Slots = (int[])slots.Clone();
		}
		Entries = entries;
	}

	internal PivotItemPath()
	{
	}

	/// <summary>
	/// Gives the copy its own Slots array but the same Entries list, and resets the cache so it is
	/// looked up again for the copy.
	/// </summary>
	internal PivotItemPath Duplicate()
	{
		PivotItemPath copy = new PivotItemPath();
		copy.Entries = Entries;
		int[] array = new int[Slots.Length];
		Array.Copy(Slots, 0, array, 0, array.Length);
		copy.Slots = array;
		copy.CachedCell = null;
		copy.IsCellCached = false;
		return copy;
	}

	internal int GetSequenceId()
	{
		return Slots[0];
	}

	internal AxisEntryKind GetLineKind()
	{
		return (AxisEntryKind)Slots[1];
	}

	/// <summary>
	/// Grand, Data and Blank map directly; any other kind is a subtotal only when
	/// IsKindValidAtLevel accepts the level, otherwise it is a regular line.
	/// </summary>
	internal PivotLineType GetPivotLineType(int level)
	{
		AxisEntryKind kind = GetLineKind();
		switch (kind)
		{
		case AxisEntryKind.Grand:
			return PivotLineType.GrandTotal;
		case AxisEntryKind.Data:
			return PivotLineType.Regular;
		}
		if (kind == AxisEntryKind.Blank)
		{
			return PivotLineType.Blank;
		}
		if (!IsKindValidAtLevel(level))
		{
			return PivotLineType.Regular;
		}
		return PivotLineType.Subtotal;
	}

	/// <summary>
	/// True only for a kind-zero entry whose field depth equals its item count, meaning every field
	/// level has an item.
	/// </summary>
	internal bool IsInnermostRegular()
	{
		AxisEntryKind kind = GetLineKind();
		if (kind != 0)
		{
			return false;
		}
		if (GetFieldIndex() != GetItemCount())
		{
			return false;
		}
		return true;
	}

	internal bool IsLastRegularLevel(PivotFieldCollection fields)
	{
		AxisEntryKind kind = GetLineKind();
		if (kind != 0)
		{
			return false;
		}
		if (GetFieldIndex() != GetItemCount())
		{
			int num = GetFieldIndex() - 1;
			// At partial depth the answer comes from the item at the deepest filled level, index
			// depth minus one.
			if (fields[num].PivotItems[this[num]].cgoa())
			{
				return true;
			}
		}
		else
		{
			return true;
		}
		return false;
	}

	internal bool ShouldShowRow(PivotFieldCollection fields)
	{
		AxisEntryKind kind = GetLineKind();
		// Non-zero kinds other than Blank are always shown.
		if (kind != 0)
		{
			if (kind == AxisEntryKind.Blank)
			{
				return false;
			}
		}
		else
		{
			if (GetFieldIndex() != GetItemCount())
			{
				int num = GetFieldIndex() - 1;
				if (this[num] == 1048832)
				{
					return true;
				}
				PivotField pivotField = fields[num];
				if (pivotField.PivotItems[this[num]].cgoa())
				{
					return true;
				}
				if (!pivotField.cgld() && pivotField.ShowSubtotalAtTop)
				{
					// A subtotal shown at top is hidden when the next field is the values field.
					if (num + 1 < fields.Count && fields[num + 1].IsValuesField)
					{
						return false;
					}
					return true;
				}
				return false;
			}
			return true;
		}
		return true;
	}

	/// <summary>
	/// Kinds with no mapping fall back to Sum. Note that CountA maps to Count and Count maps to
	/// CountNums.
	/// </summary>
	public ConsolidationFunction GetConsolidationFunction()
	{
		return GetLineKind() switch
		{
			AxisEntryKind.Sum => ConsolidationFunction.Sum, 
			AxisEntryKind.Count => ConsolidationFunction.CountNums, 
			AxisEntryKind.Average => ConsolidationFunction.Average, 
			AxisEntryKind.Max => ConsolidationFunction.Max, 
			AxisEntryKind.Min => ConsolidationFunction.Min, 
			AxisEntryKind.Product => ConsolidationFunction.Product, 
			AxisEntryKind.CountA => ConsolidationFunction.Count, 
			AxisEntryKind.StdDev => ConsolidationFunction.StdDev, 
			AxisEntryKind.StdDevP => ConsolidationFunction.StdDevp, 
			AxisEntryKind.Var => ConsolidationFunction.Var, 
			AxisEntryKind.VarP => ConsolidationFunction.Varp, 
			_ => ConsolidationFunction.Sum, 
		};
	}

	/// <summary>
	/// Unlike MapSubtotalType, Default maps to Automatic here and any unmapped kind gives None.
	/// </summary>
	public PivotFieldSubtotalType GetSubtotalType()
	{
		return GetLineKind() switch
		{
			AxisEntryKind.Default => PivotFieldSubtotalType.Automatic, 
			AxisEntryKind.Sum => PivotFieldSubtotalType.Sum, 
			AxisEntryKind.Count => PivotFieldSubtotalType.CountNums, 
			AxisEntryKind.Average => PivotFieldSubtotalType.Average, 
			AxisEntryKind.Max => PivotFieldSubtotalType.Max, 
			AxisEntryKind.Min => PivotFieldSubtotalType.Min, 
			AxisEntryKind.Product => PivotFieldSubtotalType.Product, 
			AxisEntryKind.CountA => PivotFieldSubtotalType.Count, 
			AxisEntryKind.StdDev => PivotFieldSubtotalType.Stdev, 
			AxisEntryKind.StdDevP => PivotFieldSubtotalType.Stdevp, 
			AxisEntryKind.Var => PivotFieldSubtotalType.Var, 
			AxisEntryKind.VarP => PivotFieldSubtotalType.Varp, 
			_ => PivotFieldSubtotalType.None, 
		};
	}

	/// <summary>
	/// Every unmapped kind, Default included, gives Automatic.
	/// </summary>
	private PivotFieldSubtotalType MapSubtotalType(AxisEntryKind kind)
	{
		switch (kind)
		{
		case AxisEntryKind.Sum:
			return PivotFieldSubtotalType.Sum;
		case AxisEntryKind.Count:
			return PivotFieldSubtotalType.CountNums;
		case AxisEntryKind.Average:
			return PivotFieldSubtotalType.Average;
		case AxisEntryKind.Max:
			return PivotFieldSubtotalType.Max;
		case AxisEntryKind.Min:
			return PivotFieldSubtotalType.Min;
		case AxisEntryKind.Product:
			return PivotFieldSubtotalType.Product;
		case AxisEntryKind.CountA:
			return PivotFieldSubtotalType.Count;
		case AxisEntryKind.StdDev:
			return PivotFieldSubtotalType.Stdev;
		case AxisEntryKind.StdDevP:
			return PivotFieldSubtotalType.Stdevp;
		case AxisEntryKind.Var:
			return PivotFieldSubtotalType.Var;
		case AxisEntryKind.VarP:
			return PivotFieldSubtotalType.Varp;
		default:
			return PivotFieldSubtotalType.Automatic;
		}
	}

	internal string GetSubtotalLabel(Workbook workbook)
	{
		PivotFieldSubtotalType subtotalFunctionType = MapSubtotalType(GetLineKind());
		// The localized subtotal name is appended after a fixed prefix taken from the string
		// table.
		return StringTable.xjd(-301352415) + workbook.Settings.GlobalizationSettings.GetSubTotalName(subtotalFunctionType);
	}

	internal int GetFieldIndex()
	{
		return Slots[2];
	}

	internal int GetItemCount()
	{
		// Slots minus the four header slots; for a length of 7 this is 3.
		return Slots.Length - 4;
	}

	internal int this[int index]
	{
		get
		{
			return Slots[index + 4];
		}
		set
		{
			Slots[index + 4] = value;
		}
	}

	internal bool IsAutoSubtotal()
	{
		// Pinned or collapsed entries never count. The kind must lie strictly between Default and
		// Grand, whereas IsSubtotalFlagged includes both ends.
		if (IsPinned() || IsCollapsed())
		{
			return false;
		}
		if ((Slots[3] & 0x200) != 0 && GetLineKind() > AxisEntryKind.Default && GetLineKind() < AxisEntryKind.Grand)
		{
			return true;
		}
		return false;
	}

	internal bool HasAnySubtotal()
	{
		if (IsSubtotalFlagged())
		{
			return true;
		}
		if (IsCollapsed())
		{
			return true;
		}
		return false;
	}

	internal bool IsKindValidAtLevel(int level)
	{
		if (GetLineKind() >= AxisEntryKind.Default && GetLineKind() <= AxisEntryKind.Grand)
		{
			// Example: depth 3 accepts levels 2 and higher.
			return level >= GetFieldIndex() - 1;
		}
		return false;
	}

	internal bool IsSubtotalFlagged()
	{
		if (IsPinned() || IsCollapsed())
		{
			return false;
		}
		if ((Slots[3] & 0x200) != 0 && GetLineKind() >= AxisEntryKind.Default && GetLineKind() <= AxisEntryKind.Grand)
		{
			return true;
		}
		return false;
	}

	internal void SetSubtotalFlag(bool value)
	{
		if (value)
		{
			Slots[3] |= 512;
		}
		else
		{
			// The clearing mask also clears the top sign bit along with 0x200.
			Slots[3] &= 0x7FFFFDFF;
		}
	}

	internal bool IsCollapsed()
	{
		return (Slots[3] & 0x800) != 0;
	}

	internal void SetCollapsed(bool value)
	{
		if (value)
		{
			Slots[3] |= 2048;
		}
		else
		{
			Slots[3] &= 0x7FFFF7FF;
		}
	}

	internal bool IsDetailHidden()
	{
		return (Slots[3] & 0x1000) != 0;
	}

	internal int GetLevelFlags()
	{
		// Joins bits 16–30 shifted down by 8 with bits 1–8 shifted down by 1; for flags 0x00030006
		// the result is 0x300 | 3 = 0x303.
		return (Slots[3] & 0x7FFF0000) >> 8 | ((Slots[3] & 0x1FE) >> 1);
	}

	internal bool IsPinned()
	{
		return (Slots[3] & 0x400) != 0;
	}

	internal PageRef GetCachedCell(PivotFieldCollection fields, bool lookup)
	{
		// With lookup false the cache is neither read nor filled.
		if (!lookup)
		{
			return null;
		}
		if (IsCellCached)
		{
			return CachedCell;
		}
		// A null result is not remembered, so each later call scans again from the deepest level
		// down to level 0 and keeps the first non-null reference.
		if (CachedCell == null)
		{
			for (int num = GetFieldIndex() - 1; num >= 0; num--)
			{
				int index = this[num];
				PageRef pageRef = fields[num].PivotItems[index].cgny();
				if (pageRef != null)
				{
					CachedCell = pageRef;
					break;
				}
			}
		}
		return CachedCell;
	}

	/// <summary>
	/// Compares item indices from lastLevel down to 0 inclusive; a lastLevel of -1 matches
	/// anything.
	/// </summary>
	internal bool MatchesPrefix(PivotItemPath other, int lastLevel)
	{
		for (int num = lastLevel; num >= 0; num--)
		{
			if (this[num] != other[num])
			{
				return false;
			}
		}
		return true;
	}
}
