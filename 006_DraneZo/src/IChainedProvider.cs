/// <summary>
/// XML node cursor that also forms a chain: it can report, set and test for a next link, list its
/// links, and expose names, info and a settable name.
/// </summary>
internal interface IChainedProvider : IXmlNodeCursor {
	IXmlNames GetNames();
	ProviderInfo GetInfo();
	ChainLink GetNext();
	ChainLink[] GetLinks();
	bool HasNext();
	void SetNext(ChainLink next);
	void SetName(string name);
}
