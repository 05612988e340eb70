/*
 * Tests XML processing instructions, or their raw data text, against a name, optionally returning
 * the matched value.
 */
using System.Xml;

internal interface IProcessingInstructionMatcher
{
	bool Matches(XmlProcessingInstruction instruction, string name, out string value);

	bool Matches(string data, string name, out string value);

	bool Matches(XmlProcessingInstruction instruction, string name);
}
