/// <summary>
/// Binds an ImageBrush under a RenderState, given a caller-supplied List of BrushEntry items.
/// </summary>
internal interface IBindingHandler

{
	void Bind(ImageBrush brush, RenderState state, System.Collections.Generic.List<BrushEntry> entries);

}
