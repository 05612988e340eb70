/*
 * Callbacks for XmlTextReader-based loading: Initialize and Reset, plus handlers for element
 * starts, element ends and text.
 */
using System.Xml;

internal interface IReaderLoader
{
	void Initialize();

	void Reset();

	void ReadStart(XmlTextReader reader);

	void ReadEnd(XmlTextReader reader);

	void ReadText(string text);
}
