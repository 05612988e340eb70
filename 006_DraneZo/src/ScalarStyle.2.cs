/// <summary>
/// Scalar styles: Any is 0, then Plain through Folded take the values one to five.
/// </summary>
internal enum ScalarStyle
{
    Any = 0,
    Plain,
    SingleQuoted,
    DoubleQuoted,
    Literal,
    Folded
}
