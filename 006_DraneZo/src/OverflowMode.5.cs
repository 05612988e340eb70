/// <summary>
/// Byte-sized overflow modes, with Visible at zero as the default.
/// </summary>
internal enum OverflowMode : byte {
    Visible = 0,
    Hidden = 1,
    Scroll = 2,
    Auto = 3,
    PagedX = 4,
    PagedY = 5,
}
