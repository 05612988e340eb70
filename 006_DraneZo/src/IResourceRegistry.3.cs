/*
 * Holds acceptors that can be added, removed and checked for, registers resource entries, and
 * returns an error sink per Type.
 */
using System;

internal interface IResourceRegistry
{
    void   AddAcceptor(IAcceptor acceptor);
    void   RemoveAcceptor(IAcceptor acceptor);
    bool   HasAcceptors();
    void   Register(ResourceEntry entry);
    IErrorSink   GetErrorSink(Type type);
}
