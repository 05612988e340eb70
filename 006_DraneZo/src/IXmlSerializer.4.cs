/*
 * Serializes a child node to XML, either as a returned string or by writing to a text writer. Each
 * form has five overloads, which add serialization options, an includeSelf flag, both of these, or
 * XML formatting.
 */
using System.IO;

internal interface IXmlSerializer
{
	string ToXml(ChildNode node);

	string ToXml(ChildNode node, SerializationOptions options);

	string ToXml(ChildNode node, bool includeSelf);

	string ToXml(ChildNode node, SerializationOptions options, bool includeSelf);

	string ToXml(ChildNode node, XmlFormatting formatting);

	void Serialize(ChildNode node, TextWriter writer);

	void Serialize(ChildNode node, TextWriter writer, SerializationOptions options);

	void Serialize(ChildNode node, TextWriter writer, bool includeSelf);

	void Serialize(ChildNode node, TextWriter writer, SerializationOptions options, bool includeSelf);

	void Serialize(ChildNode node, TextWriter writer, XmlFormatting formatting);
}
