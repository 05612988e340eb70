/// <summary>
/// Lists four alignment choices: centered, left-, right- or fully justified.
/// </summary>
internal enum Border
{
    Center,
    LeftJustified,
    RightJustified,
    FullyJustified,
}
