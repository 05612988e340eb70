/*
 * Produces a DocumentNode2 from two inputs plus a string. The inputs may be LookupKey arrays, uint
 * arrays or dictionaries from uint to LookupKey.
 */
using System.Collections.Generic;

#nullable disable
internal interface IDiffEngine
{
  DocumentNode2 ComputeDifference(LookupKey[] p0, LookupKey[] p1, string p2);

  DocumentNode2 ComputeDifference(uint[] p0, uint[] p1, string p2);

  DocumentNode2 ComputeDifference(
    IDictionary<uint, LookupKey> p0,
    IDictionary<uint, LookupKey> p1,
    string p2);
}
