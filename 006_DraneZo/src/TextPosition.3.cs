/// <summary>
/// Vertical text placement: Subscript is 0, Superscript 1 and Regular 2.
/// </summary>
internal enum TextPosition
{
    Subscript,
    Superscript,
    Regular
}
