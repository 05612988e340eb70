/*
 * Host that pairs a DraneZo.Document with an XmlTextWriter and an options array; each can be read
 * and replaced.
 */
using System.Xml;

internal interface IDocumentHost
{
	DraneZo.Document PdfDocument();
	void PdfDocument(DraneZo.Document document);
	System.Xml.XmlTextWriter Writer();
	void Writer(System.Xml.XmlTextWriter writer);
	object[] Options();
	void Options(object[] options);
	/// <summary>
	/// These two are read-only flags and have no matching setters.
	/// </summary>
	bool IsDirty();
	bool IsReadOnly();
}
