/// <summary>
/// Byte-backed overflow modes from 0 to 5, with Visible as the default.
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
