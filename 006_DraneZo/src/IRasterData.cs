/*
 * COM-visible, scriptable raster with an unsigned 64-bit width and height and a data object.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[ComType(ExposureLevel.Window)]
internal interface IRasterData
{
    [DomName("width")]
    ulong Width { get; }

    [DomName("height")]
    ulong Height { get; }

    [DomName("data")]
    rxs Data { get; }
}
