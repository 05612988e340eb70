/*
 * Eight Deserialize overloads read from a string, TextReader or shr reader, returning either a
 * generic T, an object of a given runtime Type, or an untyped object.
 */
using System;
using System.IO;

internal interface IDeserializer
{
	T Deserialize<T>(string text);

	T Deserialize<T>(TextReader reader);

	object Deserialize(TextReader reader);

	object Deserialize(string text, Type type);

	object Deserialize(TextReader reader, Type type);

	T Deserialize<T>(shr reader);

	object Deserialize(shr reader);

	object Deserialize(shr reader, Type type);
}
