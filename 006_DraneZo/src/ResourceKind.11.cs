/// <summary>
/// Kinds of PDF resource entries, with None as 0 and the default.
/// </summary>
enum ResourceKind {
    None,

    Font,

    Pattern,

    ExtGState,

    XObject,
}
