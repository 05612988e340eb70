/// <summary>
/// Creates ElementNode instances for a DocumentHost from one of four spec types: block, inline,
/// table or image. Each spec type has two overloads, one taking a name string and one taking an
/// IStreamProvider3, which gives eight creation methods in all.
/// </summary>
internal interface IElementFactory2

{
	ElementNode CreateElement(DocumentHost host, BlockSpec spec, string name);

	ElementNode CreateElement(DocumentHost host, BlockSpec spec, IStreamProvider3 provider);

	ElementNode CreateElement(DocumentHost host, InlineSpec spec, string name);

	ElementNode CreateElement(DocumentHost host, InlineSpec spec, IStreamProvider3 provider);

	ElementNode CreateElement(DocumentHost host, TableSpec spec, string name);

	ElementNode CreateElement(DocumentHost host, TableSpec spec, IStreamProvider3 provider);

	ElementNode CreateElement(DocumentHost host, ImageSpec spec, string name);

	ElementNode CreateElement(DocumentHost host, ImageSpec spec, IStreamProvider3 provider);

}
