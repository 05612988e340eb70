/*
 * Groups records and nested groups, and flattens them into one cached list that Close iterates.
 * Close reads flattened, so Flatten must run first.
 */
using System.Collections;

internal sealed class RecordGroup2 : RegisteredState
{
	internal string label = string.Empty;

	internal string caption = string.Empty;

	internal string note = string.Empty;

	internal ArrayList childRecords = new ArrayList();

	internal ArrayList childGroups = new ArrayList();

	internal ArrayList pendingUpdates = new ArrayList();

	internal ArrayList attachments = new ArrayList();

	internal ArrayList references = new ArrayList();

	internal ArrayList flattened;

	internal RecordGroup2()
		: base(ItemKind.RecordGroup)
	{
	}

	internal override void Close(Context3 A_0)
	{
		if (Closed)
		{
			return;
		}
		foreach (object item in flattened)
		{
			((FormulaCompiler2)item).Close(A_0);
		}
		Closed = true;
	}

	internal void Flatten()
	{
		// Flattening happens only once; later calls keep the cached list.
		if (flattened != null)
		{
			return;
		}
		flattened = new ArrayList();
		foreach (FormulaCompiler2 record in childRecords)
		{
			flattened.Add(record);
		}
		foreach (RecordGroup2 group in childGroups)
		{
			// Each child group flattens recursively before its records are added, giving this
			// group's own records first and then each subgroup's in order.
			group.Flatten();
			foreach (FormulaCompiler2 nested in group.flattened)
			{
				flattened.Add(nested);
			}
		}
		// Pending links run their bbnv only on the first, non-cached Flatten.
		foreach (Link link in pendingUpdates)
		{
			link.bbnv();
		}
	}
}
