/*
 * Serializes an object to a TextWriter, a returned string or a markup visitor, with optional
 * explicit Type overloads for the writer and visitor targets.
 */
using System;
using System.IO;

internal interface ITextSerializer2
{
	void Serialize(TextWriter writer, object value);

	string Serialize(object value);

	void Serialize(TextWriter writer, object value, Type type);

	void Serialize(IMarkupVisitor visitor, object value);

	void Serialize(IMarkupVisitor visitor, object value, Type type);
}
