/// <summary>
/// Kinds of page resource: font, pattern, ExtGState and XObject, with None as the zero value.
/// </summary>
internal enum ResourceKind
{
    None,

    Font,

    Pattern,

    ExtGState,

    XObject
}
