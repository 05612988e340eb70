/// <summary>
/// Filter link that applies itself to a RenderState to produce a LinePen, and exposes a Next link.
/// </summary>
internal interface IFilterChain

{
	[RequiresMarker(true)]

	LinePen Apply(RenderState state);

	IFilterChain Next();

}
