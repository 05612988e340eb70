/// <summary>
/// Transforms a string under a boolean option.
/// </summary>
internal interface IStringTransform {
string Transform(string p0, bool p1);
}
