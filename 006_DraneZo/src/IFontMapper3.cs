/// <summary>
/// Extends IDocumentContext3 with getters for poe settings and a FontNameParser cursor.
/// </summary>
internal interface IFontMapper3 : IDocumentContext3
{
    poe GetSettings();

    FontNameParser GetCursor();
}
