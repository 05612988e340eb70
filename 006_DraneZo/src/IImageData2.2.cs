/*
 * COM-visible image data whose width, height and data use the same names as the canvas ImageData
 * interface.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[yov]
[Provider(ProviderKind.Members)]
internal interface IImageData2
{
    [SerialName("width")]
    ulong Width { get; }
    [SerialName("height")]
    ulong Height { get; }
    [SerialName("data")]
    zin Data { get; }

}
