/*
 * COM-visible CSS rule contract with a short Type, read-write CssText, and read-only links to the
 * parent style sheet and the parent rule.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[ComVisible(true)]
[vgw]
[fxe("CSSRule")]
[jcd(oad.Level3)]
internal interface CssRule
{
    [fxe("type")]
    short Type { get; }
    [fxe("cssText")]
    string CssText { get; set; }
    [fxe("parentStyleSheet")]
    ICssStyleSheet ParentStyleSheet { get; }
    [fxe("parentRule")]
    CssRule ParentRule { get; }

}
