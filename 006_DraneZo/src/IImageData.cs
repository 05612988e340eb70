/*
 * Browser ImageData shape: unsigned 64-bit width and height plus pixel data in a
 * Uint8ClampedArray.
 */
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[BrowserApi]
[Scope(ElementKind.Level1)]
internal interface IImageData
{
  [Tag("width")]
  ulong Width { get; }

  [Tag("height")]
  ulong Height { get; }

  [Tag("data")]
  Uint8ClampedArray Data { get; }
}
