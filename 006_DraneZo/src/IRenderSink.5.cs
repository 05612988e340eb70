/*
 * Disposable sink that receives IVisitor6 values through SendField.
 */
using System;

internal interface IRenderSink : IDisposable
{
    void SendField(IVisitor6 move);
}
