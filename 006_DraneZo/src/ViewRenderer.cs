/// <summary>
/// Renders a stored Document7 by passing its owner, the print session, a default render state and a
/// single element-set enumerator over the content to ElementProcessor2.
/// </summary>
internal sealed class ViewRenderer : RenderableBase2
{
	private readonly DisposableBase2 owner;

	private Document7 content;

	internal ViewRenderer(DisposableBase2 owner, Document7 content, EnumerableSourceBase source)
		: base(source)
	{
		this.owner = owner;
		this.SetContent(content);
	}

	internal Document7 GetContent()
	{
		return this.content;
	}

	private void SetContent(Document7 value)
	{
		this.content = value;
	}

	public override void Render(IPrintSession session, System.Threading.CancellationToken cancellationToken)
	{
		// The state gets false, a null bounds tracker and no rectangle, and each call builds a new
		// enumerator over the content.
		ElementProcessor2.ProcessElements(this.owner, session, new RenderState7(false, (BoundsTracker4)null, default(System.Nullable<System.Drawing.RectangleF>)), cancellationToken, new EnumerableSourceBase[1] { new ElementSetEnumerator(this.owner, this.GetContent()) });
	}
}
