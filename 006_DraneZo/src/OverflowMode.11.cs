/// <summary>
/// Byte-sized overflow mode; Visible is zero and so the default.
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
