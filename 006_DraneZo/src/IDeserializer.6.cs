/*
 * Deserializes from a string, a TextReader or an IContentSource2, either generically as T or as
 * object with an optional runtime Type.
 */
using System.IO;
using System;
using DraneZo;


#pragma warning disable 1591

internal interface IDeserializer
{
	T Deserialize<T>(string text);

	T Deserialize<T>(TextReader reader);

	object Deserialize(TextReader reader);

	object Deserialize(string text, Type type);

	object Deserialize(TextReader reader, Type type);

	T Deserialize<T>(IContentSource2 source);

	object Deserialize(IContentSource2 source);

	object Deserialize(IContentSource2 source, Type type);
}
#pragma warning restore 1591
