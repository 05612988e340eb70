/// <summary>
/// Path fill rules, with Alternate as 1 and Winding as 2; no member is 0, so default(FillMode) has
/// no name.
/// </summary>
internal enum FillMode : int {
    Alternate = 1,
    Winding = 2
}
