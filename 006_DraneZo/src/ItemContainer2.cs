internal sealed class ItemContainer2 : ElementBase2
{
  private ItemList16<OffsetWriter> items;

  internal ItemList16<OffsetWriter> GetItems() => this.items;

  internal void SetItems(ItemList16<OffsetWriter> value) => this.items = value;
}
