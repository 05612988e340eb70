/*
 * Disposable context that hands out a kqa catalog, and should be disposed when done.
 */
using System;

internal interface ICatalogSource : PdfContext, IDisposable
{
    kqa GetCatalog();
}
