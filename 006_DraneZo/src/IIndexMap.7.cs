/*
 * Handle table mapping uint keys to int indexes; GetKeys returns a list, so one index can answer
 * with several keys.
 */
using System.Collections.Generic;

#nullable disable
internal interface IIndexMap : IHandleTable
{
  int GetIndex(uint p0);

  uint GetKey(int p0);

  List<uint> GetKeys(int p0);

  void Put(uint p0, int p1);

  void Put(uint p0, uint p1);

  void Put(uint p0, char p1);

  void Put(uint p0, long p1);
}
