/*
 * Disposable content node that also exposes a pkn reader.
 */
using System;

internal interface IReaderHolder : IContentNode2, System.IDisposable
{
    pkn GetReader2();
}
