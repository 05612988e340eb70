/// <summary>
/// Holds one item list: GetValue reads it and private SetValue replaces it.
/// </summary>
internal sealed class ComponentState2 : StyledElement4
{
    private ItemList16<ItemData> items;

    internal ItemList16<ItemData> GetValue()
    {
        return items;
    }

    private void SetValue(ItemList16<ItemData> value)
    {
        items = value;
    }
}
