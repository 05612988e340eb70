/*
 * Registers object factories by source and type, and subscribes command sinks with a TypeHandler
 * callback.
 */
using System;

internal interface ITypeRegistry
{
    void Register(IHasSource source, Type type, ObjectFactory factory);
    
    void Subscribe(ICommandSink2 sink, TypeHandler handler);
}
