/// <summary>
/// Holds a page style, metrics provider, run properties and render state, each created with a
/// default the first time it is read; setting one to null makes the next read create a fresh
/// default. CreateLayoutBlock combines the invocation's context, position and offset with the
/// render-state bounds into a BoundsSource, then wraps it in a LayoutBlock sized by the render
/// state's width and height. ArrangeItems turns a bounds rectangle into a transform, applies its
/// matrix to every path item in the group and then gives the group the transformed bounds.
/// </summary>
internal abstract class ElementBase3 : ContainerHolder
{
	private PageStyle2 pageStyle;
	private MetricsProvider metricsProvider;
	private RunProperties runProperties;
	private LayoutBox4 renderState;
	public override LayoutBox4 RenderState()
	{
		if (renderState == null) {
			renderState = new LayoutBox4();
		}
		return renderState;
	}
	public void SetRenderState(LayoutBox4 value)
	{
		renderState = value;
	}
	protected LayoutBlock CreateLayoutBlock(Invocation invocation)
	{
		BoundsSource source = new BoundsSource(this, invocation.GetContext(), invocation.GetPosition(), GetRunProperties());
		// The source's bounds come from the lazily created render state, so an element that was
		// never laid out still passes the bounds of a new LayoutBox4.
		source.SetBounds(RenderState().GetBounds());
		source.SetOffset(invocation.GetOffset());
		LayoutBlock block = new LayoutBlock(RenderState().GetWidth(), RenderState().GetHeight(), GetMetricsProvider(), GetContainer(), source, GetPageStyle().GetPageSize());
		return block;
	}
	protected void ArrangeItems(DrawingContext2 context, GroupElement2 group)
	{
		System.Drawing.RectangleF bounds;
		// Items are placed against the parent's bounds when there is a parent; only a root element
		// uses its own render-state bounds.
		if (GetParent() == null) {
			bounds = RenderState().GetBounds();
		} else {
			bounds = GetParent().RenderState().GetBounds();
		}
		TransformResult transform = context.Transform(bounds);
		// Items that are not PathElement keep their geometry, but the group bounds set below still
		// change.
		for (int i = 0; i < group.GetCount(); i++) {
			PathElement path = group[i] as PathElement;
			if (path != null) {
				path.ApplyMatrix(transform.GetMatrix());
			}
		}
		group.SetBounds(transform.GetBounds());
	}
	public PageStyle2 GetPageStyle()
	{
		if (pageStyle == null) {
			pageStyle = new PageStyle2();
		}
		return pageStyle;
	}
	public void SetPageStyle(PageStyle2 value)
	{
		pageStyle = value;
	}
	public MetricsProvider GetMetricsProvider()
	{
		if (metricsProvider == null) {
			metricsProvider = new DefaultMetricsProvider();
		}
		return metricsProvider;
	}
	public void SetMetricsProvider(MetricsProvider value)
	{
		metricsProvider = value;
	}
	public RunProperties GetRunProperties()
	{
		if (runProperties == null) {
			runProperties = new RunProperties();
		}
		return runProperties;
	}
	public void SetRunProperties(RunProperties value)
	{
		runProperties = value;
	}
}
