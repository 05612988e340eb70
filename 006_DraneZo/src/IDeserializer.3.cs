/*
 * Contract for building an object of a requested Type from a source, given a deserializer context
 * and another IDeserializer to work with.
 */
using System;

internal interface IDeserializer
{
    object Deserialize(IHasSource source, Type type, DeserializerContext context, IDeserializer inner);
}
