/*
 * Lists three ways to fill an area: solid, texture or linear gradient.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[jcd(oad.All)]
internal enum FillKind
{
    Solid,

    Texture,

    LinearGradient
}
