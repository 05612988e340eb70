/// <summary>
/// Returns a palette as an array of unsigned 32-bit values.
/// </summary>
internal interface SegmentKind
{
    uint[] GetPalette();
}
