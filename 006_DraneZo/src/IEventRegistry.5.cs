/*
 * Registry that links XPathNode sources to targets or draw commands. It has matching Unbind and
 * Detach calls, and Subscribe returns an IDisposable.
 */
using System;

interface IEventRegistry
{
    void Bind(XPathNode source, XPathNode target);
    void Unbind(XPathNode source);
    void BindWithOptions(XPathNode source, XPathNode target, DrawCommand command, bool replace);
    void Attach(XPathNode source, DrawCommand command);
    void Detach(XPathNode source);
    IDisposable Subscribe(IConnectionRouter router);
}
