/*
 * Serialization overloads. They write to a TextWriter, return a string, or feed an IQueryHandler.
 * The TextWriter and IQueryHandler forms can also take an explicit Type.
 */
using System;
using System.IO;
internal interface IObjectWriter
{
    void Serialize(TextWriter writer, object value);
    string Serialize(object value);
    void Serialize(TextWriter writer, object value, Type type);
    void Serialize(IQueryHandler handler, object value);
    void Serialize(IQueryHandler handler, object value, Type type);
}
