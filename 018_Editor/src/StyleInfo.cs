/// <summary>
/// A style entry compared by value. Two entries are equal when their name, weight and order match,
/// when their resources are either both absent or both present with equal keys, and when their
/// property collections match apart from four looked-up keys. A null argument returns false and the
/// same instance returns true before any field is compared. The constructor taking a resource
/// chains to the parameterless one first.
/// </summary>
internal sealed class StyleInfo : ElementBase2, IEquatableItem
{
    internal string name;
    internal ResourceBase resource;
    internal int weight;
    internal int order;

    public StyleInfo()
    {
    }

    public StyleInfo(ResourceBase resource) : this()
    {
        this.resource = resource;
    }

    public bool Equals(StyleInfo other)
    {
        if (other == null)
        {
            return false;
        }
        if ((object)other == this)
        {
            return true;
        }
        if (!string.Equals(name, other.name) || weight != other.weight || order != other.order)
        {
            return false;
        }
        bool sameResource;
        if (GetResource() != null || other.GetResource() != null)
        {
            sameResource = GetResource() != null && other.GetResource() != null && resource.GetKey().Equals(other.resource.GetKey());
        }
        else
        {
            sameResource = true;
        }
        if (!sameResource)
        {
            return false;
        }
        return NamedItemCollection2.EqualsExcept(Properties, other.Properties, new string[] { StringTable.Lookup(2080230093), StringTable.Lookup(2080322572), StringTable.Lookup(2080139592), StringTable.Lookup(2080143086) });
    }
}
