/*
 * Registers the fixed members of a script-visible type, then at name collection adds one
 * read-write attribute for each child item that has a non-empty name. Each derived key is a fixed
 * prefix plus the item's name. The key is skipped when source.fgxt() already contains it, or when
 * the shared names dictionary shows it was already registered. The base collection runs after
 * these keys have been added.
 */
using System.Collections.Generic;

internal sealed class NameCollector : gwf
{
	/// <summary>
	/// Four names go through atsz and the rest through atta. Every atta entry is read-write except
	/// the last, which is read-only.
	/// </summary>
	public override void RegisterMembers()
	{
		atsz(StringTable.fqxy(-1519379105));
		atsz(StringTable.fqxy(-1519379125));
		atsz(StringTable.fqxy(-1519379077));
		atsz(StringTable.fqxy(-1519379050));
		atta(StringTable.fqxy(-1519630189), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519624360), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520113166), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519630119), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520391319), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519629455), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519630537), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625071), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625084), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625079), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625038), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625049), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519738432), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625335), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520117159), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520043891), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1519625317), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520412065), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520392836), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520391216), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520391217), AttributeKind.ReadWrite);
		atta(StringTable.fqxy(-1520390608), AttributeKind.Read);
	}

	protected override void CollectNames(vhv source, Dictionary<string, bool> names)
	{
		foreach (vhv item in source.fcdc().ccoy())
		{
			// Items with a null or empty name produce no key.
			if (string.IsNullOrEmpty(item.fccy()))
			{
				continue;
			}
			// For example, an item named "price" yields the prefix followed by "price".
			string key = StringTable.fqxy(-1520383804) + item.fccy();
			// Keys already present in the source's own map are left to it and are not registered
			// again here.
			if (source.fgxt().ContainsKey(key))
			{
				continue;
			}
			// The names dictionary persists across items, so two items with the same name register
			// only once.
			if (!names.ContainsKey(key))
			{
				atta(key, AttributeKind.ReadWrite);
				names.Add(key, true);
			}
		}
		// The base method runs only after all derived keys are in names.
		base.CollectNames(source, names);
	}
}
