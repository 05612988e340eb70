/*
 * Bit flags that can be combined with OR; Undefined (0) means no bit is set.
 */
using System;

[Flags]
[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Basic)]
internal enum EditorState
{
	Undefined = 0x0,
	Active = 0x1,
	Closer = 0x2,
	Opener = 0x4
}
