/*
 * Single boolean check over three strings, an rgl value and two ints.
 */
#nullable disable
internal interface IValidator
{
  bool CheckConstraints(
    string p0,
    string p1,
    string p2,
    rgl p3,
    int p4,
    int p5);
}
