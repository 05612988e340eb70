/// <summary>
/// Registers font programs by name and looks them up by key, by original name, by resource key or
/// with alias options. It also exposes the stored entry lists and returns a settings node for a
/// guid.
/// </summary>
internal interface IResourceRegistry2
{
CharInfoCache<string, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>> GetResourceEntries();
void RegisterResource(string fontName, IFontProgram Value);
/// <summary>
/// HasResource and GetResource each come as a pair, one taking alias options and one without.
/// </summary>
bool HasResource(string fontKey, ResourceOptions2 aliasFontInfo);
bool HasResource(string fontKey);
IFontProgram GetResource(string fontKey, ResourceOptions2 aliasFontInfo);
IFontProgram GetResource(string fontKey);
IFontProgram GetOriginalResource(string originalFontName);
IFontProgram FindResource(string fontName);
IFontProgram GetResourceByKey(ResourceKey glyphBoundBox);
IDocumentSettings GetResourceNode(string guid);
} // END interface
