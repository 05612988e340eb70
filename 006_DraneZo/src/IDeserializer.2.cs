/*
 * Deserializes from a string, a TextReader or an IOwnerContainer. It returns either a generic T or
 * an object, and a Type argument picks the target at runtime.
 */
using System;
using System.IO;

internal interface IDeserializer
{
    //
    // Instance methods
    //
    T Deserialize<T>(string p0);

    T Deserialize<T>(TextReader p0);

    object Deserialize(TextReader p0);

    object Deserialize(string p0, Type p1);

    object Deserialize(TextReader p0, Type p1);

    T Deserialize<T>(IOwnerContainer p0);

    object Deserialize(IOwnerContainer p0);

    object Deserialize(IOwnerContainer p0, Type p1);
}
