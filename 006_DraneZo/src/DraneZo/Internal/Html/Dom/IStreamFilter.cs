/*
 * Disposable byte-array transform that also exposes a tyz stream and a name.
 */
using System;

namespace DraneZo.Internal.Html.Dom
{
	internal interface IStreamFilter : System.IDisposable
	{
		byte[] Transform(byte[] data);
		tyz GetStream();
		string GetName();
	}
}
