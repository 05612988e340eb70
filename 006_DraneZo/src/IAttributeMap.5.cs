/// <summary>
/// Attribute node that is also a PdfDictionary and enumerates name and IStyleContext2 pairs. It
/// exposes the attribute value, namespace URI, prefix and a count.
/// </summary>
internal interface IAttributeMap : PdfDictionary, IStyleContext2, IDocumentNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IStyleContext2>>, System.Collections.IEnumerable {
  IStringSource GetAttribute();
  IConfigurationSet GetNamespaceUri();
  IConfigurationSet GetNamespacePrefix();
  INumericValue GetCount();
}
