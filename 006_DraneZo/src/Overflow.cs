/// <summary>
/// Byte-backed overflow modes, with Visible at zero and the rest numbered in order.
/// </summary>
internal enum Overflow: byte {
    Visible = 0,
    Hidden,
    Scroll,
    Auto,
    PagedX,
    PagedY,
}
