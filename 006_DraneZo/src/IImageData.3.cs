using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

/// <summary>
/// Width and height are ulong and so never negative; the type is exposed in window scope only.
/// </summary>
[ComVisible(true)]
[DomMethod]
[Exposure(ExposureLevel.Window)]
internal interface IImageData
{
    [DomName("width")]
    ulong Width
    {
        get;
    }

    [DomName("height")]
    ulong Height
    {
        get;
    }

    [DomName("data")]
    vhg Data
    {
        get;
    }
}
