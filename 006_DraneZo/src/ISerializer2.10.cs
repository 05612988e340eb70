/*
 * Serializes an object to a TextWriter, to a string or to an event handler, optionally naming a
 * Type to serialize it as.
 */
using System;
using System.IO;

internal interface ISerializer2
{
  void Write(TextWriter writer, object value);
  string ToText(object value);
  void WriteAs(TextWriter writer, object value, Type type);
  void WriteTo(IEventHandler handler, object value);
  void WriteToAs(IEventHandler handler, object value, Type type);
}
