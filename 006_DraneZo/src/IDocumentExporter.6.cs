/*
 * Holds a Document, an XmlTextWriter and an argument array through getter and setter pairs, and
 * reports readiness and completion as two separate booleans.
 */
using System.Xml;
using DraneZo;

internal interface IDocumentExporter
{
	Document GetDocument();

	void SetDocument(Document document);

	XmlTextWriter GetWriter();

	void SetWriter(XmlTextWriter writer);

	object[] GetArguments();

	void SetArguments(object[] arguments);

	bool IsReady();

	bool IsComplete();
}
