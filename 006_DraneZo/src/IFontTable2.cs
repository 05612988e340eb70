/// <summary>
/// Returns the font entries and font subsets held by a font table, each as an array.
/// </summary>
internal interface IFontTable2
{
    FontEntry[] GetFonts();
    FontSubset[] GetSubsets();
}
