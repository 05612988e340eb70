/*
 * Finds a LookupKey by Metric, and adds keys with a uint and an optional string.
 */
#nullable disable
internal interface IEntryStore
{
  LookupKey FindEntry(Metric p0);

  void AddEntry(LookupKey p0, uint p1);

  void AddEntry(LookupKey p0, uint p1, string p2);
}
