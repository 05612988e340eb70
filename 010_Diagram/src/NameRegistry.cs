using System;
using System.Collections;

internal sealed class NameRegistry
{
	internal string keyPrefix = null;
	internal string keySuffix = null;
	internal ArrayList entries = new ArrayList();
	internal Hashtable contentsByKey = new Hashtable();
	internal Hashtable idsByKey = new Hashtable();
	internal ArrayList extras = new ArrayList();

	internal NameRegistry()
	{
	}

	/// <param name="data"> data to resolve </param>
	/// <returns> always null </returns>
	internal string ResolveBytes(byte[] data)
	{
		if (data == null || data.Length == 0)
		{
			return null;
		}
		return null;
	}

	/// <summary>
	/// Adds a new link target under the next free identifier.
	/// </summary>
	/// <returns> String identifier prefix+Num </returns>
	internal string Register(string target, string type, string mode)
	{
		// Identifiers are a fixed prefix plus a number one above the largest seen.
		string id = StringTable.GetString2(-231451488) + NextNumber();
		LinkTarget link = new LinkTarget(id, target, type, mode);
		entries.Add(link);
		return id;
	}

	/// <returns> int next identifier number </returns>
	private int NextNumber()
	{
	    int index;
	    // Starts at the entry count so numbering still advances when no alias parses.
	    int max = entries.Count;
	    {
		    int number;
		    int count = entries.Count;
		    for (index = 0; index < count; index++)
		    {
			    LinkTarget link = (LinkTarget) entries[index];
			    try
			    {
				    // Skips the first three characters of the alias; aliases that fail to parse
				    // are ignored.
				    number = ValueFormatter.ParseIntStrict(link.Alias.Substring(3));
				    if (number > max)
				    {
					    max = number;
				    }
			    }
			    catch (Exception)
			    {
				    // ignore it
			    }
		    }
	    }
	    return max + 1;
	}
}
