/// <summary>
/// Two fill rules with explicit values 1 and 2; no member is 0, so default(FillRule) matches no
/// named value.
/// </summary>
internal enum FillRule : int
{
    Alternate = 1,
    Winding = 2
}
