/*
 * Serializes an object to a TextWriter, to a returned string or to an ICommandSink2, optionally
 * with an explicit Type.
 */
using System;
using System.IO;

internal interface ITextSerializer
{
    void Serialize(TextWriter writer, object value);
    string Serialize(object value);
    void Serialize(TextWriter writer, object value, Type type);
    void Serialize(ICommandSink2 sink, object value);
    void Serialize(ICommandSink2 sink, object value, Type type);
}
