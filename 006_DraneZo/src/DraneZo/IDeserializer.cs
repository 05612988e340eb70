/*
 * Deserialization entry points that take text, a TextReader or a source object and return a
 * generic T, an object of a requested runtime Type, or an untyped object.
 */
using System;
using System.IO;

namespace DraneZo
{
    internal interface IDeserializer
    {
        T Deserialize<T>(string text);
        T Deserialize<T>(TextReader reader);
        object Deserialize(TextReader reader);
        object Deserialize(string text, Type type);
        object Deserialize(TextReader reader, Type type);
        T Deserialize<T>(IHasSource source);
        object Deserialize(IHasSource source);
        object Deserialize(IHasSource source, Type type);
    }
}
