/// <summary>
/// An item marker holding up to three names. The constructors set none, only the first, or all
/// three, leaving the rest null.
/// </summary>
internal sealed class MultiNameItem : ElementBase2, IItemMarker
{
    internal string name;
    internal string secondName;
    internal string thirdName;

    public MultiNameItem()
    {
    }

    public MultiNameItem(string name)
    {
        this.name = name;
    }

    public MultiNameItem(string name, string secondName, string thirdName)
    {
        this.name = name;
        this.secondName = secondName;
        this.thirdName = thirdName;
    }
}
