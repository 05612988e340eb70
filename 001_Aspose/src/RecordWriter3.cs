/*
 * Holds a package's header and its lists of parts, items, groups and tables. Close runs its steps
 * once and pushes the context into each of them. Flatten builds one lazily cached list of items.
 */
using System.Collections;

internal sealed class RecordWriter3 : RegisteredState
{
	internal HandlerRegistry Header;

	internal string Name = string.Empty;

	internal ArrayList ExtraParts = new ArrayList();

	internal ArrayList Items = new ArrayList();

	internal ArrayList Groups = new ArrayList();

	internal ArrayList Tables = new ArrayList();

	internal ArrayList Reserved = new ArrayList();

	internal ArrayList Others = new ArrayList();

	internal ArrayList Flattened;

	internal RecordWriter3()
		: base(ItemKind.Package)
	{
	}

	/// <summary>
	/// The Closed guard makes repeated calls do nothing. Header must be set first, or the call
	/// throws. Reserved and Others are not visited.
	/// </summary>
	internal override void Close(Context3 c)
	{
		if (!Closed)
		{
			Header.ApplyAll(c);
			// Each untyped ArrayList is cast element by element, so an entry of the wrong type
			// throws here.
			foreach (ChartFormat3 item in ExtraParts)
			{
				item.Close(c);
			}
			foreach (FormulaCompiler2 item2 in Items)
			{
				item2.Close(c);
			}
			foreach (RecordGroup2 item3 in Groups)
			{
				item3.Close(c);
			}
			foreach (Link item4 in Tables)
			{
				item4.mxt(c);
			}
			Closed = true;
		}
	}

	/// <summary>
	/// Flattened stays null until the first call, and later calls reuse it.
	/// </summary>
	internal void Flatten()
	{
		if (Flattened == null)
		{
			Flattened = new ArrayList();
			foreach (FormulaCompiler2 item in Items)
			{
				Flattened.Add(item);
			}
			foreach (RecordGroup2 item2 in Groups)
			{
				// Each group is flattened before its flattened list is read, and its items go
				// after the direct Items.
				item2.Flatten();
				foreach (FormulaCompiler2 item3 in item2.flattened)
				{
					Flattened.Add(item3);
				}
			}
			foreach (Link item4 in Tables)
			{
				item4.bbnv();
			}
		}
	}
}
