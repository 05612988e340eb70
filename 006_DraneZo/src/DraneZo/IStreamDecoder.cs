/*
 * Disposable decoder contract exposing its render target, a swappable state, a finished flag, and
 * a stack of pending path styles that gives back the last pushed style first.
 */
using System;
using System.Collections.Generic;

#pragma warning disable 1591

namespace DraneZo;

internal interface IStreamDecoder : IDisposable
{
    IRenderTarget2 GetReader();

    IDecoderState GetState();

    void SetState(IDecoderState state);

    bool IsFinished();

    Stack<IPathStyle> GetPending();
}
