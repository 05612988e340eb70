/*
 * Disposable transform from one byte array to another that also exposes a cwd stream and a key
 * name.
 */
using System;

internal interface IByteTransformer : IDisposable
{
	byte[] Transform(byte[] data);

	cwd GetStream();

	string GetKeyName();
}
