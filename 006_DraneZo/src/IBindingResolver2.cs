/*
 * Two Bind overloads: a result source with a type and factory, or an event sink with a handler.
 */
using System;

#pragma warning disable
internal interface IBindingResolver2
{
    void Bind(IResultSource2 source, Type type, ObjectFactory factory);
    void Bind(IEventSink sink, TypeHandler handler);
}
