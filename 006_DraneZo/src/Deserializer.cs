/*
 * Deserialize overloads read from a string, a TextReader or an IOptionalSource. The target type is
 * given as a generic T or a System.Type, or is omitted for TextReader and IOptionalSource, which
 * then return object.
 */
using System.IO;

internal interface Deserializer
{
	T Deserialize<T>(string p0);

	T Deserialize<T>(TextReader p0);

	object Deserialize(TextReader p0);

	object Deserialize(string p0, System.Type p1);

	object Deserialize(TextReader p0, System.Type p1);

	T Deserialize<T>(IOptionalSource p0);

	object Deserialize(IOptionalSource p0);

	object Deserialize(IOptionalSource p0, System.Type p1);
}
