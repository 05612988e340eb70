/// <summary>
/// Byte-sized overflow modes, Visible = 0 through PagedY = 5; the default is Visible.
/// </summary>
internal enum OverflowMode : byte
{
    Visible,
    Hidden,
    Scroll,
    Auto,
    PagedX,
    PagedY
}
