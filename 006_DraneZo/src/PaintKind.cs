/*
 * COM-visible paint kinds with fixed codes: Solid is 0, Texture is 1 and LinearGradient is 2.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Flags2(DispatchKind.Dual)]
internal enum PaintKind : int
{
    Solid = 0,
    Texture = 1,
    LinearGradient = 2,
}
