/*
 * Receives values, an error or completion, mirroring the shape of IObserver<T>.
 */
using DraneZo;
using System;

internal interface IValueObserver<T0>
{
	void OnNext(T0 result);
	void OnError(Exception ex);
	void OnCompleted();
}
