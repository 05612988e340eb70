/*
 * Script-facing image data exposing unsigned 64-bit width and height and its data payload.
 */
using System.Runtime.InteropServices;

#nullable disable


[ComVisible(true)]
[Definition]
[ComponentVersion(AttributeTarget.Interface)]
internal interface IImageData
{
  [ApiName("width")]
  ulong Width { get; }

  [ApiName("height")]
  ulong Height { get; }

  [ApiName("data")]
  rbi Data { get; }
}
