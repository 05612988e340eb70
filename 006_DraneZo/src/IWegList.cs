/*
 * Exposes a list of IHasNodes items and accepts new ones.
 */
using System.Collections.Generic;

#nullable disable
internal interface IWegList
{
  List<IHasNodes> GetItems();

  void AddItem(IHasNodes p0);
}
