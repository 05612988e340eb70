/*
 * Serializes an object to a TextWriter, a string or an IVisitor, with an explicit Type in some
 * overloads.
 */
using System;

internal interface IValueWriter
{
    void Write(System.IO.TextWriter writer, object value);
    string Serialize(object value);
    void Write(System.IO.TextWriter writer, object value, Type type);
    void Write(IVisitor visitor, object value);
    void Write(IVisitor visitor, object value, Type type);
}
