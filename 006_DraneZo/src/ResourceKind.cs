/// <summary>
/// PDF resource categories, numbered from None as zero to XObject as four.
/// </summary>
internal enum ResourceKind
{
    None,

    Font,

    Pattern,

    ExtGState,

    XObject
}
