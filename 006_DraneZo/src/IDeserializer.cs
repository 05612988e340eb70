/*
 * Turns a string, a TextReader or an IDataCursor into objects, with the type set by a generic
 * parameter, by a runtime Type, or left untyped.
 */
using System;

interface IDeserializer
{

    T Deserialize<T>(String text);

    T Deserialize<T>(System.IO.TextReader reader);

    Object Deserialize(System.IO.TextReader reader);

    Object Deserialize(String text, Type type);

    Object Deserialize(System.IO.TextReader reader, Type type);

    T Deserialize<T>(IDataCursor cursor);

    Object Deserialize(IDataCursor cursor);

    Object Deserialize(IDataCursor cursor, Type type);
}
