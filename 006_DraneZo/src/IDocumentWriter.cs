/*
 * Writes a style sheet, a rule list or a single rule to a TextWriter, and serializes an element
 * with a lookup key; each operation has one overload without WriterSettings and one that takes
 * them.
 */
using System.IO;

internal interface IDocumentWriter
{
	void Write(StyleSheet styleSheet, TextWriter writer);

	void Write(StyleSheet styleSheet, TextWriter writer, WriterSettings settings);

	void Write(ICssRuleList rules, TextWriter writer);

	void Write(ICssRuleList rules, TextWriter writer, WriterSettings settings);

	void Write(ICssRule rule, TextWriter writer);

	void Write(ICssRule rule, TextWriter writer, WriterSettings settings);

	void Serialize(Element6 element, LookupKey2 key, TextWriter writer);

	void Serialize(Element6 element, LookupKey2 key, TextWriter writer, WriterSettings settings);
}
