/*
 * Presents a ReferenceTable taken from the workbook's worksheets as one indexed list. Indices
 * below a base count fixed at construction go to that table, the next ones go to locally added
 * rules, and any index past those returns a single shared scratch item. Find appends a
 * FontStyleRule for formula items and numbers it with the next index. Attach later folds a rule
 * into an earlier one that has the same style. Non-formula lookups only overwrite the scratch
 * item, so each call replaces what the previous call left there.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

internal sealed class CellListView : IAttachable, IItemCollection
{
	internal CellListView(WorksheetRefRemapper remapper)
	{
		this.baseTable = remapper.Workbook.Worksheets.References;
		// The count is captured once, so if the base table grows later, its new entries are not
		// reachable through the base range.
		this.baseCount = this.baseTable.Index();
		this.pendingItem = new CellText(string.Empty, 1);
		CellText cellText = this.pendingItem;
		// An Extra of -1 marks the scratch item as not belonging to any index.
		cellText.Extra = -1;
	}

	public IItemCollection Clone()
	{
		throw new global::Aspose.Cells.CellsException(global::Aspose.Cells.ExceptionType.InvalidData, StringTable.GetString(-300947726));
	}

	public CellText GetItem(int index)
	{
		if (index > -1 && index < this.baseCount)
		{
			return this.baseTable.GetItem(index);
		}
		// An index at or past baseCount is shifted into the added-item range: with baseCount 5,
		// index 6 reads addedItems[1].
		index -= this.baseCount;
		if (index < this.addedItems.Count)
		{
			return (CellText)this.addedItems[index];
		}
		return this.pendingItem;
	}

	public string GetLabel(int index)
	{
		if (index > -1 && index < this.baseCount)
		{
			return this.baseTable.GetLabel(index);
		}
		index -= this.baseCount;
		if (index < this.addedItems.Count)
		{
			return ((CellText)this.addedItems[index]).Text;
		}
		return this.pendingItem.Text;
	}

	public CellText FindByName(string name)
	{
		CellText cellText = this.baseTable.FindByName(name);
		if (cellText != null)
		{
			return cellText;
		}
		return null;
	}

	public CellText Describe(CellText item)
	{
		// The base table is consulted first. A non-formula item missing there comes back as the
		// overwritten scratch item, and a formula item missing there yields null.
		CellText cellText = this.baseTable.Describe(item);
		if (cellText != null)
		{
			return cellText;
		}
		if (!item.IsFormula())
		{
			return this.Convert(item.Text);
		}
		return null;
	}

	public void Attach(FontStyleRule rule)
	{
		foreach (object obj in this.addedItems)
		{
			FontStyleRule fontStyleRule = (FontStyleRule)obj;
			// The loop looks for the first earlier rule whose style matches this one.
			if (rule != fontStyleRule && rule.MatchesStyle(fontStyleRule))
			{
				// The new rule is dropped only if it is the most recently added entry. For
				// example, with baseCount 5 and rules numbered 5 and 6, rule 6 matches 6 == 5+2-1
				// and is removed at index 1, then takes Extra 5.
				if (rule.Extra == this.baseCount + this.addedItems.Count - 1)
				{
					this.addedItems.RemoveAt(rule.Extra - this.baseCount);
				}
				rule.Extra = fontStyleRule.Extra;
				// The break follows any removal at once, so the foreach never advances over the
				// changed list, which would otherwise throw.
				break;
			}
		}
	}

	public CellText Find(CellText item)
	{
		if (!item.IsFormula())
		{
			// Non-formula items only refresh the scratch item, and the caller gets its own item
			// back unchanged.
			this.Convert(item.Text);
			return item;
		}
		FontStyleRule fontStyleRule = new FontStyleRule(item);
		// The new rule's Extra is the index it will occupy, which equals Count before the Add.
		fontStyleRule.Extra = this.baseCount + this.addedItems.Count;
		this.addedItems.Add(fontStyleRule);
		this.pendingItem.Text = item.Text;
		// The scratch item keeps the original item's Extra, not the index just assigned to the
		// rule.
		this.pendingItem.Extra = item.Extra;
		return fontStyleRule;
	}

	public void Store(CellText item)
	{
	}

	public CellText Convert(string text)
	{
		this.pendingItem.Extra = -1;
		this.pendingItem.Text = text;
		return this.pendingItem;
	}

	[SpecialName]
	public int Count()
	{
		return this.baseCount + this.addedItems.Count;
	}

	[SpecialName]
	public uint Flags()
	{
		return this.baseTable.Flags() + (uint)this.addedItems.Count;
	}

	[SpecialName]
	public int Index()
	{
		return this.baseCount + this.addedItems.Count;
	}

	[SpecialName]
	public bool IsEmpty()
	{
		return false;
	}

	public void Remove(CellText item)
	{
		// Only items in the base range are forwarded, and removing an added rule has no effect
		// here.
		if (item.Extra > -1 && item.Extra < this.baseCount)
		{
			this.baseTable.Remove(item);
		}
	}

	public void Assign(int index)
	{
		if (index > -1 && index < this.baseCount)
		{
			this.baseTable.Assign(index);
		}
	}

	private readonly ReferenceTable baseTable;

	private readonly int baseCount;

	private readonly ArrayList addedItems = new ArrayList();

	private CellText pendingItem;
}
