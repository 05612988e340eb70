/*
 * Returns a double distance between two T values; the in variance lets a Sequence2 of object serve
 * for strings.
 */
#nullable disable
#pragma warning disable CS1591
internal interface Sequence2<in T>
{
  double Distance(T first, T second);
}
