/// <summary>
/// Imaging writer tied to an owner element. It refuses to attach that owner to itself, reapplies a
/// pending transform each time the page size is set, and can render its content to a bitmap through
/// the registered render factory. The pending matrix is stored by SetPending and only takes effect
/// on a later SetPageSize call.
/// </summary>
internal sealed class BufferedWriter2 : ImagingTypes
{
	private Element6 owner;

	private IMatrix pending;

	public BufferedWriter2(RequestHandler handler, System.IO.Stream stream, Element6 owner)
		: base(handler, stream)
	{
		using (UsageScope.Tracker.Enter(true, false, stream))
		{
		}
		this.owner = owner;
	}

	internal IMatrix GetPending()
	{
		return pending;
	}

	internal void SetPending(IMatrix matrix)
	{
		pending = matrix;
	}

	internal bool HasOwner()
	{
		return owner != null;
	}

	public override void SetPageSize(System.Drawing.SizeF size)
	{
		base.SetPageSize(size);
		if (pending != null)
		{
			// Applied after the base call, so the pending matrix is the transform in effect once
			// the new page size is set.
			GetGraphics().SetTransform(pending);
		}
	}

	public override bool Attach(Element6 element, System.Drawing.RectangleF bounds)
	{
		CheckNotOwner(element);
		return base.Attach(element, bounds);
	}

	public void CheckNotOwner(Element6 element)
	{
		// Attaching the owner element throws NestedRenderException before the base attach runs.
		if (element.Equals(owner))
		{
			throw new NestedRenderException();
		}
	}

	internal System.Drawing.Bitmap RenderBitmap()
	{
		return PageRenderer3.RendererExtensions.GetBitmap((PageRenderer3)(object)RenderFactory<ImagingTypes.PropertyKey, RequestHandler>.Instance.Create(this));
	}
}
