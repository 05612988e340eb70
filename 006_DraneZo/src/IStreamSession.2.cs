/*
 * Disposable session that exposes a reader, a settable state, an open flag and a stack of viewport
 * states.
 */
using System;
using System.Collections.Generic;

internal interface IStreamSession : IDisposable
{
    ICanvas GetReader();
    gtq GetState();
    void SetState(gtq value);
    bool IsOpen();
    Stack<IViewportState> GetFrames();
}
