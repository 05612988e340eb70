/// <summary>
/// Two fill rules: Alternate is 1 and Winding 2, so default(FillRule) 0 matches neither.
/// </summary>
internal enum FillRule
{
    Alternate = 1,
    Winding
}
