/// <summary>
/// COM-visible reader that produces a value from a style container.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Provider(ProviderKind.Dom)]
internal interface IPropertyReader
{
	lsp Read(IStyleContainer container);
}
