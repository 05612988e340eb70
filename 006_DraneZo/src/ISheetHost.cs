/*
 * COM-visible holder exposing its style sheet link through a read-only property.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding(DomVersion.Level3)]
internal interface ISheetHost
{
  IStyleSheetLink Sheet { get; }
}
