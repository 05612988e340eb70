/*
 * Script-visible previousElementSibling and nextElementSibling properties, each returning the
 * neighboring DomElement.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[Element]
[Dispatch]
[ComPolicy(CompatibilityMode.Extended)]
internal interface ISiblingNavigator {
  [BindingName("previousElementSibling")]
  DomElement PreviousSibling { get; }
  [BindingName("nextElementSibling")]
  DomElement NextSibling { get; }
}
