/// <summary>
/// Two path fill rules numbered from one, so default(FillRule) matches neither name.
/// </summary>
internal enum FillRule : int {
    Alternate = 1,
    Winding = 2,
}
