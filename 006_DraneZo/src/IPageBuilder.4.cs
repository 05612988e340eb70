/// <summary>
/// Data source for a page, with a resource node, a settable layer, a page layer, a matrix, a fill,
/// an opacity, an effect, styles and an anchor. Enabled and selected can be set. Hidden and locked
/// can only be read here.
/// </summary>
internal interface IPageBuilder : IDataSource
{
	IResourceNode GetResourceNode();

	IElementNode2 GetLayer();

	void SetLayer(IElementNode2 layer);

	IElementList GetMatrix();

	IPdfDictionary2 GetFill();

	double GetOpacity();

	ITableLayout GetEffect();

	IStyleCollection GetStyles();

	IRealValue GetAnchor();

	IElementNode2 GetPageLayer();

	bool IsEnabled();

	void SetEnabled(bool enabled);

	bool IsHidden();

	bool IsLocked();

	bool IsSelected();

	void SetSelected(bool selected);
}
