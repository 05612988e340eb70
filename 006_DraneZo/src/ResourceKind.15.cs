/// <summary>
/// Names the Font, Pattern, ExtGState and XObject resource kinds, with None as zero.
/// </summary>
internal enum ResourceKind
{
    None = 0,
    Font = 1,
    Pattern = 2,
    ExtGState = 3,
    XObject = 4
}
