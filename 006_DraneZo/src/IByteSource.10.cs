/*
 * Hands out a byte cursor and is disposable, so the code that owns a source should dispose it when
 * done.
 */
using System;

internal interface IByteSource : IDisposable
{
    IByteCursor GetCursor();
}
