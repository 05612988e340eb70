/*
 * Disposable ngp subtype that returns a System.Drawing Color through GetColor.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[InteropLevel(InteropLevelKind.Full)]
internal interface IColorProvider: ngp, System.IDisposable
{
	Color GetColor();
}
