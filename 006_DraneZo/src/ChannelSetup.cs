/// <summary>
/// Builds one aays entry per item in the document value table's font cache. When a writer is given,
/// each entry is paired with the PackedStreamRecord whose version equals its index. The caption,
/// tag and URI on a WhintProperties are then taken from the font entries at the indices the
/// document settings name. FormatLabel and GetRules read the entries, so Initialize must run first.
/// </summary>
internal sealed class ChannelSetup : IStyleCatalog
{
	private WhintProperties properties;

	private aays[] entries;

	internal void Initialize(Document8 document)
	{
		Initialize(document, null);
	}

	internal void Initialize(Document8 document, PackageWriter writer)
	{
		ValueTable table = document.eaqj().dwjb();
		entries = new aays[table.FontCache.ajoa().Count];
		for (int i = 0; i < table.FontCache.ajoa().Count; i++)
		{
			entries[i] = new aays();
			PackedStreamRecord record = null;
			if (writer != null)
			{
				// If several records share the index as version, the last one wins.
				foreach (PackedStreamRecord candidate in table.GetResources().ekwl())
				{
					if (candidate.GetVersion() == i)
					{
						record = candidate;
					}
				}
			}
			entries[i].gxlz(table.FontCache.ajoa()[i], writer, record);
		}
		properties = new WhintProperties();
		// With no fonts, properties stays empty and the settings indices are never read.
		if (table.FontCache.ajoa().Count == 0)
		{
			return;
		}
		afi settings = document.eaqa().edkz().evok();
		FontEntry captionEntry;
		if ((captionEntry = table.FontCache.ajoa()[(int)settings.ajug().dwwv()]) != null)
		{
			properties.SetCaption(captionEntry.bxdc());
		}
		FontEntry tagEntry;
		if ((tagEntry = table.FontCache.ajoa()[(int)settings.ajug().dwwx()]) != null)
		{
			properties.SetTag(tagEntry.bxdc());
		}
		FontEntry uriEntry;
		if ((uriEntry = table.FontCache.ajoa()[(int)settings.ajug().dwwz()]) != null)
		{
			properties.SetUri(uriEntry.bxdc());
		}
	}

	internal string FormatLabel(string name)
	{
		aays[] array = entries;
		foreach (aays entry in array)
		{
			if (entry.gxlv() == name)
			{
				if (entry.gxlx() == null)
				{
					return name;
				}
				// Yields "name,extra" when the entry has an extra value; an empty string is
				// returned when no entry matches.
				return string.Format("{0},{1}", name, entry.gxlx());
			}
		}
		return string.Empty;
	}

	public NameValuePair2[] GetSheets()
	{
		return new NameValuePair2[0];
	}

	public ChildNode2[] GetRules()
	{
		System.Collections.Generic.List<ChildNode2> list = new System.Collections.Generic.List<ChildNode2>();
		aays[] array = entries;
		foreach (aays entry in array)
		{
			// Each entry is wrapped with the theme relationship type URI.
			list.Add(new ChildNode2("http://schemas.openxmlformats.org/officeDocument/2006/relationships/theme", entry));
		}
		return list.ToArray();
	}
}
