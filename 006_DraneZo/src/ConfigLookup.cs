/// <summary>
/// Looks up two fixed keys in the parent node's collection, captured once at construction. One
/// returns the matching entry as a labelled value, the other wraps it in a LookupWrapper, and
/// either returns null when its key is absent.
/// </summary>
internal sealed class ConfigLookup : LookupBase
{
	private IDocumentCollection entries;

	public ConfigLookup(IStyledNode node)
		: base((IObjectNode)node, node.GetWeight(), node.GetZIndex())
	{
		entries = GetParentNode().AsCollection();
	}

	public ILabelledValue FindEntry()
	{
		if (entries.ContainsKey(StringTable.Get(-1184235582)))
		{
			return entries[StringTable.Get(-1184235582)].AsLabelledValue();
		}
		return null;
	}

	public LookupWrapper FindWrapper()
	{
		if (entries.ContainsKey(StringTable.Get(-1184114302)))
		{
			return new LookupWrapper(entries[StringTable.Get(-1184114302)].AsCollection());
		}
		return null;
	}
}
