/*
 * Keeps a list of IFontSource3 items and accepts additions one at a time.
 */
using System.Collections.Generic;

internal interface IItemHolder
{
  List<IFontSource3> GetItems();

  void AddItem(IFontSource3 item);
}
