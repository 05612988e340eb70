/*
 * Deserialization contract reading from a string, a TextReader or an IAsyncSource, returning a
 * typed T, a plain object, or an object of a Type chosen at runtime.
 */
using System;
using System.IO;

internal interface IDocumentReader
{
    T Deserialize<T>(string text);

    T Deserialize<T>(TextReader reader);

    object Deserialize(TextReader reader);

    object Deserialize(string text, Type type);

    object Deserialize(TextReader reader, Type type);

    T Deserialize<T>(IAsyncSource source);

    object Deserialize(IAsyncSource source);

    object Deserialize(IAsyncSource source, Type type);
}
