/*
 * Gives an integer start and end; the interface does not fix whether the end is inclusive.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IRangeProvider2
{
  int GetStart();

  int GetEnd();
}
