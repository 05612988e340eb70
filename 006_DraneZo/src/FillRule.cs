/// <summary>
/// Fill rules numbered 1 and 2; no member is 0, so default(FillRule) is neither Alternate nor
/// Winding.
/// </summary>
internal enum FillRule
{
    Alternate = 1,
    Winding = 2
}
