/*
 * Script binding for the CSS @import rule, with its href, media list and imported style sheet all
 * read-only.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomBinding]
[CssName("CSSImportRule")]
[Binding((DomVersion)3)]
internal interface ICssImportRule : ICssRule
{
    [CssName("href")]
    string Href { get; }

    [CssName("media")]
    IStringList Media { get; }

    [CssName("styleSheet")]
    [xhu]
    ICssStyleSheet StyleSheet { get; }
}
