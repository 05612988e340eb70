/*
 * Get-and-set pair for an integer, both named Quality, told apart by arity.
 */
#nullable disable
internal interface IIntCounter
{
  int Quality();

  void Quality(int p0);
}
