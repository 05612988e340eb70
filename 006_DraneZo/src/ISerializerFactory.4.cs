/*
 * Creates a style serializer from style options and a target TextWriter.
 */
using System.IO;

internal interface ISerializerFactory
{
	StyleSerializer CreateSerializer(IStyleOptions options, TextWriter writer);
}
