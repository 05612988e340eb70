/// <summary>
/// XPath result that exposes number, string, boolean and node values under Binding names, along
/// with step-by-step iteration through IterateNext and indexed snapshot access.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[ComponentFlags(SpecLevel.Level3)]
internal interface IXPathResult
{
	[Binding("resultType")]
	XPathResultType ResultType
	{
		get;
	}

	[Binding("numberValue")]
	double NumberValue
	{
		get;
	}

	[Binding("stringValue")]
	string StringValue
	{
		get;
	}

	[Binding("booleanValue")]
	bool BooleanValue
	{
		get;
	}

	/// <summary>
	/// Only SingleNodeValue and SnapshotItem carry NodeResult; IterateNext does not.
	/// </summary>
	[Binding("singleNodeValue")]
	[NodeResult]
	IDocumentNode4 SingleNodeValue
	{
		get;
	}

	[Binding("invalidIteratorState")]
	bool InvalidIteratorState
	{
		get;
	}

	[Binding("snapshotLength")]
	int SnapshotLength
	{
		get;
	}

	[Binding("iterateNext")]
	IDocumentNode4 IterateNext();

	[Binding("snapshotItem")]
	[NodeResult]
	IDocumentNode4 SnapshotItem(int index);
}
