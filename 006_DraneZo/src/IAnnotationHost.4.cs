/*
 * Attaches to a ycu, adds and removes IEventHandler2 handlers, and looks up an oxg service by
 * type.
 */
using System;

internal interface IAnnotationHost
{
    void AddHandler(IEventHandler2 p0);
    void RemoveHandler(IEventHandler2 p0);
    bool IsAttached();
    void Attach(ycu p0);
    oxg GetService(System.Type p0);
}
