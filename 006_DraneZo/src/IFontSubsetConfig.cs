using DraneZo;

/// <summary>
/// FontSubsetStrategy is the public DraneZo enum brought in by the using directive.
/// </summary>
internal interface IFontSubsetConfig {
    void SetSubsetStrategy(FontSubsetStrategy strategy);
}
