/// <summary>
/// Image data exposed to script: unsigned 64-bit width and height and the pixel data, all
/// read-only.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ObsoleteMarker]
[ComVisible(CompatibilityLevel.Standard)]
internal interface ImageData
{
  [DomName("width")]
  ulong Width { get; }

  [DomName("height")]
  ulong Height { get; }

  [DomName("data")]
  PixelData Data { get; }
}
