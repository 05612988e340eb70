/// <summary>
/// Holds one shared static int array, Widths, whose field cannot be reassigned once the type is
/// initialized.
/// </summary>
internal static class GlyphWidths
{
    internal static readonly int[] Widths;
}
