/*
 * Callbacks for an XML read: begin and end, start and end events given the XmlTextReader, and
 * text.
 */
using System.Xml;

#nullable disable
#pragma warning disable CS1591
internal interface IXmlReaderHandler
{
  void Begin();

  void End();

  void ReadStart(XmlTextReader reader);

  void ReadEnd(XmlTextReader reader);

  void ReadText(string text);
}
