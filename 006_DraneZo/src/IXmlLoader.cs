/*
 * Event-style XML loader: element start and end read from an XmlTextReader, text writes, node
 * start and clear.
 */
using System.Xml;

#nullable disable
internal interface IXmlLoader
{
  void ClearCurrent();

  void StartNode();

  void ReadElement(XmlTextReader p0);

  void EndElement(XmlTextReader p0);

  void WriteText(string p0);
}
