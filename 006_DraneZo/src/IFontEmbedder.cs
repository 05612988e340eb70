/// <summary>
/// Accepts a FontSubsetStrategy setting through its single method.
/// </summary>
internal interface IFontEmbedder
{
    void SetStrategy(DraneZo.FontSubsetStrategy strategy);
}
