/// <summary>
/// Holds a single label string, set only by the constructor.
/// </summary>
internal sealed class NameHolder
{
    //internal fields
    internal string label;
    public NameHolder(string tagType)
    {
        this.label = tagType;
    }
}
