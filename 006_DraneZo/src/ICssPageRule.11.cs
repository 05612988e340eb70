/*
 * COM-visible interface tagged "CSSPageRule", with a settable SelectorText and a read-only Style.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[lda]
[odl("CSSPageRule")]
[pmt(kar.All)]
internal interface ICssPageRule : ICssRule2
{
  [odl("selectorText")]
  string SelectorText { get; set; }

  [odl("style")]
  ICssStyleDeclaration Style { get; }
}
