/*
 * Handler called on start and finish, on element starts and ends read from an XmlTextReader, and
 * with text.
 */
using System.Xml;

internal interface IXmlReaderHandler
{
	void Start();

	void Finish();

	void ReadElement(XmlTextReader reader);

	void ReadEndElement(XmlTextReader reader);

	void ReadText(string text);
}
