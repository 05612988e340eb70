using System.Collections.Generic;

/// <summary>
/// Keeps an initial caption until Resolve receives its own name and a non-null handler list. It
/// then takes the caption from the first or last handler, as useFirst says, and stores it through
/// inherited calls. When a ConstantTable was given, it also derives one value from that table.
/// After this, Resolve does nothing.
/// </summary>
internal sealed class NameResolver3 : IAttributeWriter2, IResourceTarget
{
	private bool resolved;

	private string name;

	private string caption;

	private bool useFirst;

	private ConstantTable table;

	public static bool EnabledByDefault = true;

	public static bool DisabledByDefault = false;

	public NameResolver3(string name, ConstantTable table, bool useFirst)
	{
		this.name = name;
		this.table = table;
		caption = StringTable5.Lookup(-844750919);
		this.useFirst = useFirst;
	}

	public string[] GetAliases()
	{
		string[] array = new string[1];
		array[0] = name;
		return array;
	}

	public override string GetCaption()
	{
		string result = caption;
		return result;
	}

	public void Resolve(string targetName, List<Handler3> handlers)
	{
		// A name mismatch or a null list leaves the object unresolved, so a later call can still
		// resolve it.
		if (resolved || !name.Equals(targetName) || handlers == null)
		{
			return;
		}
		resolved = true;
		// An empty list throws, because index 0 or -1 is out of range; with three handlers and
		// useFirst false, index 2 is used.
		int index = (useFirst ? 0 : (handlers.Count - 1));
		Handler3 handler = handlers[index];
		fzfp();
		caption = handler.duyw();
		fzfq(caption, 0, anuv());
		if (table != null)
		{
			epsw(table.gndw(caption) - anup());
			table = null;
		}
	}

	public bool IsResolved()
	{
		bool result = resolved;
		return result;
	}

	public override bool IsSupported(double value, int first, int second)
	{
		return true;
	}

	public override List<MatchBranch> AppendEntries(List<MatchBranch> entries)
	{
		int[] iDs = new int[1] { anuv() };
		entries.Add(new MatchBranch(this, iDs));
		return entries;
	}
}
