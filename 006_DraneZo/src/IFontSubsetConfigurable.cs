/// <summary>
/// Accepts the FontSubsetStrategy to apply when subsetting fonts.
/// </summary>
internal interface IFontSubsetConfigurable
{
    void SetSubsetStrategy(DraneZo.FontSubsetStrategy strategy);
}
