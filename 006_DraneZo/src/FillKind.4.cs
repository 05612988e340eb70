/*
 * Fill kinds exposed to COM; Solid is 0 and so the default.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComPolicy(CompatibilityMode.All)]
internal enum FillKind
{
	Solid,
	Texture,
	LinearGradient
}
