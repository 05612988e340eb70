/*
 * Single predicate answering whether an integer value is covered.
 */
#nullable disable
internal interface IFlagSet
{
  bool Covers(int p0);
}
