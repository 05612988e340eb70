/*
 * Script-visible holder whose document property, bound by name, returns an odw.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[Dispatch]
[ComPolicy(CompatibilityMode.Extended)]
internal interface IDocumentHolder {
  [BindingName("document")]
  odw Document { get; }
}
