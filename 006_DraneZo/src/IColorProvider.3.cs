/*
 * Disposable fill that also yields a System.Drawing Color through GetColor.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVersionAttribute(ComVersion.Version3)]
internal interface IColorProvider : IFill, IDisposable
{
	Color GetColor();
}
