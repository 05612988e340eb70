/*
 * Declares deserialization from a file path, a TextReader or an IResultProvider. The target type
 * is given as a generic parameter, as a Type, or left out with object returned.
 */
using System;
using System.IO;

internal interface IDeserializer
{
	T Deserialize<T>(string path);

	T Deserialize<T>(TextReader r);

	object Deserialize(TextReader r);

	object Deserialize(string path, Type type);

	object Deserialize(TextReader r, Type type);

	T Deserialize<T>(IResultProvider reader);

	object Deserialize(IResultProvider reader);

	object Deserialize(IResultProvider r, Type type);
}
