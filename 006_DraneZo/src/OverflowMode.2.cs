/// <summary>
/// Overflow modes stored as bytes, numbered 0 to 5 in order from Visible to PagedY.
/// </summary>
internal enum OverflowMode : byte {
Visible,
Hidden,
Scroll,
Auto,
PagedX,
PagedY
}
