/*
 * Serializes an object to a returned string, a text writer or an event sink. Some overloads take
 * an explicit Type to serialize the object as.
 */
using System;
using System.IO;

internal interface IObjectSerializer
{
	string Serialize(object value);

	void Serialize(TextWriter writer, object value);

	void Serialize(TextWriter writer, object value, Type type);

	void Serialize(IEventSink sink, object value);

	void Serialize(IEventSink sink, object value, Type type);
}
