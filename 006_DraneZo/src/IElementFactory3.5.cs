/// <summary>
/// Creates an IPageRenderer3 from an element type string and a DomDocument.
/// </summary>
[InterfaceVersion(VersionKind.Version2)]
internal interface IElementFactory3
{
	IPageRenderer3 CreateElement(string type, DomDocument listener);
}
