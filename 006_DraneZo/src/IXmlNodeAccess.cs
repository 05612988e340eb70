/*
 * Converts to and from an XmlNode and tests a node for a match.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal interface IXmlNodeAccess
{
System.Xml.XmlNode ToXml();
void LoadFromXml(System.Xml.XmlNode node);
bool MatchesXml(System.Xml.XmlNode node);
}
