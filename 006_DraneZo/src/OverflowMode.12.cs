/// <summary>
/// Overflow handling modes stored in a byte, including paged modes.
/// </summary>
internal enum OverflowMode : byte
{
    Visible = 0,
    Hidden = 1,
    Scroll = 2,
    Auto = 3,
    PagedX = 4,
    PagedY = 5,
}
