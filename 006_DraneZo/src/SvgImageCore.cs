/*
 * Wraps an SVG root element as a drawable image. Each constructor obtains a root element in one of
 * three ways: loading a document from a window, loading in-memory bytes through a session and
 * window, or taking an existing element. It then pairs that element with dimension options.
 * ResolveSize turns those options and the viewBox into an optional width and height and caches the
 * pair in size. The Graphics overload of Draw always rasterizes and stretches the bitmap into the
 * target box, while the canvas overload rasterizes only when the renderer scale is not 1 and
 * otherwise draws vectors.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed partial class SvgImage : ElementBase3
{
	private SvgRootElement svgElement;
	/// <summary>
	/// Set only by the two loading constructors; it stays null when an existing element is wrapped,
	/// so Dispose4 then has no document to release.
	/// </summary>
	private SvgDocument svgDocument;
	private int dpi;
	private Options2 kdKeepaspectRatioDimensions;
	/// <summary>
	/// Holds the result of the first ResolveSize call; it is null until then and is returned
	/// unchanged on every later call.
	/// </summary>
	private Tuple<float?, float?> size;

	public SvgImage(ISecondSlot window, IDocumentContext integration, int dpi, Options2 customDimensions)
	{
		this.dpi = dpi;
		integration = integration.GetAttribs();
		this.svgDocument = (SvgDocument)integration.Load(window);
		this.svgElement = this.svgDocument.RootElement;
		this.kdKeepaspectRatioDimensions = new Options2((Element2)this.svgElement, customDimensions);
	}

	public SvgImage(IDocumentContext integration, ITextSource2 source, int dpi, Options2 customDimensions)
	{
		this.dpi = dpi;
		integration = integration.GetAttribs();
		// The stream, session and window live only for the load; each is disposed when its using
		// block ends, after the root element and dimension options have been taken.
		using (MemoryStream memoryStream = new MemoryStream(source.GetBytes()))
		{
			using (HttpSession session = SessionFactory.Create(memoryStream, source.GetText()))
			{
				using (ISecondSlot svgdoc = integration.Network.OpenWindow(session))
				{
					this.svgDocument = (SvgDocument)integration.Load(svgdoc);
					this.svgElement = this.svgDocument.RootElement;
					this.kdKeepaspectRatioDimensions = new Options2((Element2)this.svgElement, customDimensions);
				}
			}
		}
	}

	public SvgImage(IResource element, int dpi, Options2 customDimensions)
	{
		this.dpi = dpi;
		// The cast requires the resource to be an SvgRootElement; no document is loaded or owned
		// here, so svgDocument stays null.
		this.svgElement = (SvgRootElement)element;
		this.kdKeepaspectRatioDimensions = new Options2((Element2)this.svgElement, customDimensions);
		// The count comes from the owning document's CSS engine, and the loop reads that many
		// values from the element's resolved style by index without keeping them.
		int num = ((IPriorityProvider)((IDocumentContext)this.svgElement.OwnerDocument.Context).CSSEngine).GetPriority();
		CssStyleDeclaration style = StyleResolver.GetStyle((Element2)this.svgElement);
		for (int i = 0; i < num; i++)
		{
			style.GetValue(i);
		}
	}

	public override void Draw(DiagramRenderer graphics, Graphics g, float width, float height, RenderOptions2 assetCache)
	{
		// A zero width or height draws nothing and skips rasterizing entirely.
		if (width == 0f || height == 0f)
		{
			return;
		}
		// Rasterizes at the requested size; an empty array means nothing was produced, otherwise
		// the bytes are decoded as a bitmap and stretched into the 0,0,width,height box.
		byte[] array = this.DoDrawAsBitmap(width, height);
		if (array.Length == 0)
		{
			return;
		}
		using (MemoryStream stream = new MemoryStream(array))
		{
			using (Bitmap image = new Bitmap(stream))
			{
				g.DrawImage((Image)image, 0f, 0f, width, height);
			}
		}
	}

	public override void Draw(DiagramRenderer graphics, IGraphicsCanvas2 canvas, float width, float height, RenderOptions2 assetCache)
	{
		if (width == 0f || height == 0f)
		{
			return;
		}
		// Any scale other than 1 goes through a PNG bitmap placed in the target rectangle; at
		// scale 1 the SVG is drawn as vectors straight onto the canvas.
		if (graphics.CurrentScale() != 1f)
		{
			byte[] array = this.DoDrawAsBitmap(width, height);
			if (array.Length == 0)
			{
				return;
			}
			graphics.DrawImageBytes(array, ImageFormat2.Png, new RectangleF(0f, 0f, width, height));
		}
		else
		{
			this.DoDraw(width, height, canvas);
		}
	}

	public override Tuple<float?, float?> ResolveSize(float sizeFromViewPort)
	{
		if (this.size != null)
		{
			return this.size;
		}
		// Resolves one length: an absolute length is used as is, a percentage only against an
		// absolute viewport length (50% of 300 gives 150), and anything else gives 0, which the
		// code below treats as unknown.
		Func<Quantity, Quantity, float> del = (Quantity length, Quantity viewPortLength) =>
		{
			if (length.IsAbsolute())
			{
				return (float)length;
			}
			if (length.IsPercentage() && viewPortLength.IsAbsolute())
			{
				return (float)(length * viewPortLength);
			}
			return 0f;
		};
		float width = del(this.kdKeepaspectRatioDimensions.GetWidth(), this.kdKeepaspectRatioDimensions.Parent.GetWidth());
		float height = del(this.kdKeepaspectRatioDimensions.GetHeight(), this.kdKeepaspectRatioDimensions.Parent.GetHeight());
		SvgRect animVal = this.svgElement.ViewBox.AnimVal;
		// Zero becomes null so the caller sees an unresolved dimension rather than a size of 0.
		float? resultWidth = width != 0f ? width : (float?)null;
		float? resultHeight = height != 0f ? height : (float?)null;
		// Clears any earlier ratio so that a case below which sets none leaves it null.
		SetAspectRatio(null);
		// With a viewBox, two known sides fix the ratio; with one known side, a viewBox whose
		// sides are both nonzero gives the ratio and fills in the other side, e.g. width 200 and
		// viewBox 400 by 100 give ratio 4 and height 50.
		if (animVal.Width != 0f || animVal.Height != 0f)
		{
			if (width != 0f && height != 0f)
			{
				SetAspectRatio(width / height);
			}
			else if (animVal.Width != 0f && animVal.Height != 0f)
			{
				SetAspectRatio(animVal.Width / animVal.Height);
				if (width != 0f)
				{
					resultHeight = width / GetAspectRatio();
				}
				else if (height != 0f)
				{
					resultWidth = height * GetAspectRatio();
				}
			}
		}
		else if (width != 0f && height != 0f)
		{
			SetAspectRatio(width / height);
		}
		this.size = Tuple.Create<float?, float?>(resultWidth, resultHeight);
		return this.size;
	}

	protected override void Dispose4(bool disposing)
	{
		if (disposing)
		{
			// Nulling the field makes a second call skip the document; the dimension options are
			// disposed on every call with disposing true.
			if (this.svgDocument != null)
			{
				this.svgDocument.Dispose();
				this.svgDocument = null;
			}
			this.kdKeepaspectRatioDimensions.Dispose();
		}
		base.Dispose4(disposing);
	}

	/// <summary>
	/// Path renderer that scales the whole scene by factor: after the base setup it applies a scale
	/// matrix to the current state and opens a path, and EndScene closes that path before the base
	/// teardown, both only when a factor differs from 1.
	/// </summary>
	private sealed class ScaledImage : PathRenderer
	{
		private Tuple<float, float> factor;

		public ScaledImage(DocumentSource2 source, Stream stream, Tuple<float, float> factor)
			: base(source, stream)
		{
			this.factor = factor;
		}

		public override void BeginScene(SizeF e)
		{
			base.BeginScene(e);
			if (factor.Item1 != 1f || factor.Item2 != 1f)
			{
				PeekState().ApplyTransform(new Matrix(factor.Item1, 0f, 0f, factor.Item2, 0f, 0f));
				BeginPath();
			}
		}

		public override void EndScene()
		{
			if (factor.Item1 != 1f || factor.Item2 != 1f)
			{
				ClosePath();
			}
			base.EndScene();
		}
	}

	/// <summary>
	/// Canvas that forwards drawing to inner, skips the root element itself (ShouldSkip returns
	/// true and Clip ignores it) and makes state saving, flushing, document attachment and Dispose
	/// no-ops, so inner is not disposed through it.
	/// </summary>
	private sealed class DelegatingCanvas : RenderBase, IGraphicsCanvas2, IDisposable
	{
		private IGraphicsCanvas2 inner;
		private Tuple<float, float> factor;
		private DocumentSource2 state;
		private SvgRootElement root;

		public DelegatingCanvas(IGraphicsCanvas2 inner, DocumentSource2 state, Tuple<float, float> factor, SvgRootElement root)
		{
			this.inner = inner;
			this.factor = factor;
			// GetCurrentState returns the clone made here by the factory, not the DocumentSource2
			// passed in.
			this.state = (DocumentSource2)ChangeResult.Factory.Clone(state);
			this.root = root;
		}

		public ChangeResult GetCurrentState()
		{
			return state;
		}

		public StrokeStyle GetBrushState()
		{
			return inner.GetBrushState();
		}

		public void AddRectangle(RectangleF rect)
		{
			inner.AddRectangle(rect);
		}

		public void AttachDocument(Document3 document)
		{
		}

		public bool ShouldSkip(Element2 element, RectangleF bounds)
		{
			if (root.Equals(element))
			{
				return true;
			}
			return inner.ShouldSkip(element, bounds);
		}

		public void BeginScene(SizeF e)
		{
			// The scale matrix goes onto the inner canvas's brush state after a path is opened;
			// EndScene closes that path under the same condition.
			if (factor.Item1 != 1f || factor.Item2 != 1f)
			{
				BeginPath();
				inner.GetBrushState().ApplyTransform(new Matrix(factor.Item1, 0f, 0f, factor.Item2, 0f, 0f));
			}
		}

		public void FillWithMode(FillMode mode)
		{
			inner.FillWithMode(mode);
		}

		public void StrokePath()
		{
			inner.StrokePath();
		}

		public void CurveTo(PointF first, PointF second, PointF end)
		{
			inner.CurveTo(first, second, end);
		}

		public void Dispose()
		{
		}

		public void DrawImageData(byte[] data, ImageFormat2 format, RectangleF rect)
		{
			inner.DrawImageData(data, format, rect);
		}

		public void SaveState()
		{
		}

		public void Clip(Element2 element)
		{
			if (root.Equals(element))
			{
				return;
			}
			inner.Clip(element);
		}

		public void EndScene()
		{
			if (factor.Item1 != 1f || factor.Item2 != 1f)
			{
				ClosePath();
			}
		}

		public void SetFillMode(FillMode mode)
		{
			inner.SetFillMode(mode);
		}

		public void DrawText(string text, PointF point)
		{
			inner.DrawText(text, point);
		}

		public void Flush()
		{
		}

		public void LineTo(PointF point)
		{
			inner.LineTo(point);
		}

		public void MoveTo(PointF point)
		{
			inner.MoveTo(point);
		}

		public void ClosePath()
		{
			inner.ClosePath();
		}

		public void BeginPath()
		{
			inner.BeginPath();
		}

		public void CloseFigure()
		{
			inner.CloseFigure();
		}

		public void ClipWithMode(FillMode mode)
		{
			inner.ClipWithMode(mode);
		}

		public void DrawTextOutline(string text, PointF point)
		{
			inner.DrawTextOutline(text, point);
		}
	}
}
