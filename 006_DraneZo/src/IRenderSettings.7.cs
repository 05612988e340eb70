/// <summary>
/// Render configuration plus render entry points: it exposes readiness, format, options, and
/// anti-aliasing, quality, cropping and transparency flags; it looks up operator sources by name;
/// and it offers Render and BeginRender overloads over documents with elements, items, variants or
/// bounds.
/// </summary>
internal interface IRenderSettings {
	bool IsReady();
	/// <summary>
	/// IndexerName keeps the indexer's metadata property name as Item.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Item")]
	IOperatorSource this[string name] {
		get;
	}
	string GetFormat();
	bool IsAntiAliased();
	void SetAntiAliased(bool value);
	bool IsHighQuality();
	void SetHighQuality(bool value);
	DraneZo.RenderingOptions GetOptions();
	void SetOptions(DraneZo.RenderingOptions options);
	bool IsCropped();
	void SetCropped(bool value);
	bool IsTransparent();
	void SetTransparent(bool value);
	IDrawingContext2 Render(IDocument document, IElementNode element, IPropertyMap properties);
	/// <summary>
	/// Same as the overload above, but also passes the render bounds out.
	/// </summary>
	IDrawingContext2 Render(IDocument document, IElementNode element, IPropertyMap properties, out RenderBounds bounds);
	/// <summary>
	/// The BeginRender overloads return IAsyncResult where Render returns a drawing context.
	/// </summary>
	System.IAsyncResult BeginRender(IDocument document, IDictionaryItem item, IVariantCollection variants, IPropertyMap properties, IMatrix matrix);
	IDrawingContext2 Render(IDocument document, IDictionaryItem item, IVariantCollection variants, IPropertyMap properties, IMatrix matrix);
	/// <summary>
	/// Renders an operator-source list, the same type that CollectItems returns, within the given
	/// bounds.
	/// </summary>
	IDrawingContext2 Render(System.Collections.Generic.List<IOperatorSource> operators, RenderBounds bounds);
	System.Collections.Generic.List<IOperatorSource> CollectItems(IDictionaryItem item, ISceneNode node);
	System.IAsyncResult BeginRender(IDocument document, IDictionaryItem item, IVariantCollection variants, RenderBounds bounds);
	IDrawingContext2 Render(IDocument document, IDictionaryItem item, IVariantCollection variants, RenderBounds bounds);
	System.IAsyncResult BeginRender(IDocument document, IElementNode element, RenderBounds bounds);
	IDrawingContext2 Render(IDocument document, IElementNode element, RenderBounds bounds);
}
