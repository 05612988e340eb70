/*
 * Combines chaining, state, disposal and entry-source contracts with an int position and length
 * that callers can read and set.
 */
using System;

internal interface IBufferStream : IChainEnumerator, IStateful, IDisposable, IEntrySource
{
    int     GetPosition();
    void   SetPosition(int position);
    int     GetLength();
    void   SetLength(int length);
}
