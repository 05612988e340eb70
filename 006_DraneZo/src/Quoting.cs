/// <summary>
/// Int-backed quoting styles numbered 0 to 5, with Any first at zero.
/// </summary>
internal enum Quoting : int
{
    Any = 0,
    Plain = 1,
    SingleQuoted = 2,
    DoubleQuoted = 3,
    Literal = 4,
    Folded = 5,
}
