/// <summary>
/// A PDF name map backed by a stream context: it exposes a path and lets callers get, create or
/// replace that context.
/// </summary>
internal interface IPdfStreamMap : INameValueMap, INode2, IDocumentContext, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, INode2>>, System.Collections.IEnumerable
{
	IStreamContext GetStreamContext();
	IFontInfo2 GetPath();
	IStreamContext CreateStreamContext();
	void SetStreamContext(IStreamContext context);
}
