/// <summary>
/// An item marker that sets its title through SetTitle when constructed with one.
/// </summary>
internal sealed class TitledItem : ElementNodeBase, IItemMarker
{
    public TitledItem()
    {
    }

    public TitledItem(string title) : this()
    {
        this.SetTitle(title);
    }
}
