/// <summary>
/// Kinds of PDF resource entries, with None as the zero default.
/// </summary>
internal enum PdfResourceKind
{
    None,
    Font,
    Pattern,
    ExtGState,
    XObject,
}
