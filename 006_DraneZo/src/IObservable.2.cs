/*
 * Generic subscription contract in which Subscribe takes a glu<T> observer and returns an
 * IDisposable.
 */
using System;

internal interface IObservable<T>
{
	IDisposable Subscribe(glu<T> observer);
}
