/*
 * Turns JSON text, a TextReader or an IReadyState into objects, typed by a generic parameter,
 * typed by a Type argument, or left untyped.
 */
using System;
using System.IO;
internal interface IDeserializer
{
    T Deserialize<T>(string json);
    T Deserialize<T>(TextReader reader);
    object Deserialize(TextReader reader);
    object Deserialize(string json, Type type);
    object Deserialize(TextReader reader, Type type);
    T Deserialize<T>(IReadyState source);
    object Deserialize(IReadyState source);
    object Deserialize(IReadyState source, Type type);
}
