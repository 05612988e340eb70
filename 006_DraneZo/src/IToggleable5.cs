/// <summary>
/// XMP metadata and XML node holder with a check for whether it is enabled.
/// </summary>
internal interface IToggleable5 : IXmpMetadata, IXmlNodeHolder
{
	bool IsEnabled();
}
