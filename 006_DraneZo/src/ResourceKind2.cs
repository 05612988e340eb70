/// <summary>
/// Resource categories Font, Pattern, ExtGState and XObject, with None as the zero default.
/// </summary>
internal enum ResourceKind2
{
    None = 0,
    Font = 1,
    Pattern = 2,
    ExtGState = 3,
    XObject = 4,
}
