internal static class NodeExtensions
{
	/// <summary>
	/// Returns the document's Pipeline as is, without a copy or a null check.
	/// </summary>
	public static RequestSenderBase GetHeaderInfo(this DomDocument document)
	{
		return document.Pipeline;
	}
}
