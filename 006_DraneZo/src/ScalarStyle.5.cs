/// <summary>
/// Scalar styles: Any, plain, single-quoted, double-quoted, literal and folded.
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
