/// <summary>
/// Combines IXmpMetadata and IXmlNodeHolder2, and adds a check of whether the source is still open.
/// </summary>
internal interface IDisposableSource : IXmpMetadata, IXmlNodeHolder2
{
	bool IsOpen();
}
