/// <summary>
/// Int-backed alignments with Center as 0, so an unset value means Center.
/// </summary>
internal enum TextAlignment4 : int
{
    Center = 0,
    LeftJustified = 1,
    RightJustified = 2,
    FullyJustified = 3,
}
