/*
 * Single string-to-string transform that takes a boolean option.
 */
#nullable disable
internal interface IStringTransform
{
  string Transform(
    string p0,
    bool p1);
}
