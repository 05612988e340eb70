/// <summary>
/// Lists quoting and block styles, and Any = 0 is the default for unset values.
/// </summary>
internal enum LayoutInfo
{
    Any = 0,
    Plain = 1,
    SingleQuoted = 2,
    DoubleQuoted = 3,
    Literal = 4,
    Folded = 5,
}
