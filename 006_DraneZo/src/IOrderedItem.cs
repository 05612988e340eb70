/// <summary>
/// Contract that compares rdo values and exposes a ushort order.
/// </summary>
internal interface IOrderedItem
{
    rdo Compare(rdo other);
    ushort GetOrder();
}
