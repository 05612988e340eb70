/*
 * COM-visible interface tagged "CSSMarginRule", exposing Name and Style as read-only values.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[lda]
[odl("CSSMarginRule")]
[pmt(kar.All)]
internal interface ICssMarginRule : ICssRule2
{
  [odl("name")]
  string Name { get; }

  [odl("style")]
  ICssStyleDeclaration Style { get; }
}
