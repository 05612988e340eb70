/*
 * XML context exposing declaration parts, names, a node mapper, and namespace registration and
 * lookup.
 */
using System.Xml;

#nullable disable

internal interface IXmlContext
{
  string GetPrefix();

  string GetNamespace();

  IXmlNodeMapper GetNodes();

  string GetLocalName();

  string GetBaseUri();

  string GetLanguage();

  string GetEncoding();

  string GetVersion();

  string GetStandalone();

  string GetDoctype();

  string GetPublicId();

  void AddNamespace(
    string p0,
    string p1);

  void AddNamespace(
    string p0,
    string p1,
    string p2);

  /// <summary>
  /// LookupNamespace and LookupPrefix are the two directions of one mapping, mirroring the
  /// XmlNamespaceManager methods that share these names.
  /// </summary>
  string LookupNamespace(string p0);

  string LookupPrefix(string p0);

  XmlNamespaceManager GetNamespaceManager();
}
