/// <summary>
/// COM-visible CSSFontFaceRule DOM contract: a CSS rule that exposes its style declaration
/// read-only.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("CSSFontFaceRule")]
[ComVisibleAttribute(CompatibilityLevel.Level3)]
internal interface IFontFaceRule : ICssRule
{
    ICssStyleDeclaration Style
    {
        get;
    }
}
