/*
 * Deserializes from a string, a TextReader or an IHasSource. The result is either a generic T or
 * an object, and some overloads take a target runtime Type.
 */
using System.IO;

/// <summary>
/// Deserialization interface.
/// </summary>
internal interface IDeserializer2
{
    T Deserialize<T>(string text);

    T Deserialize<T>(TextReader reader);

    object Deserialize(TextReader reader);

    object Deserialize(string text, System.Type type);

    object Deserialize(System.IO.TextReader reader, System.Type type);

    T Deserialize<T>(IHasSource source);

    object Deserialize(IHasSource source);

    object Deserialize(IHasSource source, System.Type type);
}
