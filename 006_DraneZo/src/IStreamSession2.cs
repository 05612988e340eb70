/*
 * Disposable session that opens a path with a flag, returning an ooc.
 */
using System;

internal interface IStreamSession2 : IDisposable
{
	ooc Open(string path, bool flag);
}
