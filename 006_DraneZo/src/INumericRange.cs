/*
 * Range test on a double, plus ConstrainOffset returning an adjusted double.
 */
#nullable disable
internal interface INumericRange : Annotation3
{
  bool IsWithinBounds(double p0);

  double ConstrainOffset(double p0);
}
