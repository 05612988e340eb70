/// <summary>
/// Extends document properties with a body, paragraphs and a title get-set pair.
/// </summary>
internal interface IRichDocument : IDocumentProperties2
{
    DocumentBody GetBody();
    ParagraphCollection GetParagraphs();
    string GetTitle();
    void SetTitle(string title);
}
