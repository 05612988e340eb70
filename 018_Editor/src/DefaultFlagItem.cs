/// <summary>
/// An item marker element whose flag field starts at 1 on construction.
/// </summary>
internal sealed class DefaultFlagItem : ElementNodeBase, IItemMarker
{
    internal int flag;

    public DefaultFlagItem()
    {
        flag = 1;
    }
}
