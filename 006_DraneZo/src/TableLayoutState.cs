/*
 * Layout state built from eight values read out of a ChainedScope: a document, five InternedKey
 * ids, a CellBox and a numeric borders value. Create builds a candidate and returns whatever the
 * shared ObjectPool's Intern gives back. Equals and the cached ComputeHash both cover all eight
 * fields. BuildRules turns the padding-side, span-kind and column ids, plus the names of the
 * document's blend results, into rules through a DocumentHandle.
 */
using System.Collections.Generic;

internal sealed class TableLayoutState
{
	private Document10 document;

	private InternedKey pageIndex;

	private InternedKey rowIndex;

	private InternedKey spanKind;

	private InternedKey columnIndex;

	private InternedKey paddingSide;

	public CellBox Formatting;

	public INumericValue2 Borders;

	/// <summary>
	/// -1 means the hash hasn't been computed yet, so a hash that really equals -1 is recomputed on
	/// every call.
	/// </summary>
	private int cachedHash = -1;

	private static ObjectPool pool = new ObjectPool();

	private TableLayoutState(Document10 document, InternedKey pageIndex, InternedKey rowIndex, InternedKey spanKind, InternedKey columnIndex, InternedKey paddingSide, CellBox formatting, INumericValue2 borders)
	{
		this.document = document;
		this.pageIndex = pageIndex;
		this.rowIndex = rowIndex;
		this.spanKind = spanKind;
		this.columnIndex = columnIndex;
		this.paddingSide = paddingSide;
		Formatting = formatting;
		Borders = borders;
	}

	public static TableLayoutState Create(ChainedScope scope)
	{
		Document10 document = (Document10)scope.Lookup(101);
		InternedKey pageIndex = (InternedKey)scope.Lookup(102);
		InternedKey rowIndex = (InternedKey)scope.Lookup(105);
		InternedKey spanKind = (InternedKey)scope.Lookup(106);
		InternedKey columnIndex = (InternedKey)scope.Lookup(107);
		InternedKey paddingSide = (InternedKey)scope.Lookup(108);
		// Scope slots 101 to 108 supply the fields. Slots 103 and 104 are converted with ToCellBox
		// and ToNumericValue rather than cast.
		INumericValue2 borders = scope.Lookup(104).ToNumericValue();
		CellBox formatting = scope.Lookup(103).ToCellBox();
		return (TableLayoutState)pool.Intern(new TableLayoutState(document, pageIndex, rowIndex, spanKind, columnIndex, paddingSide, formatting, borders));
	}

	private string[] GetNames()
	{
		// Copies each blend result's name, in list order, into an array of the same length.
		List<IBlendResult> list = document.GetBlendResults();
		string[] array = new string[list.Count];
		int i = 0;
		int count = list.Count;
		while (i < count)
		{
			array[i] = list[i].GetName();
			i++;
		}
		return array;
	}

	public string GetPrimaryName()
	{
		return document.BlendResults[0].GetName();
	}

	public int GetPageIndex()
	{
		return pageIndex.GetId();
	}

	public int GetRowIndex()
	{
		return rowIndex.GetId();
	}

	public int GetSpanKind()
	{
		return spanKind.GetId();
	}

	public int GetColumnIndex()
	{
		return columnIndex.GetId();
	}

	public int GetPaddingSide()
	{
		return paddingSide.GetId();
	}

	public CellBox GetFormatting()
	{
		return Formatting;
	}

	public INumericValue2 GetBorders()
	{
		return Borders;
	}

	public CacheKey3[] BuildRules(DocumentHandle handle)
	{
		int priority;
		// Padding-side ids map to priorities in steps of 100, from 100 to 900. Any other id gets
		// 400, the same as PR_PADDING_BEFORE.
		switch ((PropertyId)paddingSide.GetId())
		{
		case PropertyId.PR_OVERFLOW:
			priority = 100;
			break;
		case PropertyId.PR_PADDING:
			priority = 200;
			break;
		case PropertyId.PR_PADDING_AFTER:
			priority = 300;
			break;
		case PropertyId.PR_PADDING_BEFORE:
			priority = 400;
			break;
		case PropertyId.PR_PADDING_BOTTOM:
			priority = 500;
			break;
		case PropertyId.PR_PADDING_END:
			priority = 600;
			break;
		case PropertyId.PR_PADDING_LEFT:
			priority = 700;
			break;
		case PropertyId.PR_PADDING_RIGHT:
			priority = 800;
			break;
		case PropertyId.PR_PADDING_START:
			priority = 900;
			break;
		default:
			priority = 400;
			break;
		}
		string group;
		// The span-kind id chooses the rule group, and an unmatched id falls back to
		// tdCellElement. For example, PR_NUMBER_ROWS_SPANNED with PR_PADDING_LEFT gives group
		// rowSpanEden with priority 700.
		switch ((PropertyId)spanKind.GetId())
		{
		case PropertyId.PR_NUMBER_COLUMNS_REPEATED:
			group = "cellElement";
			break;
		case PropertyId.PR_NUMBER_COLUMNS_SPANNED:
			group = "colSpanEden";
			break;
		case PropertyId.PR_NUMBER_ROWS_SPANNED:
			group = "rowSpanEden";
			break;
		default:
			group = "tdCellElement";
			break;
		}
		int column = columnIndex.GetId();
		return handle.CreateRules(GetNames(), group, priority, column);
	}

	public override bool Equals(object obj)
	{
		if (this == obj)
		{
			return true;
		}
		TableLayoutState other = obj as TableLayoutState;
		// After a reference check, all eight fields are compared with ObjectComparer, the same
		// fields the hash uses.
		return other != null && ObjectComparer.AreEqual(document, other.document) && ObjectComparer.AreEqual(pageIndex, other.pageIndex) && ObjectComparer.AreEqual(Formatting, other.Formatting) && ObjectComparer.AreEqual(Borders, other.Borders) && ObjectComparer.AreEqual(rowIndex, other.rowIndex) && ObjectComparer.AreEqual(spanKind, other.spanKind) && ObjectComparer.AreEqual(columnIndex, other.columnIndex) && ObjectComparer.AreEqual(paddingSide, other.paddingSide);
	}

	public int ComputeHash()
	{
		// Folds the eight fields in with the 17/37 multiply-add scheme and keeps the result.
		// Formatting and Borders are public fields, yet they feed this cached value.
		if (cachedHash == -1)
		{
			int hash = 17;
			hash = 37 * hash + ObjectComparer.GetHashCodeOf(Formatting);
			hash = 37 * hash + ObjectComparer.GetHashCodeOf(Borders);
			hash = 37 * hash + ObjectComparer.GetHashCodeOf(document);
			hash = 37 * hash + ObjectComparer.GetHashCodeOf(pageIndex);
			hash = 37 * hash + ObjectComparer.GetHashCodeOf(rowIndex);
			hash = 37 * hash + ObjectComparer.GetHashCodeOf(spanKind);
			hash = 37 * hash + ObjectComparer.GetHashCodeOf(columnIndex);
			hash = 37 * hash + ObjectComparer.GetHashCodeOf(paddingSide);
			cachedHash = hash;
		}
		return cachedHash;
	}
}
