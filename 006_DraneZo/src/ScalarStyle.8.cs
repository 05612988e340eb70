/// <summary>
/// Scalar styles backed by int: Any 0, Plain, single and double quoted, Literal, and Folded 5.
/// </summary>
internal enum ScalarStyle : int
{
    Any = 0,
    Plain = 1,
    SingleQuoted = 2,
    DoubleQuoted = 3,
    Literal = 4,
    Folded = 5,
}
