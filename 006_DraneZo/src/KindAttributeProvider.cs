internal sealed partial class KindAttributeProvider : ILayerCollectionProvider
{
	/// <summary>
	/// This default is always overwritten, because the only constructor assigns kind.
	/// </summary>
	private ElementKind kind = ElementKind.cjog;

	internal KindAttributeProvider(ElementKind kind)
	{
		this.kind = kind;
	}

	public xci[] GetLayers()
	{
		// Each call builds a new one-element array pairing a fixed name with the kind converted by
		// cul.aylw.
		return new xci[1]
		{
			new xci(StringTable.amnu(-293229367), cul.aylw(kind))
		};
	}

	public cuy[] GetPages()
	{
		// There are no pages, so every call returns an empty array.
		return new cuy[0];
	}
}
