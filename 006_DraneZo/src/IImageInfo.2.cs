/// <summary>
/// COM-visible image description whose width, height and data properties carry lower-case script
/// names.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Stable]
[ComInterfaceType(ComponentPriority.Low)]
interface IImageInfo
{
    [ScriptName("width")]
    ulong Width { get; }
    [ScriptName("height")]
    ulong Height { get; }
    [ScriptName("data")]
    HitInfo Data { get; }
}
