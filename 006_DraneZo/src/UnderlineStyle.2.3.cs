/// <summary>
/// Underline styles (none, single or double), with No as zero.
/// </summary>
internal enum UnderlineStyle
{
    No = 0,
    Single = 1,
    Double = 2,
}
