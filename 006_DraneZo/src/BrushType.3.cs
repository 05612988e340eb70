/*
 * Declares three COM-visible brush kinds: solid, texture and linear gradient.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding(DomVersion.Level3)]
internal enum BrushType : int
{
    Solid = 0,
    Texture = 1,
    LinearGradient = 2,
}
