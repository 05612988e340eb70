/*
 * XML loading contract: reads elements and content from an XmlTextReader, loads whole files by
 * path, and has Begin and End methods beside these.
 */
using System.Xml;
using System.Xml.XPath;

internal interface IXmlLoader
{
	void Begin();

	void End();

	void ReadElement(XmlTextReader reader);

	void ReadContent(XmlTextReader reader);

	void LoadFile(string path);
}
