/*
 * Indexed, mutable list of ElementState3 with count, enumeration, per-index set and remove, and
 * bulk insert at a position.
 */
using System.Collections.Generic;

#nullable disable
internal interface INodeList
{
  int Count();

  ElementState3 this[int index] { get; set; }

  IEnumerable<ElementState3> AllItems();

  void SetItemAt(int p0, ElementState3 p1);

  void InsertItemsAt(int p0, IEnumerable<ElementState3> p1);

  void RemoveItemAt(int p0);
}
