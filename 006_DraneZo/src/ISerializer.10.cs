/*
 * Serializes an object to a TextWriter, to a returned string or to a handler binder, with an
 * optional explicit Type.
 */
using System;
using System.IO;

internal interface ISerializer
{
	void Serialize(TextWriter writer, object value);

	string Serialize(object value);

	void Serialize(TextWriter writer, object value, Type type);

	void Serialize(IHandlerBinder binder, object value);

	void Serialize(IHandlerBinder binder, object value, Type type);
}
