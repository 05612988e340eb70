/// <summary>
/// Extends IDocumentSettings with a getter and setter pair for a byy content value.
/// </summary>
internal interface IContentHolder2 : IDocumentSettings
{
    byy GetContent();

    void SetContent(byy p0);
}
