/// <summary>
/// Backed by byte, with explicit values 0 to 5 fixing each member's number.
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
