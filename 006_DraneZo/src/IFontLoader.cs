/// <summary>
/// Loads and unloads a font, exposes it as a LoadedFont, and sets whether it is embedded.
/// </summary>
internal interface IFontLoader
{
    LoadedFont GetFont();
    void Load();
    void Unload();
    void SetEmbedded(bool embedded);
}
