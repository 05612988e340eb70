/*
 * A pixel block exposed to script, with unsigned width and height and a data object, under the
 * names width, height and data.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[BrowserWindow]
internal interface IImageData {
    [ScriptName("width")]
    ulong Width {
        get;
    }
    [ScriptName("height")]
    ulong Height {
        get;
    }
    [ScriptName("data")]
    mcb Data {
        get;
    }
}
