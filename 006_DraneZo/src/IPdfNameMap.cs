/// <summary>
/// Extends a PDF name-to-node map that enumerates as string and node pairs, adding access to its
/// values, keys, size and members, plus filtered and inherited views.
/// </summary>
internal interface IPdfNameMap : INameValueMap, INode2, IDocumentContext, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, INode2>>, System.Collections.IEnumerable
{
	INamedValue GetValues();
	IElementCollection2 GetKeys();
	IPdfNameMap Filter();
	IPdfNameMap GetInherited();
	AnnotationHost GetMembers();
	IMetricSeries GetSize();
}
