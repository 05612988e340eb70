/*
 * Enumerable list of IXmpNode items addressed by index, with adding, removal by node or by
 * position, and ToArray.
 */
using System.Collections;
using System.Collections.Generic;

interface IItemList : IEnumerable<IXmpNode>, IEnumerable {
  int Count();
  IXmpNode this[int index] { get; }
  IXmpNode[] ToArray();
  void Add(IXmpNode node);
  void Remove(IXmpNode node);
  void RemoveAt(int index);
}
