/// <summary>
/// Scalar styles, with Any first as the zero default.
/// </summary>
internal enum ScalarStyle
{
    Any,
    Plain,
    SingleQuoted,
    DoubleQuoted,
    Literal,
    Folded
}
