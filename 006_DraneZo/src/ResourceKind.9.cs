/// <summary>
/// Resource categories numbered zero to four, with None first at zero.
/// </summary>
internal enum ResourceKind
{
    None,
    Font,
    Pattern,
    ExtGState,
    XObject
}
