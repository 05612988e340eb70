/// <summary>
/// Content overflow modes stored in one byte and numbered 0 to 5.
/// </summary>
internal enum OverflowMode : byte
{
    Visible, Hidden, Scroll, Auto, PagedX, PagedY
}
