/*
 * Disposable source that yields a System.Drawing Color on request.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Config(ElementFlags.Html | ElementFlags.Svg)]
internal interface IColorProvider : IHasType, IDisposable
{
	Color GetColor();
}
