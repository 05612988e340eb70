/*
 * Serializes an object to a text writer, to a returned string or to a visitor, optionally with an
 * explicit type.
 */
using System;
using System.IO;

internal interface IObjectSerializer
{
	void Serialize(TextWriter writer, object value);

	string Serialize(object value);

	void Serialize(TextWriter writer, object value, Type type);

	void Serialize(IVisitor4 visitor, object value);

	void Serialize(IVisitor4 visitor, object value, Type type);
}
