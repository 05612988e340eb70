/// <summary>
/// Returns the font programs and the fonts it holds, each as an array.
/// </summary>
internal interface IFontCatalog
{
    IFontProgram[] GetFontPrograms();
    DraneZo.Text.Font[] GetFonts();
}
