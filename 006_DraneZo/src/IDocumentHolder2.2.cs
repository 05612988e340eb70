using System.Xml;
using DraneZo;

/// <summary>
/// Holds an DraneZo Document together with an XmlTextWriter.
/// </summary>
internal interface IDocumentHolder2
{
	Document GetDocument();

	void SetDocument(Document document);

	XmlTextWriter GetXmlWriter();

	void SetXmlWriter(XmlTextWriter writer);

	object[] GetItems();

	void SetItems(object[] items);

	bool IsModified();

	bool IsLocked();
}
