/*
 * Disposable PDF element extending gsl with an open flag that can be read and set.
 */
using System;


namespace DraneZo.Internal.Html.Dom
{
	internal interface IStreamHandle : gsl, IPdfElement, System.IDisposable
	{
		bool IsOpen();
		void SetOpen(bool open);
	}
}
