/// <summary>
/// Exposes to COM a gradient that accepts colour stops, each given as an offset and a colour
/// string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
[Stable]
internal interface ICanvasGradient
{
    [ScriptName("addColorStop")]
    void AddColorStop(double offset, string color);
}
