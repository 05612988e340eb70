/*
 * Disposable content source with running and paused states that can be read and set.
 */
using System;

internal interface IPausable : IContentSource, IPdfElement, IDisposable
{
    bool IsRunning();

    void SetRunning(bool value);

    bool IsPaused();

    void SetPaused(bool value);
}
