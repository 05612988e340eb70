/*
 * Script-visible gradient whose only member appears to script as addColorStop(offset, color).
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScriptObject]
[ExtensionKind(ElementKind.Script)]
internal interface IGradientStop
{
    [ElementName("addColorStop")]
    void AddColorStop(double offset, string color);
}
