/*
 * Holds a named entry whose name selects a BorderKind2, together with a list of cell items. On its
 * first call, ResolveKind builds a cached array of kinds: it treats each value of the first
 * array-formula item as an index into the writer's entries, follows each entry's first integer
 * item from one entry to the next, and stores the kind of the last entry reached.
 */
using System.Collections.Generic;
using Aspose.Cells;

internal sealed class SheetViewState2
{
	internal BorderKind2 Kind;
	internal string name;
	internal BorderKind2[] ResolvedKinds;
	internal string Title;
	internal string Caption;
	internal List<CellBase> Items;
	internal string Tag;

	internal SheetViewState2()
	{
		Items = new List<CellBase>();
	}

	/// <summary>
	/// This constructor sets Kind directly, without the mapping done by Name(string), so Kind need
	/// not match name.
	/// </summary>
	internal SheetViewState2(string name, BorderKind2 kind)
	{
		this.name = name;
		Kind = kind;
		Items = new List<CellBase>();
	}

	internal string Name()
	{
		return name;
	}

	internal void Name(string value)
	{
		name = value;
		if (value == StringTable.Get(-301401288))
		{
			Kind = BorderKind2.Solid;
			return;
		}
		if (value == StringTable.Get(-301401111))
		{
			Kind = BorderKind2.Dashed;
			return;
		}
		if (value == StringTable.Get(-301401303))
		{
			Kind = BorderKind2.Dotted;
			return;
		}
		if (value == StringTable.Get(-301401314))
		{
			Kind = BorderKind2.Double;
			return;
		}
		// Any name that matches none of the four table strings, null included, maps to Unknown.
		Kind = BorderKind2.Unknown;
	}

	internal BorderKind2 ResolveKind(WorksheetWriter writer, int index)
	{
		// The cache is filled once and then reused; later changes to Items or to the writer do not
		// rebuild it.
		if (ResolvedKinds == null)
		{
			ArrayFormulaCell formula = null;
			for (int i = 0; i < Items.Count; i++)
			{
				CellBase item = Items[i];
				if (item.GetKind() == ValueKind3.ArrayFormula)
				{
					formula = item as ArrayFormulaCell;
					break;
				}
			}
			if (formula == null)
			{
				ResolvedKinds = new BorderKind2[0];
			}
			else
			{
				ResolvedKinds = new BorderKind2[formula.Values.Count];
				for (int i = 0; i < formula.Values.Count; i++)
				{
					IntegerCell reference = formula.Values[i] as IntegerCell;
					if (reference == null || reference.Index < 0 || reference.Index >= writer.Count)
					{
						ResolvedKinds[i] = BorderKind2.Unknown;
						continue;
					}
					SheetViewState2 target;
					// A fresh visited set for each value stops the chain at the first index seen
					// again. If entry 2's first integer item points at 5 and entry 5's points back
					// at 2, the loop visits 2 and 5, stops, and stores entry 5's kind.
					HashSet<int> visited = new HashSet<int>();
					do
					{
						visited.Add(reference.Index);
						target = writer[reference.Index];
						reference = target.FindLinkedTarget();
					}
					while (reference != null && reference.Index >= 0 && reference.Index < writer.Count && !visited.Contains(reference.Index));
					ResolvedKinds[i] = target.Kind;
				}
			}
		}
		// An index past the end yields Unknown, and so does every index when no array-formula item
		// exists.
		if (index < ResolvedKinds.Length)
		{
			return ResolvedKinds[index];
		}
		return BorderKind2.Unknown;
	}

	internal IntegerCell FindLinkedTarget()
	{
		foreach (CellBase item in Items)
		{
			if (item.GetKind() == ValueKind3.Integer)
			{
				return (IntegerCell)item;
			}
		}
		return null;
	}

	internal void CopyFrom(SheetViewState2 source, CopyOptions options)
	{
		Title = source.Title;
		Caption = source.Caption;
		Tag = source.Tag;
		name = source.name;
		Kind = source.Kind;
		// When the source has no item list, the current list is kept; ResolvedKinds is never
		// copied.
		if (source.Items != null)
		{
			Items = new List<CellBase>();
			foreach (CellBase item in source.Items)
			{
				Items.Add(item.Clone());
			}
		}
	}
}
