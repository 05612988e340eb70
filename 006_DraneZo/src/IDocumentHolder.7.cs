/*
 * COM-visible interface that exposes one read-only Document tagged "document".
 */
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[ptc]
[pmt(kar.All)]
internal interface IDocumentHolder
{
  [odl("document")]
  IDocumentView Document { get; }
}
