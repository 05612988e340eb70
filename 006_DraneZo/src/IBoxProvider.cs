/// <summary>
/// Returns the available fonts as an array of FontFileInfo.
/// </summary>
internal interface IBoxProvider
{
    FontFileInfo[] GetFonts();
}
