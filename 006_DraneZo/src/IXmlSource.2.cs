/*
 * Opens, closes, loads from a path, and reads or parses through an XmlTextReader.
 */
using System.Xml;

internal interface IXmlSource
{
	void Open();

	void Close();

	void Read(XmlTextReader reader);

	void Parse(XmlTextReader reader);

	void Load(string path);
}
