/*
 * A disposable document source that also returns a bitmap source.
 */
using System;

internal interface IDocumentReader : IDocumentSource, IDisposable
{
	IBitmapSource GetBitmap();
}
