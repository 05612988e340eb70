/// <summary>
/// Holds a symbol's name, alias, start, length and priority, and bases ordering, equality, hashing
/// and ToString on one key formatted from name, alias, start and length. The key and its hash are
/// built on first use and cached. No member changes the fields after construction, so the cached
/// values stay valid. Priority is not part of the key, so it never affects equality or ordering.
/// </summary>
internal sealed class SymbolInfo
{
    private string name;
    private string alias;
    private int start;
    private int length;
    private int priority;
    private string key;
    private bool hashComputed;
    private int hash;

    public SymbolInfo(string name)
    {
        this.name = name;
    }

    public SymbolInfo(string name, string alias, int start, int length, int priority) : this(name)
    {
        this.alias = alias;
        this.start = start;
        this.length = length;
        this.priority = priority;
    }

    public string Name()
    {
        return name;
    }

    public string Alias()
    {
        return alias;
    }

    public int Start()
    {
        return start;
    }

    public int Priority()
    {
        return priority;
    }

    public int Length()
    {
        return length;
    }

    private string BuildKey()
    {
        if (key == null)
        {
            // Two symbols that differ only in priority get the same key.
            key = string.Format(StringDecoder2.GetString(1580242621), new object[] { Name(), Alias(), Start(), Length() });
        }
        return key;
    }

    public int CompareKeys(SymbolInfo other)
    {
        // string.CompareTo compares by the current culture, not ordinally. A null other throws.
        return BuildKey().CompareTo(other.BuildKey());
    }

    public override int GetHashCode()
    {
        // A separate flag is kept because 0 is a valid hash and cannot mark "not computed".
        if (!hashComputed)
        {
            hash = BuildKey().GetHashCode();
            hashComputed = true;
        }
        return hash;
    }

    public override bool Equals(object obj)
    {
        SymbolInfo other = obj as SymbolInfo;
        if (other == null)
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        // Equality compares the keys themselves, so two different keys whose hashes collide stay
        // distinct.
        return BuildKey().Equals(other.BuildKey());
    }

    public override string ToString()
    {
        return BuildKey();
    }

    internal interface IMatchable
    {
        bool Matches(SymbolInfo symbol);
    }
}
