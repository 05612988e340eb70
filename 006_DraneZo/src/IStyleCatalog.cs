/// <summary>
/// Exposes style sheets as name-value pairs and rules as child nodes.
/// </summary>
internal interface IStyleCatalog {
    NameValuePair2[] GetSheets();
    ChildNode2[] GetRules();
}
