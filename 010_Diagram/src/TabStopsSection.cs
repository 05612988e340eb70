/*
 * Tab-stops record with base code 29. After reading, it resolves each tab's position, alignment
 * and leader formulas against the inherited tab that has the same IX, or against null when there
 * is none.
 */
using Aspose.Diagram;

internal sealed class TabStopsSection : TabStopsRecord
{
	public TabStopsSection(DocumentContext2 context, TabCollection tabs, BlockSegment segment) : base(context, tabs, segment, 29)
	{
	}

	protected override void OnEndRead()
	{
		if (base.Tabs().Count == 0)
		{
			return;
		}
		// The per-tab bits start at bit 1 of byte 28, and each tab's group is shifted down by
		// index*3. For example, tab 2 reads bits 6 to 8 of this value, and its field slots are 8,
		// 7 and 9.
		int flags = base.GetData()[28] >> 1;
		TabCollection inheritedTabs = base.ResolveTabs();
		for (int index = 0; index < base.Tabs().Count; index++)
		{
			Tab tab = base.Tabs()[index];
			Tab inherited = (inheritedTabs != null) ? inheritedTabs.GetTab(tab.IX) : null;
			base.ResolveUnitFormula(tab.Position.Ufe, (inherited != null) ? inherited.Position.Ufe : null, 2 + index * 3, flags >> index * 3, 1);
			base.ResolveUnitFormula(tab.Alignment.Ufe, (inherited != null) ? inherited.Alignment.Ufe : null, 1 + index * 3, flags >> index * 3, 2);
			base.ResolveUnitFormula(tab.Leader.Ufe, (inherited != null) ? inherited.Leader.Ufe : null, 3 + index * 3, flags >> index * 3, 4);
		}
	}
}
