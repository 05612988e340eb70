/*
 * Adds and removes ISinkAcceptor resources, registers IRequest objects, and looks up an ILogSink
 * by Type.
 */
using System;

internal interface IResourceCollector
{
    void AddResource(ISinkAcceptor acceptor);
    void RemoveResource(ISinkAcceptor acceptor);
    bool HasResources();
    void Register(IRequest request);
    ILogSink Lookup(System.Type type);
}
