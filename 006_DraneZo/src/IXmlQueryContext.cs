/// <summary>
/// Query context over an XML node: its name parts, text, value, base URI, language, id and key,
/// plus namespace declarations with an optional scope, lookups from prefix to URI and back, and the
/// XmlNamespaceManager behind them.
/// </summary>
internal interface IXmlQueryContext {
	string Prefix();
	string NamespaceUri();
	IXmpFieldParser Document();
	string LocalName();
	string Text();
	string Value();
	string Name();
	string BaseUri();
	string Lang();
	string Id();
	string Key();
	void AddNamespace(string prefix, string uri);
	void AddNamespace(string prefix, string uri, string scope);
	string LookupNamespace(string prefix);
	string LookupPrefix(string uri);
	System.Xml.XmlNamespaceManager GetNamespaceManager();
}
