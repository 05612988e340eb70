/*
 * Contract for writing an object to a text writer, a string or a visitor handler, optionally
 * treated as a given type.
 */
using System;
using System.IO;

internal interface IObjectWriter
{
	void Write(TextWriter writer, object value);

	string WriteToString(object value);

	void WriteAs(TextWriter writer, object value, Type type);

	void WriteTo(IVisitorHandler handler, object value);

	void WriteToAs(IVisitorHandler handler, object value, Type type);
}
