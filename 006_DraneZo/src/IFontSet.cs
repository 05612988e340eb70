/// <summary>
/// Exposes two arrays: text-context resources and Font objects.
/// </summary>
internal interface IFontSet
{
    ITextContext[] GetResources();
    DraneZo.Text.Font[] GetFonts();
}
