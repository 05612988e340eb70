/*
 * Disposable source whose single method hands out an IByteValue channel.
 */
using System;

internal interface IDisposableSource : IDisposable
{
	IByteValue GetChannel();
}
