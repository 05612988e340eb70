/*
 * Disposable reader that returns its current nfq and hands back another IChainedReader from
 * GetNext.
 */
using System;

interface IChainedReader : IDisposable
{
    IChainedReader GetNext();

    nfq GetCurrent();
}
