/// <summary>
/// LoadFont takes a style map, a document node and two flags, returns an nvm, and passes back a
/// string through an out parameter that every implementation must assign before returning.
/// </summary>
internal interface IFontLoader
{
    nvm LoadFont(IStyleMap p0, IDocumentNode3 p1, bool p2, bool p3, out string p4);
}
