/*
 * Writable list of RowItem addressed by index, with a count, enumeration, single and range
 * insertion at a position, and removal by index.
 */
using System.Collections.Generic;

interface IRowList {
  int GetCount();
  RowItem this[int index] { get; set; }
  IEnumerable<RowItem> GetAll();
  void InsertAt(int index, RowItem row);
  void InsertRange(int index, IEnumerable<RowItem> rows);
  void RemoveAt(int index);
}
