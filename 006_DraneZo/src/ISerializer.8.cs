/*
 * Serializes an object to a string, a TextWriter or an IAttachable2, optionally with an explicit
 * Type.
 */
using System;
using System.IO;

internal interface ISerializer
{
	void Serialize(TextWriter writer, object value);

	string Serialize(object value);

	void Serialize(TextWriter writer, object value, Type type);

	void Serialize(IAttachable2 writer, object value);

	void Serialize(IAttachable2 writer, object value, Type type);
}
