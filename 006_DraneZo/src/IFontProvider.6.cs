/// <summary>
/// A single-method contract that receives a font value to apply and returns nothing.
/// </summary>
internal interface IFontProvider
{
    void ApplyFont(tfj font);
}
