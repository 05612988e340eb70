/// <summary>
/// ElementBase2 node whose private start field is set to 1 on construction.
/// </summary>
internal sealed class CounterNode : ElementBase2, IItemMarker
{
    private int start;

    public CounterNode()
    {
        start = 1;
    }
}
