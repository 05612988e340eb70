/// <summary>
/// Registers itself with its owner's line-box builder before arrangement. Before rendering, it
/// writes its offsets, a dirty flag and its measured extent into render data, and it leaves its
/// parent's size unchanged.
/// </summary>
internal sealed class LayoutBox8 : ElementBase6 {
	private bool isVisible;
	internal bool GetVisible() {
		return this.isVisible;
	}
	internal void SetVisible(bool value) {
		this.isVisible = value;
	}
	protected override void OnBeforeArrange(){
		ContentElement.GetOwner(this).GetLineBoxBuilder().AddBox(this);
	}
	protected override void OnBeforeRender(){
		GetRenderDataField().SetDepthState(GetBaselineOffsetValue(),true,true);
		GetRenderDataField().SetOrderState(GetVerticalOffset(),true,true);
		GetRenderDataField().SetDirty(true);
		GetRenderDataField().SetWidth2(MeasureExtent());
	}
	protected override void UpdateParentSize(){
	}
	/// <summary>
	/// Example: a height of 20, with spacing of 3 before and 5 after, gives 28.
	/// </summary>
	internal int MeasureExtent() {
		int y = (GetIntrinsicSize().GetDisplayKind() != 9) ? GetBounds().GetHeightValue() : (GetContentExtent()
     + (!HasOverflow ? GetLineBoxBuilder().GetFloatBottomFor(this) : 0)
);
		return (y + spacingBefore) + spacingAfter;
	}
}
