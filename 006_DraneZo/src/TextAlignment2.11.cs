/// <summary>
/// Four alignments, with Center at 0 followed by the three justified modes.
/// </summary>
internal enum TextAlignment2 : int
{
    Center = 0,
    LeftJustified = 1,
    RightJustified = 2,
    FullyJustified = 3,
}
