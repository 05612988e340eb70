/// <summary>
/// Declaration block and XML node wrapper that reports whether it is required.
/// </summary>
internal interface IMarkerHolder : IDeclarationBlock, IXmlNodeWrapper
{
	bool IsRequired();
}
