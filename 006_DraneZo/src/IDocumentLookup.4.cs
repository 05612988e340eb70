/*
 * Finds an element by id under the DOM name getElementById; the result is marked nullable.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Css]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]
internal interface IDocumentLookup
{
  [DomName("getElementById")]
  [NullableMarker]
  Element3 GetElementById(string id);
}
