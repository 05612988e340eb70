/*
 * Disposable source that transforms byte arrays and reports a wsn source and a content type
 * string.
 */
using System;

internal interface IContentSource2 : System.IDisposable
{
    byte[] Transform(byte[] data);
    wsn GetSource();
    string GetContentType();
}
