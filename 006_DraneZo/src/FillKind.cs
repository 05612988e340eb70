/*
 * COM-visible fill choices, numbered 0 to 2: solid, texture or linear gradient.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.All)]
internal enum FillKind : int
{
    Solid = 0,
    Texture = 1,
    LinearGradient = 2,
}
