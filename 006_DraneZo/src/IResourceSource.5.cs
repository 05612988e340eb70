/*
 * A disposable source whose OpenResource returns a byte cursor.
 */
using System;

internal interface IResourceSource : IDisposable
{
    IByteCursor OpenResource();
}
