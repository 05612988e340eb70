/*
 * Session that keeps one source element and an optional overlay. Contains throws mzo for the
 * source element before deferring to the base. SetPageSize reapplies the overlay to the context
 * after resizing, and RenderBitmap takes the bitmap from the wrapped graphics backend.
 */
using System;
using System.Drawing;
using System.IO;

internal sealed class PreviewDocument : SequenceSession
{
	private Element6 source;

	private IPathBuilder4 overlay;

	public PreviewDocument(ServiceHost3 host, Stream stream, Element6 source)
		: base(host, stream)
	{
		// The stream scope is created and disposed at once, before the source is stored.
		using (DisposableFactories.StreamScopes.CreateStreamScope(true, false, stream))
		{
		}
		this.source = source;
	}

	internal IPathBuilder4 GetOverlay()
	{
		return overlay;
	}

	internal void SetOverlay(IPathBuilder4 value)
	{
		overlay = value;
	}

	internal bool HasSource()
	{
		return source != null;
	}

	public override void SetPageSize(SizeF size)
	{
		base.SetPageSize(size);
		if (overlay != null)
		{
			GetContext().Atlas(overlay);
		}
	}

	public override bool Contains(Element6 element, RectangleF bounds)
	{
		CheckSource(element);
		return base.Contains(element, bounds);
	}

	public void CheckSource(Element6 element)
	{
		if (element.Equals(source))
		{
			throw new mzo();
		}
	}

	internal Bitmap RenderBitmap()
	{
		return GraphicsRenderer3.RendererAccessor.GetBitmap((GraphicsRenderer3)(object)DrawingSurfaceWrapper<SequenceSession.IStyleRule, ServiceHost3>.WrapperAccessors.ExtractBackend(this));
	}
}
