/*
 * Keeps up to five integer lists keyed by SymbolKind, behind paired accessors that each map to one
 * fixed kind. It sits on a CellValue2 created with fixed kinds and the given code.
 */
using System.Collections.Generic;

internal sealed class PageIndexMap : CellValue2
{

	private Dictionary<SymbolKind, List<int>> lists = new Dictionary<SymbolKind, List<int>>();

	internal PageIndexMap(byte code) : base(ElementKind4.gqyg, TokenKind3.Annotation, code) {}

	internal List<int> GetPrimary()
	{
		return FindList(SymbolKind.DrawBox);
	}
	internal void SetPrimary(List<int> values)
	{
		StoreList(SymbolKind.DrawBox, values);
	}
	internal List<int> GetSecondary()
	{
		return FindList(SymbolKind.DrawLine);
	}
	internal void SetSecondary(List<int> values)
	{
		StoreList(SymbolKind.DrawLine, values);
	}
	internal List<int> GetTertiary()
	{
		return FindList(SymbolKind.DrawCircle);
	}
	internal void SetTertiary(List<int> values)
	{
		StoreList(SymbolKind.DrawCircle, values);
	}
	internal List<int> GetQuaternary()
	{
		return FindList(SymbolKind.DrawPath);
	}
	internal void SetQuaternary(List<int> values)
	{
		StoreList(SymbolKind.DrawPath, values);
	}
	internal List<int> GetQuinary()
	{
		return FindList(SymbolKind.DrawPolygon);
	}
	internal void SetQuinary(List<int> values)
	{
		StoreList(SymbolKind.DrawPolygon, values);
	}
	internal List<int> FindList(SymbolKind kind)
	{
		List<int> found;
		// An absent kind yields null rather than an empty list, and the stored list itself is
		// returned, so edits to it change the map's contents.
		if (lists.TryGetValue(kind, out found) != false)
		{
			return found;
		}
		return null;
	}

	internal void StoreList(SymbolKind kind, List<int> values)
	{
		// Passing null removes the kind, so null is never stored as a value.
		if (values != null)
		{
			lists[kind] = values;
			return;
		}
		if (!lists.ContainsKey(kind))
		{
			return;
		}
		lists.Remove(kind);
	}

	internal override void ClearAll()
	{
		lists.Clear();
	}
}
