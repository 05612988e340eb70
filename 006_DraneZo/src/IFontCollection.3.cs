/// <summary>
/// Exposes one set of fonts in two forms: IFontFamily entries and DraneZo.Text.Font objects.
/// </summary>
internal interface IFontCollection
{
    IFontFamily[] GetFontFamilies();
    DraneZo.Text.Font[] GetPdfFonts();
}
