/*
 * Disposable provider whose OpenStream returns an lgk.
 */
using System;

internal interface IStreamProvider2 : IDisposable
{
	lgk OpenStream();
}
