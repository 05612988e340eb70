/*
 * Contract for a collection of operators that adds and removes event-callback operators and writes
 * through a BeginWrite and EndWrite pair. It also refreshes, registers objects, accepts a writer,
 * returns operators by index and clones itself.
 */
using System;
using System.Collections.Generic;

internal interface IOperatorCollection
{
    shh GetValue();
    string GetOperatorName();
    bool IsSupported();
    bool IsClosed();
    void AddOperator(EventCallback callback);
    void RemoveOperator(EventCallback callback);
    IAsyncResult BeginWrite(dsy writer);
    void EndWrite(dsy writer);
    void Refresh();
    void Register(List<IDocumentObject> objects);
    void Accept(TextWriter2 writer);
    bool HasChildren();
    bool CanEdit();
    DraneZo.Operator GetOperator(int index);
    IOperatorCollection Clone();
}
