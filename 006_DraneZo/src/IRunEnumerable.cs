/// <summary>
/// Enumerates runs from either a page source or a document source.
/// </summary>
internal interface IRunEnumerable
{
	System.Collections.Generic.IEnumerable<IRun> EnumerateRuns(IPageSource2 fontProg);
	System.Collections.Generic.IEnumerable<IRun> EnumerateRuns(IDocumentSource2 fontProg);
}
