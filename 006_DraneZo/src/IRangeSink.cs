/*
 * Accepts and removes aanq items through a symmetric pair of calls.
 */
#nullable disable
internal interface IRangeSink
{
  void Accept(aanq p0);

  void Remove(aanq p0);
}
