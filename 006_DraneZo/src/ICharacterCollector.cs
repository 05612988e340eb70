/// <summary>
/// Gathers characters with their style, index, page and placement, and yields an IDocumentOptions2
/// result.
/// </summary>
internal interface ICharacterCollector
{
    void AddCharacter(PageStyle style, char character, int index, DraneZo.Page page, GlyphPlacement placement);
    IDocumentOptions2 GetResult();
}
