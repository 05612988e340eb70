/*
 * COM-visible binding of the DOM CSSRule interface. Each member carries the script-facing name it
 * is exposed under, and cssText is the only settable member.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomBinding]
[CssName("CSSRule")]
[Binding(DomVersion.Level3)]
internal interface ICssRule
{
  [CssName("type")]
  short Type { get; }

  [CssName("cssText")]
  string CssText { get; set; }

  [CssName("parentStyleSheet")]
  ICssStyleSheet ParentStyleSheet { get; }

  [CssName("parentRule")]
  ICssRule ParentRule { get; }
}
