/// <summary>
/// Lists renderer styles and fonts as two separate arrays.
/// </summary>
internal interface IResourceCollection
{
    IElementStyle2[] GetRenderers();
    DraneZo.Text.Font[] GetFonts();
}
