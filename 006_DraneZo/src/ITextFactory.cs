/// <summary>
/// Creates text styles from an expression context or from size, font and info. It also exposes a
/// font set and a string-splitting helper.
/// </summary>
internal interface ITextFactory
{
    ITextStyle2 CreateText(IExpressionContext context, IDocumentInfo info);
    ITextStyle2 CreateText(float size, ikg font, IDocumentInfo info);
    ITextStyle2 CreateText(float size, ikg font, IDocumentInfo info, mlb options);
    IDecoder GetFontSet();
    ux Split(string[] parts, bool trim);
}
