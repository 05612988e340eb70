/*
 * Disposable reader that opens records as graphics contexts, keeps a settable record header and
 * reports whether more records remain.
 */
using System;
using System.Collections.Concurrent;
using DraneZo;

[jcd(oad.Items)]
internal interface IDataReader
    :IDisposable
{
    IPdfGraphicsContext OpenRecord();
    vjd GetRecordHeader();
    void SetRecordHeader(vjd header);
    bool HasMore();
}
