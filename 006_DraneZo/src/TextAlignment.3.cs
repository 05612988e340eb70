/// <summary>
/// Lists four text alignments, with Center rather than left as the zero value.
/// </summary>
internal enum TextAlignment
{
    Center = 0,
    LeftJustified = 1,
    RightJustified = 2,
    FullyJustified = 3,
}
