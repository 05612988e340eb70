/// <summary>
/// Supplies a PathStyle for paragraphs and a Pattern2 for text.
/// </summary>
internal interface IStyleProvider
{
    PathStyle GetParagraphStyle();
    Pattern2 GetTextStyle();
}
