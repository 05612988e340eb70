/*
 * Declares a disposable page loader that opens a gla from a node matcher.
 */
using System;

internal interface IStreamSession2 : IPageLoader, IDisposable
{
    gla Open(INodeMatcher2 matcher);
}
