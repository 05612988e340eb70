/*
 * Contract that receives a serializer, a value and that value's Type so the value can be bound.
 */
using System;

internal interface IBindingSink
{
    void Bind(ISerializer serializer, object value, Type type);
}
