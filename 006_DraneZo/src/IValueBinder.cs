/*
 * Binds a value of a given runtime type to an event sink.
 */
using System;

internal interface IValueBinder
{
    void BindValue(IEventSink sink, object value, Type type);
}
