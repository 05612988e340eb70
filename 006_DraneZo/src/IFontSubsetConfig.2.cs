/// <summary>
/// Accepts a DraneZo.FontSubsetStrategy value; there is no matching getter.
/// </summary>
internal interface IFontSubsetConfig
{
    void SetSubsetStrategy(DraneZo.FontSubsetStrategy strategy);
}
