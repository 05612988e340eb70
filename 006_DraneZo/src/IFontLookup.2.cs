/// <summary>
/// Finds a font by name and returns an IMeasurer for it.
/// </summary>
internal interface IFontLookup
{
    IMeasurer FindFont(string name);
}
