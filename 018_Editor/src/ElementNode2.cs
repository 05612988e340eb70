/// <summary>
/// Element node whose private start value is initialised to 1.
/// </summary>
internal sealed class ElementNode2 : ElementNodeBase, IItemMarker
{
    private int start;

    public ElementNode2()
    {
        start = 1;
    }
}
