/*
 * Writes ijt, fxm or gqb documents to a TextWriter, each with and without zag options, plus page
 * serialization with an rrm context.
 */
using System.IO;
using System.Text.Json;

internal interface ISerializerRegistry
{
	void Serialize(ijt document, System.IO.TextWriter writer);
	void Serialize(ijt document, System.IO.TextWriter writer, zag options);
	void Serialize(fxm document, System.IO.TextWriter writer);
	void Serialize(fxm document, System.IO.TextWriter writer, zag options);
	void Serialize(gqb document, System.IO.TextWriter writer);
	void Serialize(gqb document, System.IO.TextWriter writer, zag options);
	/// <summary>
	/// These context overloads take a single fub page instead of a whole document.
	/// </summary>
	void SerializeWithContext(fub page, rrm context, System.IO.TextWriter writer);
	void SerializeWithContext(fub page, rrm context, System.IO.TextWriter writer, zag options);
}
