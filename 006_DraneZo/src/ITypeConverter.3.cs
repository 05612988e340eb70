/*
 * Reports whether it supports a type and reads or writes values as that type.
 */
using System;

internal interface ITypeConverter
{
    bool CanConvert(Type type);
    object ReadAs(INodeSource source, Type type);
    void WriteAs(ISerializer serializer, object value, Type type);
}
