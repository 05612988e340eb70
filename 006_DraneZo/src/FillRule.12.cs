/// <summary>
/// Values start at 1, so default(FillRule), which is 0, matches no member.
/// </summary>
internal enum FillRule
{
    Alternate = 1,
    Winding = 2
}
