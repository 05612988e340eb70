/// <summary>
/// Property bag with a string-keyed object indexer, named Value in the CLR, plus root, border,
/// padding, margin and bounds accessors.
/// </summary>
internal interface IPropertyBag2
{
	[global::System.Runtime.CompilerServices.IndexerName("Value")]
	object this[string p0]
	{
		get;
		set;
	}

	qrx GetRoot();

	void SetRoot(qrx p0);

	bac GetBorder();

	xia GetPadding();

	ResourceCleaner GetMargin();

	void SetMargin(ResourceCleaner p0);

	aasd GetBounds();
}
