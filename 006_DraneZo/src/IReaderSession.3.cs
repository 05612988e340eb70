/*
 * Disposable reader session whose IGraphicsContext3, ehs state and open flag can be queried; only
 * the state has a setter.
 */
using System;
[pmt(kar.Methods)]
internal interface IReaderSession : System.IDisposable
{
    IGraphicsContext3 GetReader();
    ehs GetState();
    void SetState(ehs p0);
    bool IsOpen();
}
