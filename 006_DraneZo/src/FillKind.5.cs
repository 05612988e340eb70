/*
 * Selects how an area is filled (solid, texture or linear gradient); Solid is the zero default.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComInterfaceKind((VersionLevel)3)]
internal enum FillKind
{
	Solid = 0,
	Texture = 1,
	LinearGradient = 2
}
