/// <summary>
/// Supplies an array of font file descriptions.
/// </summary>
internal interface IItemSource
{
    FontFileInfo[] GetFonts();
}
