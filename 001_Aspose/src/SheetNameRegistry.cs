/*
 * Extends a workbook's ReferenceTable with entries added while sheets are read. Indexes below
 * baseCount go to the table, and higher ones go to the local entries list at index minus
 * baseCount. Name lookups check the table first, then nameIndex, which maps a text to its global
 * index. Formula texts are always appended as new FontStyleRule entries, and Attach can later fold
 * such a rule onto a matching one. referenceCount rises on most additions and on Convert hits,
 * falls in Remove and Assign for non-table items, and is added to the table's Flags.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Aspose.Cells;

internal sealed class SheetNameRegistry : IAttachable, IItemCollection
{
	private readonly SheetReaderContext context;

	private readonly ReferenceTable referenceTable;

	/// <summary>
	/// The fixed split point between table items and local entries, taken from the table size at
	/// construction.
	/// </summary>
	private readonly int baseCount;

	/// <summary>
	/// True when no sheet of type Worksheet uses MemorySetting.Normal, which includes the case
	/// where there are no worksheets at all.
	/// </summary>
	private readonly bool allSheetsOptimized;

	private readonly Hashtable nameIndex = new Hashtable();

	private readonly ArrayList entries = new ArrayList();

	private uint referenceCount;

	internal SheetNameRegistry(SheetReaderContext context)
	{
		this.context = context;
		referenceTable = (ReferenceTable)context.workbookContext.workbook.Worksheets.referenceTable;
		baseCount = referenceTable.Index();
		bool flag = true;
		foreach (Worksheet item in context.worksheets)
		{
			if (item.Type == SheetType.Worksheet && item.Cells.MemorySetting == MemorySetting.Normal)
			{
				flag = false;
			}
		}
		allSheetsOptimized = flag;
	}

	public IItemCollection Clone()
	{
		throw new CellsException(ExceptionType.InvalidData, StringTable.Get(-300947726));
	}

	internal bool HasRecords()
	{
		return referenceCount != 0;
	}

	/// <summary>
	/// For example, with baseCount 5, index 7 returns entries[2].
	/// </summary>
	public CellText GetItem(int index)
	{
		if (index < baseCount)
		{
			return referenceTable.GetItem(index);
		}
		return (CellText)entries[index - baseCount];
	}

	public string GetLabel(int index)
	{
		if (index < baseCount)
		{
			return referenceTable.GetLabel(index);
		}
		return ((CellText)entries[index - baseCount]).Text;
	}

	public CellText FindByName(string name)
	{
		CellText result;
		if ((result = referenceTable.FindByName(name)) != null)
		{
			return result;
		}
		object obj = nameIndex[name];
		if (obj != null)
		{
			// nameIndex stores global indexes, so baseCount is subtracted to reach the list
			// position.
			return (CellText)entries[(int)obj - baseCount];
		}
		return null;
	}

	public CellText Describe(CellText text)
	{
		if (text.IsFormula())
		{
			return null;
		}
		return FindByName(text.Text);
	}

	/// <summary>
	/// Looks for another formula entry whose style matches rule. On the first match, rule takes
	/// over that entry's index. If rule was the last entry in the list, it is removed first so the
	/// list does not hold both.
	/// </summary>
	public void Attach(FontStyleRule rule)
	{
		foreach (object item in entries)
		{
			if (!((CellText)item).IsFormula() || item == rule || !rule.MatchesStyle((FontStyleRule)item))
			{
				continue;
			}
			if (rule.Extra - baseCount == entries.Count - 1)
			{
				entries.RemoveAt(rule.Extra - baseCount);
			}
			rule.Extra = ((FontStyleRule)item).Extra;
			break;
		}
	}

	public CellText Find(CellText text)
	{
		// A formula text always gets a new rule at the next global index, with no duplicate check.
		// For example, baseCount 5 with 2 entries gives index 7.
		if (text.IsFormula())
		{
			referenceCount++;
			FontStyleRule rule = new FontStyleRule((CellData2)text);
			rule.Extra = baseCount + entries.Count;
			entries.Add(rule);
			return rule;
		}
		// Plain text that already exists reuses that entry's index and does not raise
		// referenceCount.
		CellText found = FindByName(text.Text);
		if (found != null)
		{
			text.Extra = found.Extra;
			return found;
		}
		AddEntry(text);
		return text;
	}

	public void Store(CellText text)
	{
	}

	/// <summary>
	/// Unlike Find, a hit here raises referenceCount. A miss builds a CellText from the name and 1,
	/// then adds it.
	/// </summary>
	public CellText Convert(string name)
	{
		CellText found = FindByName(name);
		if (found != null)
		{
			referenceCount++;
			return found;
		}
		found = new CellText(name, 1);
		AddEntry(found);
		return found;
	}

	/// <summary>
	/// There are three cases. If all sheets are optimised, the text is stored, and it is indexed by
	/// name only when gathering is required. Otherwise, when gathering is required, it is both
	/// stored and indexed. Otherwise Extra becomes -1 and nothing is stored. Hashtable.Add throws
	/// on a duplicate key, so Find and Convert look the name up first.
	/// </summary>
	private void AddEntry(CellText text)
	{
		if (allSheetsOptimized)
		{
			referenceCount++;
			text.Extra = baseCount + entries.Count;
			entries.Add(text);
			if (context.RequiresGathering())
			{
				nameIndex.Add(text.Text, text.Extra);
			}
		}
		else if (context.RequiresGathering())
		{
			referenceCount++;
			text.Extra = baseCount + entries.Count;
			entries.Add(text);
			nameIndex.Add(text.Text, text.Extra);
		}
		else
		{
			text.Extra = -1;
		}
	}

	/// <summary>
	/// Count and Index both return the table size at construction plus the number of local entries.
	/// </summary>
	[SpecialName]
	public int Count()
	{
		return baseCount + entries.Count;
	}

	[SpecialName]
	public uint Flags()
	{
		return referenceTable.Flags() + referenceCount;
	}

	[SpecialName]
	public int Index()
	{
		return baseCount + entries.Count;
	}

	/// <summary>
	/// Always reports non-empty.
	/// </summary>
	[SpecialName]
	public bool IsEmpty()
	{
		return false;
	}

	/// <summary>
	/// An item whose Extra is from 0 to baseCount-1 is removed from the table. Anything else,
	/// including -1, only lowers referenceCount.
	/// </summary>
	public void Remove(CellText text)
	{
		if (text.Extra > -1 && text.Extra < baseCount)
		{
			referenceTable.Remove(text);
		}
		else
		{
			referenceCount--;
		}
	}

	/// <summary>
	/// Uses the same split as Remove, applied to a raw index.
	/// </summary>
	public void Assign(int index)
	{
		if (index > -1 && index < baseCount)
		{
			referenceTable.Assign(index);
		}
		else
		{
			referenceCount--;
		}
	}
}
