/*
 * Contract for a named stream. It offers open and closed queries, listener registration and an
 * asynchronous BeginInvoke/EndInvoke pair. It also covers page attachment, output to a byte sink,
 * read and write capability checks, operator access by index and cloning.
 */
using System;
using System.Collections.Generic;

internal interface IContentStream
{
    zlf GetState();
    string GetName();
    bool IsOpen();
    bool IsClosed();
    void AddListener(ValueChangedHandler handler);
    void RemoveListener(ValueChangedHandler handler);
    IAsyncResult BeginInvoke(yza callback);
    void EndInvoke(yza callback);
    void Release();
    void Attach(List<IPage> pages);
    void WriteTo(IByteSink sink);
    bool CanRead();
    bool CanWrite();
    DraneZo.Operator GetOperator(int index);
    IContentStream Clone();
}
