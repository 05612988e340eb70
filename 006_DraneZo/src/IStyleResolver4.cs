/*
 * Returns an IRangeVisitor for given build options and an integer.
 */
#nullable disable
internal interface IStyleResolver4
{
  IRangeVisitor Resolve(BuildOptions p0, int p1);
}
