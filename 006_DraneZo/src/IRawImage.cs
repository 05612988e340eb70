/*
 * Script-visible raw image with read-only width and height as unsigned 64-bit values, and its byte
 * data.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVisibleWrapper]
[Attribute2((IAttributeValue2)1)]
internal interface IRawImage
{
    [BindingName("width")]
    ulong Width
    {
        get;
    }

    [BindingName("height")]
    ulong Height
    {
        get;
    }

    [BindingName("data")]
    IByteData Data
    {
        get;
    }
}
