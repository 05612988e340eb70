/// <summary>
/// Serves items from a table stored in fvwj under a fixed key, returning its row count and building
/// TableItem objects by index or by name.
/// </summary>
internal sealed class ItemProvider : ItemSourceBase
{
  public override int GetCount()
  {
    if (this.fvwj.Contains(StringTable5.Lookup(-845035597)))
      return this.fvwj[StringTable5.Lookup(-845035597)].__n11a3872c28fcfe6b207b95d2().Count();
    return 0;
  }

  public override IItem2 GetItem(int index)
  {
    return new TableItem(this.fvwj, index, this.fvwk);
  }

  public override IItem2 GetItem(string name)
  {
    return this.FindItem(name);
  }

  private IItem2 FindItem(string name)
  {
    IItem2 item = null;
    IItemList3 items = this.fvwj[StringTable5.Lookup(-845035597)].__n11a3872c28fcfe6b207b95d2();
    // Two passes over indices 1 through Count: a ggpj match anywhere wins over any ggpi match, and
    // null is returned when neither matches.
    for (int index = 1; index <= items.Count(); ++index)
    {
      if (TableItem.ggpj(this.fvwj, index) == name)
      {
        item = new TableItem(this.fvwj, index, this.fvwk);
        return item;
      }
    }
    for (int index = 1; index <= items.Count(); ++index)
    {
      if (TableItem.ggpi(this.fvwj, index) == name)
      {
        item = new TableItem(this.fvwj, index, this.fvwk);
        break;
      }
    }
    return item;
  }
}
