/*
 * Subscribe takes an IProgressSink<T> and returns an IDisposable handle for the subscription.
 */
using System;

namespace DraneZo.Internal.Html.Dom
{
	internal interface IChangeSource<T>
	{
		System.IDisposable Subscribe(IProgressSink<T> sink);
	}
}
