/// <summary>
/// Name tree node, enumerable as string-keyed INode2 pairs, that exposes a root named value, its
/// names and an entry.
/// </summary>
internal interface IPdfNameTree : INameValueMap, INode2, IDocumentContext, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, INode2>>, System.Collections.IEnumerable
{
    INamedValue GetRoot();
    jud GetNames();
    INode2 GetEntry();
}
