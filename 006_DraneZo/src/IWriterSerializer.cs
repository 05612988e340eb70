/*
 * Serializes to a TextWriter under SerializeOptions and returns a jqy.
 */
using System.IO;

internal interface IWriterSerializer
{
	jqy Serialize(SerializeOptions options, TextWriter writer);
}
