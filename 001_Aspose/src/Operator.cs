/*
 * Registered state of kind Operator holding named ListItem2 entries. On Close it inherits entries,
 * either from a parent Operator found by name or, when no parent is set, from a built-in default
 * set. Close runs at most once per instance and closes the parent first, so entries flow down a
 * whole chain of parents.
 */
using System.Collections;

#pragma warning disable 1591 // remove XML header warning
internal sealed class Operator : RegisteredState
{
	internal string ParentKey = string.Empty;

	/// <summary>
	/// Close compares this against the same string; any other value is the name of the parent to
	/// look up.
	/// </summary>
	internal string parentName = StringTable.Get(-301244134);

	internal Hashtable Entries = new Hashtable();

	internal ArrayList Items = new ArrayList();

	internal ArrayList PendingItems = new ArrayList();

	internal Operator()
		: base(ItemKind.Operator)
	{
	}

	internal override void Close(Context3 c)
	{
		if (!Closed)
		{
			if (parentName != StringTable.Get(-301244134))
			{
				Operator parent = (Operator)Lookup(parentName);
				parent.Close(c);
				// An operator with no entries of its own inherits with overwriting allowed. One
				// that has entries passes true, so its own entries win.
				if (Entries.Count == 0)
				{
					Close(parent, false);
				}
				else
				{
					Close(parent, true);
				}
			}
			else
			{
				Operator defaults = CreateDefaults();
				if (Entries.Count == 0)
				{
					Close(defaults, false);
				}
				else
				{
					Close(defaults, true);
				}
			}
			Closed = true;
		}
	}

	/// <summary>
	/// Builds a fresh operator with six fixed entries and marks it closed, so calling Close on it
	/// does nothing.
	/// </summary>
	internal static Operator CreateDefaults()
	{
		Operator result = new Operator();
		result.parentName = string.Empty;
		result.Closed = true;
		ListItem2 item = new ListItem2();
		item.Name = StringTable.Get(-301208695);
		item.Description = StringTable.Get(-301362082);
		item.Label = StringTable.Get(-301252980);
		result.Entries[StringTable.Get(-301208695)] = item;
		item = new ListItem2();
		item.Name = StringTable.Get(-301208699);
		item.Description = StringTable.Get(-301362082);
		item.Label = StringTable.Get(-301252980);
		result.Entries[StringTable.Get(-301208699)] = item;
		item = new ListItem2();
		item.Name = StringTable.Get(-301351487);
		item.Description = StringTable.Get(-301360138);
		result.Entries[StringTable.Get(-301351487)] = item;
		item = new ListItem2();
		item.Name = StringTable.Get(-301244146);
		item.Description = StringTable.Get(-301244156);
		result.Entries[StringTable.Get(-301244146)] = item;
		item = new ListItem2();
		item.Name = StringTable.Get(-301244042);
		item.Description = StringTable.Get(-301244057);
		result.Entries[StringTable.Get(-301244042)] = item;
		item = new ListItem2();
		item.Name = StringTable.Get(-301244077);
		item.Description = StringTable.Get(-301353503);
		result.Entries[StringTable.Get(-301244077)] = item;
		return result;
	}

	internal override void Close(RegisteredState c, bool e)
	{
		if (c != null && c.State == ItemKind.Operator)
		{
			Operator other = c as Operator;
			if (other != null)
			{
				IDictionaryEnumerator enumerator = other.Entries.GetEnumerator();
				while (enumerator.MoveNext())
				{
					ListItem2 item = (ListItem2)enumerator.Value;
					// An existing name is overwritten from the inherited item only when e is
					// false. A missing name gets a new ListItem2 copied from the inherited one,
					// not the inherited object itself.
					if (Entries.ContainsKey(item.Name))
					{
						if (!e)
						{
							((ListItem2)Entries[item.Name]).CopyFrom(item);
						}
					}
					else
					{
						ListItem2 copy = new ListItem2();
						copy.CopyFrom(item);
						Entries[item.Name] = copy;
					}
				}
			}
		}
	}

	internal override void CopyFrom(RegisteredState c)
	{
		_ = c != null && c.State == ItemKind.Operator;
	}
}
#pragma warning restore 1591 // restore XML header warning
