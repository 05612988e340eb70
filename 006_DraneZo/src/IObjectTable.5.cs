/*
 * Table linking uint handles to IPaintMode objects, with plain and try lookups, handle updates and
 * adding.
 */
#nullable disable
internal interface IObjectTable
{
  uint GetHandle(IPaintMode p0);

  void SetHandle(uint p0, uint p1);

  IPaintMode GetObject(uint p0);

  IPaintMode TryGetObject(uint p0);

  IPaintMode AddObject(hbi p0, uint p1);
}
