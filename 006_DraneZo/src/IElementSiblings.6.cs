/*
 * COM-visible interface giving the previous and next element siblings as read-only Node values,
 * each tagged with its camel-case name.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[lda]
[ptc]
[pmt(kar.All)]
internal interface IElementSiblings
{
  [odl("previousElementSibling")]
  Node PreviousElementSibling { get; }

  [odl("nextElementSibling")]
  Node NextElementSibling { get; }
}
