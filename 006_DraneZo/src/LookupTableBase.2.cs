/*
 * Keeps two dictionaries, one from code to name and one from name to code, and writes both
 * together so that either can be looked up. Codes given as strings are parsed in base 8, so "17"
 * is stored as 15, and writes are skipped while isSelfSynchronizingBound is set. CopyFrom and
 * Clone copy both dictionaries, so later changes to a copy do not touch the source. Escaping and
 * normalizing are done per character through CharUtil, which is passed this table.
 */
using System.Collections.Generic;

/// <summary>
/// Two-sided map string-int
/// </summary>
internal class LookupTableBase : IStringTransform2
{
	protected Dictionary<int, string> intStringMap;
	protected Dictionary<string, int> stringIntMap;
    /// <summary>
    /// When this is true, Add and Set change nothing.
    /// </summary>
    private bool isSelfSynchronizingBound;

    /// <summary>
	/// Initializes a new instance of the <see cref="LookupTableBase"/> class.
	/// </summary>
	public LookupTableBase(bool isSelfSynchronizingBound)
	{
		this.intStringMap = new Dictionary<int, string>();
		this.stringIntMap = new Dictionary<string, int>();
	}

    /// <summary>
	/// Initializes a new instance of the <see cref="LookupTableBase"/> class.
	/// </summary>
	/// <param name="map">The map to copy.</param>
	public LookupTableBase(LookupTableBase map)
	{
		this.CopyFrom(map);
	}

    internal virtual ElementKind7 DefaultKind()
    {
        return default(ElementKind7);
    }

    public void CopyFrom(LookupTableBase map)
    {
        // New dictionaries are built from the source's contents, so the two tables do not share
        // storage.
        this.intStringMap = new Dictionary<int, string>(map.intStringMap);
        this.stringIntMap = new Dictionary<string, int>(map.stringIntMap);
    }

    public bool ContainsName(string key)
    {
        return this.stringIntMap.ContainsKey(key);
    }

    public bool ContainsCode(int index)
    {
        return this.intStringMap.ContainsKey(index);
    }

    public virtual string[] GetStringCollection()
	{
		var strings = new string[this.stringIntMap.Keys.Count];
		int i = 0;
		foreach (string str in stringIntMap.Keys)
		{
			strings[i++] = str;
		}

		return strings;
	}

    public virtual string GetName(int index)
    {
        string result;
        if (this.intStringMap.TryGetValue(index, out result))
        {
            return result;
        }
        // An unknown code gives an empty string, not null and not an exception.
        return string.Empty;
    }

    public virtual int GetIndex(string simpleString)
    {
		// An unknown name gives 0, which cannot be told apart from a name that is mapped to code
		// 0.
		int result = 0;
		this.stringIntMap.TryGetValue(simpleString, out result);
        return result;
    }

	public void Add(string str, string name)
	{
        // The MissingName marker is skipped; any other string must be octal, so "17" adds code 15,
        // while a non-octal string such as "9" makes Convert.ToInt32 throw FormatException.
        if (!this.isSelfSynchronizingBound && str != XmlNameDictionary.MissingName)
        {
            int value = System.Convert.ToInt32(str, 8);
			Add(value, name);
        }
	}

    /// <summary>
    /// Adds the mapping integer<->string.
    /// </summary>
    /// <param name="index">The code.</param>
    /// <param name="str">The name.</param>
    public void Add(int index, string str)
    {
        if (!this.isSelfSynchronizingBound)
        {
            // Both directions are overwritten; an old name for this code keeps its reverse entry,
            // which Set would remove.
            this.intStringMap[index] = str;
            this.stringIntMap[str] = index;
        }
    }

	public void Set(string str, string name)
	{
        if (!this.isSelfSynchronizingBound && str != XmlNameDictionary.MissingName)
        {
        	int value = System.Convert.ToInt32(str, 8);
			Set(value, name);
		}
    }

    /// <summary>
    /// Sets the mapping integer<->string, replacing an existing one.
    /// </summary>
    /// <param name="index">The code.</param>
    /// <param name="str">The name.</param>
    public void Set(int index, string str)
    {
        if (!this.isSelfSynchronizingBound)
        {
            // Example: with 5 mapped to "a", Set(5, "b") drops "a"->5 and 5->"a", then adds both
            // "b" entries; "a"->5 is dropped only while it still points back to 5.
            if (this.ContainsCode(index))
            {
                int oldCode;
                string oldName = this.intStringMap[index];
                if (this.stringIntMap.TryGetValue(oldName, out oldCode) && oldCode == index)
                {
                    this.stringIntMap.Remove(oldName);
                }

                this.intStringMap.Remove(index);
            }

            this.intStringMap[index] = str;
            this.stringIntMap[str] = index;
        }
    }

    public XmpCodeTable Clone()
    {
		// The clone is an XmpCodeTable of this table's default kind, with its own copies of both
		// dictionaries.
		var result = new XmpCodeTable(this.DefaultKind())
        {
            intStringMap = new Dictionary<int, string>(this.intStringMap),
            stringIntMap = new Dictionary<string, int>(this.stringIntMap)
        };

        return result;
    }

	public virtual string Escape(string text)
	{
		string result = string.Empty;
		for (int i = 0; i < text.Length; i++)
		{
			var c = text[i];
			// Each character is mapped on its own and then appended, so the result has the same
			// length as text.
			int index = this.Escape(c);
			result += ((char)index).ToString();
		}

		return result;
	}

    public virtual string Normalize(string text, bool allowUTF8, bool expandAmpersandEscapes)
    {
		string result = string.Empty;
		for (int i = 0; i < text.Length; i++)
		{
		    char symbol = text[i];
		    // This uses the same per-character mapping as Escape, but through Normalize(char).
		    int index = this.Normalize(symbol);
			result += ((char)index).ToString();
		}

		return result;
	}

    public virtual char Escape(char x)
    {
        return (char)CharUtil.EscapeChar(x, this);
    }

    public virtual char Normalize(char x)
    {
		return CharUtil.NormalizeChar(x, this);
	}

    public virtual void WriteChar(char x, ref CharSegment2 result)
    {
        // The segment receives the normalized character, not the escaped one.
        result.Character = CharUtil.NormalizeChar(x, this);
    }
}
