/// <summary>
/// Pairs a display name with a Dictionary2 of ModuleKey entries. Equals requires the exact same
/// runtime type and a matching displayName, with null matching only null; it does not look at the
/// entries. GetHashCode starts from 1 and, for each of the name and the entries, multiplies the
/// running value by 31 and adds that member's hash, using 0 for null. For example, with both
/// members null the result is 31 * (31 * 1 + 0) + 0 = 961.
/// </summary>
internal sealed class NamedLookup
{
    internal string displayName;

    internal Dictionary2<string, ModuleKey> entries = new Dictionary2<string, ModuleKey>();

    public NamedLookup(string name)
    {
        this.displayName = name;
    }

    public string GetName()
    {
        return this.displayName;
    }

    public Dictionary2<string, ModuleKey> GetEntries()
    {
        return this.entries;
    }

    public override int GetHashCode()
    {
        int result = 1;
        result = 31 * result + (this.displayName == null ? 0 : this.displayName.GetHashCode());
        result = 31 * result + (this.entries == null ? 0 : this.entries.GetHashCode());
        return result;
    }

    public override bool Equals(object obj)
    {
        if ((object)this == obj)
        {
            return true;
        }
        if (obj == null)
        {
            return false;
        }
        if (this.GetType() != obj.GetType())
        {
            return false;
        }
        NamedLookup other = (NamedLookup)obj;
        if (this.displayName == null)
        {
            if (other.displayName != null)
            {
                return false;
            }
        }
        else if (!this.displayName.Equals(other.displayName))
        {
            return false;
        }
        return true;
    }
}
