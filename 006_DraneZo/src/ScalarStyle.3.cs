/// <summary>
/// Lists scalar styles: any, plain, single or double quoted, literal and folded.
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
