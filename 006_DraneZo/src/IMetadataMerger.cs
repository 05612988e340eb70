/// <summary>
/// Merges a source dictionary with a target dictionary, given a DocumentWriter2 to work with.
/// </summary>
internal interface IMetadataMerger

{
	void Merge(DocumentWriter2 writer, System.Collections.IDictionary source, System.Collections.IDictionary target);

}
