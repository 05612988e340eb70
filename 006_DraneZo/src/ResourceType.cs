/// <summary>
/// Resource categories for page content, with None as the zero default.
/// </summary>
internal enum ResourceType {
    None,
    Font,
    Pattern,
    ExtGState,
    XObject
}
