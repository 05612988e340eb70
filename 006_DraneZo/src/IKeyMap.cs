/*
 * Extends IIndexTable with lookups between uint keys and int values. SetValue overloads accept
 * int, uint, char or long for each key.
 */
using System.Collections.Generic;

#nullable disable
internal interface IKeyMap : IIndexTable
{
  int FindKey(uint p0);

  uint GetKey(int p0);

  List<uint> GetKeys(int p0);

  void SetValue(uint p0, int p1);

  void SetValue(uint p0, uint p1);

  void SetValue(uint p0, char p1);

  void SetValue(uint p0, long p1);
}
