/// <summary>
/// Gives read-only access to a layer's header, footer, item list, parent and layout, plus visible,
/// locked, hidden and printable flags.
/// </summary>
internal interface ILayerContainer
{
	HeaderBlock GetHeader();
	FooterBlock GetFooter();
	ExpressionList<ListItem> GetItems();
	BindingBase GetParent();
	bool IsVisible();
	bool IsLocked();
	bool IsHidden();
	bool IsPrintable();
	LayoutInfo GetLayout();
}
