/// <summary>
/// Four paragraph alignments; Left is zero and so the default.
/// </summary>
internal enum ParagraphAlignment
{
    Left,
    Center,
    Right,
    Justified,
}
