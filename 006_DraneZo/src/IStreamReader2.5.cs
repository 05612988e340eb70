/*
 * Adds an open flag to threshold settings and node behaviour, and is disposable.
 */
using System;

internal interface IStreamReader2 : IThresholdSettings, INode2, IDisposable
{
    bool IsOpen();

    void SetOpen(bool value);
}
