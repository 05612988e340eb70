/*
 * Adds and removes IShapeSink listeners, raises events with ctt arguments, and creates handlers
 * for a given type.
 */
using System;

internal interface IEventSource
{
    void AddListener(IShapeSink listener);
    void RemoveListener(IShapeSink listener);
    bool IsListening();
    void Raise(ctt args);
    IAttributeSource CreateHandler(Type type);
}
