/// <summary>
/// Four paragraph alignments; Center is first, so it is the enum's default value.
/// </summary>
internal enum ParagraphAlignment
{
    Center,
    LeftJustified,
    RightJustified,
    FullyJustified
}
