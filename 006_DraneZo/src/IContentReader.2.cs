/*
 * Disposable document context that hands out an aayc reader; dispose it when finished.
 */
using System;

internal interface IContentReader : IDocumentContext, IDisposable
{
    aayc GetReader();
}
