/// <summary>
/// Exposes an array of FontProgram objects and an array of DraneZo.Text fonts.
/// </summary>
internal interface IGlyphSource
{
    FontProgram[] Glyphs();
    DraneZo.Text.Font[] Fonts();
}
