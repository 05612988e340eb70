/// <summary>
/// COM-visible, scriptable CSSImportRule binding extending ICssRule. It adds read-only href and
/// media, and a styleSheet property marked client-only.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[SvgElement("CSSImportRule")]
[ElementKind((ApiLevel)3)]
internal interface ICssImportRule : ICssRule
{
    [SvgElement("href")]
    string Href { get; }
    [SvgElement("media")]
    IStringList Media { get; }
    [SvgElement("styleSheet")]
    [ClientOnly]
    nrn StyleSheet { get; }
}
