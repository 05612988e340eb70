/*
 * Disposable, scoped resource contract carrying settable dirty and read-only flags.
 */
using System;

#pragma warning disable 1591

namespace DraneZo;

internal interface ITrackedResource : IDocumentScope, IGraphicsState4, IDisposable
{
    bool GetDirty();

    void SetDirty(bool dirty);

    bool GetReadOnly();

    void SetReadOnly(bool readOnly);
}
