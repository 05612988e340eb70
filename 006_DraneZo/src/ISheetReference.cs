/*
 * COM-visible contract exposing a read-only Worksheet.
 */
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[Scope(ElementKind.Level3)]
internal interface ISheetReference
{
  Worksheet Sheet { get; }
}
