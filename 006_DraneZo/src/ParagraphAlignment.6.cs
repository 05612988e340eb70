/// <summary>
/// Alignment values; here Center is 1, while Justification uses 0.
/// </summary>
internal enum ParagraphAlignment : int
{
    Left = 0,
    Center = 1,
    Right = 2,
    Justified = 3,
}
