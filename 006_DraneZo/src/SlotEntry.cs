/// <summary>
/// Key and value object pair with an integer order.
/// </summary>
internal sealed class SlotEntry
{
    public object Key;
    public object Value;
    public int Order;
}
