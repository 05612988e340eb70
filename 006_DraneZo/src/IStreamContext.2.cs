using System;

internal interface IStreamContext : IDisposable
{
    IGraphicsSession GetReader();

    und GetState();

    void SetState(und state);

    bool IsOpen();

    /// <summary>
    /// A Stack is returned, so the renderer pushed last comes out first.
    /// </summary>
    System.Collections.Generic.Stack<IRenderer> GetPending();
}
