/// <summary>
/// Builds a tree of id/name/text entries from a flat sequence ordered by level, then writes it
/// under a wrapper element that carries the page ID.
/// </summary>
sealed class SortedEntryWriter
{
	private LinkedEntry root;
	private LinkedEntry current;
	private int pageId;

	public SortedEntryWriter(int pageId)
	{
		root = new LinkedEntry(-1, StringTable.GetString2(-231427365), "");
		current = root;
		this.pageId = pageId;
	}

	/// <summary>
	/// Skips negative IDs and empty n or u. A deeper entry becomes a child of the last one, a
	/// shallower one climbs to the first ancestor with a lower level, and an equal one becomes its
	/// sibling. Example: after levels 1, 2, 2, both level-2 entries sit under the level-1 entry.
	/// </summary>
	public void Add(int id, string n, string u)
	{
		if (id < 0)
		{
			return;
		}
		if (!DataConversionHelper.HasContent(n))
		{
			return;
		}
		if (!DataConversionHelper.HasContent(u))
		{
			return;
		}
		LinkedEntry entry = new LinkedEntry(id, n, u);
		if (entry.GetLevel() > current.GetLevel())
		{
			current.AddChild(entry);
		}
		else if (entry.GetLevel() < current.GetLevel())
		{
			while (current.GetLevel() >= entry.GetLevel())
			{
				current = current.GetParent();
			}
			current.AddChild(entry);
		}
		else
		{
			current.GetParent().AddChild(entry);
		}
		current = entry;
	}

	public void WriteTo(XmlDocumentWriter writer)
	{
		writer.WriteString(StringTable.GetString2(-231347444));
		writer.WriteNamedAttribute(StringTable.GetString2(-231347453), pageId.ToString());
		root.WriteTo(writer);
		writer.EndElement();
	}
}
