/*
 * Serializer overloads that write to a TextWriter, return a string, or feed an IEventSink,
 * optionally with an explicit Type.
 */
using System;
using System.IO;

internal interface IFormatter4
{
	void Serialize(TextWriter writer, object value);

	string Serialize(object value);

	void Serialize(TextWriter writer, object value, Type type);

	void Serialize(IEventSink sink, object value);

	void Serialize(IEventSink sink, object value, Type type);
}
