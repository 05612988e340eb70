/*
 * Disposable contract joining ofs, ITreeBuilder and IToggleSink with an active state that can be
 * read and set.
 */
using System;

interface IDisposableSession : ofs, ITreeBuilder, IToggleSink, IDisposable
{
    bool IsActive();

    void SetActive(bool active);
}
