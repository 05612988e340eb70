/*
 * Renders an SVG root element as an image resource and computes its intrinsic size. Drawing either
 * passes straight into a render context through a wrapper that skips the root element and applies
 * a scale, or goes into an in-memory PNG that the painter draws or decodes. An XML loader reads a
 * seekable stream twice: the first pass hands base64 payloads, keyed by integer id, to the sink,
 * and the second pass streams nodes into the same sink. The rest is a line element with four
 * lazily built lengths, a fixed-capacity byte buffer and a matrix record reader.
 */
using System;
using System.IO;
using System.Xml;

internal sealed partial class SvgImage2 : CachedResource2
{
	/// <summary>
	/// Set by all three constructors; `TryDrawRect` and `DrawItem` in the direct renderer compare
	/// against it to leave the root itself undrawn.
	/// </summary>
	private SvgSvgElement rootElement;
	/// <summary>
	/// Only the stream-based constructors set this, so it stays null for an image built from an
	/// existing element, and `Dispose2` checks for that.
	/// </summary>
	private SourceDocument document;
	private int index;
	private ChartSeries sizeContext;
	/// <summary>
	/// Filled by the first `ComputeSize` call and returned unchanged afterwards, whatever scale is
	/// passed.
	/// </summary>
	private Tuple<float?, float?> cachedSize;
	private ResourceHandle2 resourceHandle;

	public SvgImage2(DocumentStream2 stream, CreationContext context, int index, ChartSeries parentContext)
	{
		this.index = index;
		context = context.gqxj();
		// The context was first replaced with the result of `gqxj()`, and the document is created
		// through that replaced context.
		document = (SourceDocument)context.gqyb(stream);
		rootElement = document.RootElement;
		sizeContext = new ChartSeries(rootElement, parentContext);
	}

	public SvgImage2(CreationContext context, IImageResource resource, int index, ChartSeries parentContext)
	{
		this.index = index;
		context = context.gqxj();
		// The resource bytes are wrapped as content named after the resource and passed through
		// the context's network object; the document is parsed while all three disposables are
		// still open.
		using (MemoryStream data = new System.IO.MemoryStream(resource.GetData()))
			using (var content = HttpContentFactory.CreateWithType(data, resource.GetName()))
				using (var stream = context.Network.__nee0972bbbc2a5e6b2b10f2da(content))
				{
					document = (SourceDocument)context.gqyb(stream);
					rootElement = document.RootElement;
					sizeContext = new ChartSeries(rootElement, parentContext);
				}
	}

	public SvgImage2(SvgElement element, int index, ChartSeries parentContext)
	{
		this.index = index;
		rootElement = (SvgSvgElement)element;
		sizeContext = new ChartSeries(rootElement, parentContext);
		// The values read by this loop are not stored.
		var count = ((IDomNodeFactory)((CreationContext)rootElement.OwnerDocument.Context).gqxu()).GetChildCount();
		var style = XmlHelpers.GetAttribute(rootElement);
		for (int i = 0; i < count; i++)
			style.GetValue(i);
	}

	public override bool IsRenderable()
	{
		return true;
	}

	private void DrawDirect(float width, float height, IRenderContext target, IGraphicsBackend transformFactory, Nullable<System.Drawing.RectangleF> clip)
	{
		var factory = new { Owner = this, TransformFactory = transformFactory, Target = target };
		// Passing `false` here and `true` in `RenderToPng` selects between the two render paths
		// for the same width and height.
		var key = gttm(width, height, false);
		// The callback receives a handler and a scale pair and wraps the caller's target, so
		// drawing lands directly in the existing context.
		gttn(key, (handler, scale) => new ClippedRenderer(factory.Target, handler, scale, factory.Owner.rootElement, factory.TransformFactory), false, clip, factory.TransformFactory);
	}

	private byte[] RenderToPng(float width, float height, IGraphicsBackend transformFactory, Nullable<System.Drawing.RectangleF> clip)
	{
		var key = gttm(width, height, true);
		var outputStream = new MemoryStream();
		try
		{
			// Output goes into the local memory stream, and `ToArray` copies it before the
			// `finally` disposes the stream.
			gttn(key, (handler, scale) => new ScaledRenderer(handler, outputStream, scale, transformFactory), true, clip, transformFactory);
			return outputStream.ToArray();
		}
		finally
		{
			if (outputStream != null)
				outputStream.Dispose();
		}
	}

	public override void DrawBitmap(Painter painter, IBitmapCanvas canvas, float width, float height, RenderOptions options)
	{
		// A zero dimension returns before any rendering, so no empty bitmap is created.
		if (width == 0 || height == 0)
			return;
		using (var bitmap = painter.gvxc().__n9bc08222b4821a38c04759e4(RenderToPng(width, height, painter.gvxc(), null)))
		{
			// The source rectangle covers the whole decoded bitmap, and the destination is the
			// requested size converted through `ComparableValue`, so the bitmap is stretched to
			// fit.
			canvas.DrawImage(new System.Drawing.Rectangle(0, 0, bitmap.__n82ebfe51149e986c07e88cc6(), bitmap.__n075407b7edde781406566adf()), new System.Drawing.Rectangle(0, 0, ComparableValue.bcls(width).bcly(), ComparableValue.bcls(height).bcly()), bitmap);
		}
	}

	public override void Draw(Painter painter, IRenderContext context, float width, float height, RenderOptions options)
	{
		Draw(painter, context, width, height, options, null);
	}

	public override void Draw(Painter painter, IRenderContext context, float width, float height, RenderOptions options, Nullable<System.Drawing.RectangleF> clip)
	{
		if (width == 0 || height == 0)
			return;
		// When `gvxb()` returns anything other than 1, the image is rasterized and drawn as PNG
		// bytes; only a value of 1 takes the direct path.
		if (painter.gvxb() != 1)
		{
			{
				var bytes = RenderToPng(width, height, painter.gvxc(), clip);
				// An empty rendering is dropped instead of being sent to the painter.
				if (bytes.Length == 0)
					return;
				painter.gvxm(bytes, CodecKind.png, new System.Drawing.RectangleF(0, 0, width, height));
			}
		}
		else
			DrawDirect(width, height, context, painter.gvxc(), clip);
	}

	public override Tuple<Nullable<float>, Nullable<float>> ComputeSize(float scale)
	{
		if (cachedSize != null)
			return cachedSize;
		// The first check takes the value as a float. Otherwise, when the value passes `bcmd()`
		// and the reference passes `bcma()`, their product is used. Any other case gives 0, which
		// the code treats as unknown.
		Func<ComparableValue, ComparableValue, float> resolveLength = (value, reference) =>
		{
			if (value.bcma())
				return (float)value;
			if (value.bcmd() && reference.bcma())
				return (float)(value * reference);
			return 0;
		};
		// The reference lengths come from the parent size context held in `cxaz`.
		var width = resolveLength(sizeContext.cxbw(), sizeContext.cxaz.cxbw());
		var height = resolveLength(sizeContext.cxby(), sizeContext.cxaz.cxby());
		var viewBox = rootElement.ViewBox.AnimVal;
		var resultWidth = width != 0 ? (Nullable<float>)width : null;
		var resultHeight = height != 0 ? (Nullable<float>)height : null;
		// The ratio is reset before it is recomputed, so a missing ratio stays null.
		this.eisc(null);
		// Given an explicit width and height, their ratio wins. Otherwise the ratio comes from the
		// viewBox, but only if both viewBox sides are nonzero. For example, with viewBox 200×100
		// and width 50, `eisc` receives 2 and the missing height becomes 50 divided by `eisb()`.
		if (viewBox.Width != 0 || viewBox.Height != 0)
		{
			if (width != 0 && height != 0)
				this.eisc(width / height);
			else if (viewBox.Width != 0 && viewBox.Height != 0)
			{
				this.eisc(viewBox.Width / viewBox.Height);
				if (width != 0)
					resultHeight = width / eisb();
				else if (height != 0)
					resultWidth = height * eisb();
			}
		}
		else if (width != 0 && height != 0)
			this.eisc(width / height);
		return cachedSize = Tuple.Create(resultWidth, resultHeight);
	}

	/// <summary>
	/// The handle, then the document, then the size context are disposed, and the base class runs
	/// last.
	/// </summary>
	protected override void Dispose2(bool disposing)
	{
		if (disposing)
		{
			if (resourceHandle != null)
				resourceHandle.Dispose();
			if (document != null)
			{
				document.Dispose();
				document = null;
			}
			sizeContext.Dispose();
		}
		base.Dispose2(disposing);
	}

	/// <summary>
	/// Forwards drawing calls to a wrapped target, skips the SVG root element, and brackets the
	/// content with a scale transform.
	/// </summary>
	private sealed class ClippedRenderer : OptionHolder, IRenderContext, IDisposable
	{
		private IRenderContext target;
		private Tuple<float, float> scale;
		private RequestHandler handler;
		private SvgSvgElement rootElement;
		private readonly IGraphicsBackend transformFactory;

		public ClippedRenderer(IRenderContext target, RequestHandler handler, Tuple<float, float> scale, SvgSvgElement rootElement, IGraphicsBackend transformFactory)
		{
			this.target = target;
			this.scale = scale;
			// The handler is cloned through `ActionResult.dez`, so the clone is what `GetCanvas`
			// returns.
			this.handler = (RequestHandler)ActionResult.dez.Clone(handler);
			this.rootElement = rootElement;
			this.transformFactory = transformFactory;
		}
		public ActionResult GetCanvas() { return handler; }
		public RenderState GetState() { return target.GetState(); }
		public void AddRect(System.Drawing.RectangleF rect) { target.AddRect(rect); }
		public void SetBrush(DocumentContext context)
		{
		}

		public bool TryDrawRect(Element6 element, System.Drawing.RectangleF rect)
		{
			// Reporting the root as handled keeps the target from drawing the outer SVG element,
			// while its children still pass through.
			if (rootElement.Equals(element))
				return true;
			return target.TryDrawRect(element, rect);
		}
		public void __nc3d3598bccd8efeedfd75618(System.Drawing.SizeF size)
		{
			// The state is saved before the scale matrix (Item1, 0, 0, Item2, 0, 0) is applied.
			// `EndPath` restores it under the same condition, so the two calls must stay paired.
			// At scale 1 neither one touches the state.
			if (scale.Item1 != 1 || scale.Item2 != 1)
			{
				Save();
				target.GetState().__n892fece9082bb4022bf7ac5d(transformFactory.__nd31ae36acb27250cd87455a7(scale.Item1, 0, 0, scale.Item2, 0, 0));
			}
		}
		public void SetFont(DrawMode mode) { target.SetFont(mode); }
		public void Flush() { target.Flush(); }
		public void CurveTo(System.Drawing.PointF first, System.Drawing.PointF second, System.Drawing.PointF end) { target.CurveTo(first, second, end); }
		/// <summary>
		/// Does nothing, so the wrapped target stays open for its owner.
		/// </summary>
		public void Dispose() { }
		public void DrawImage(byte[] data, CodecKind codec, System.Drawing.RectangleF bounds) { target.DrawImage(data, codec, bounds); }
		public void __nfea8e18d0146ec296a91d26f() { }
		public void DrawItem(Element6 element)
		{
			if (rootElement.Equals(element))
				return;
			target.DrawItem(element);
		}
		public void EndPath()
		{
			if (scale.Item1 != 1 || scale.Item2 != 1)
			{
				Restore();
			}
		}
		public void SetPen(DrawMode mode) { target.SetPen(mode); }
		public void DrawString(string text, System.Drawing.PointF location) { target.DrawString(text, location); }
		public void Dispose3() { }
		public void __n7cbac6873ccd8182fdc1d518(System.Drawing.PointF point) { target.__n7cbac6873ccd8182fdc1d518(point); }
		public void MoveTo(System.Drawing.PointF point) { target.MoveTo(point); }
		public void Restore() { target.Restore(); }
		public void Save() { target.Save(); }
		public void ClosePath() { target.ClosePath(); }
		public void SetFill(DrawMode mode) { target.SetFill(mode); }
		public void DrawText(string text, System.Drawing.PointF location) { target.DrawText(text, location); }
	}

	/// <summary>
	/// Writes into the stream given to the base class, adding a scale transform after the base size
	/// setup.
	/// </summary>
	private sealed class ScaledRenderer : ImagingTypes
	{
		private Tuple<float, float> scale;
		private readonly IGraphicsBackend transformFactory;
		public ScaledRenderer(RequestHandler handler, Stream stream, Tuple<float, float> scale, IGraphicsBackend transformFactory)
			: base(handler, stream)
		{
			this.scale = scale;
			this.transformFactory = transformFactory;
		}
		public override void __nc3d3598bccd8efeedfd75618(System.Drawing.SizeF size)
		{
			// The base setup runs first. The matrix is then applied to the state from `gzlb()`
			// before `Save`, which is the reverse of the order in `ClippedRenderer`.
			base.__nc3d3598bccd8efeedfd75618(size);
			if (scale.Item1 != 1 || scale.Item2 != 1)
			{
				gzlb().__n892fece9082bb4022bf7ac5d(transformFactory.__nd31ae36acb27250cd87455a7(scale.Item1, 0, 0, scale.Item2, 0, 0));
				Save();
			}
		}
		public override void PopScale()
		{
			// The restore runs only when a scale was applied, and before the base `PopScale`.
			if (scale.Item1 != 1 || scale.Item2 != 1)
			{
				Restore();
			}
			base.PopScale();
		}
	}

	/// <summary>
	/// Pairs a handler with horizontal and vertical scale factors.
	/// </summary>
	private struct RenderKey
	{
		public readonly RequestHandler Surface;
		public readonly float ScaleX;
		public readonly float ScaleY;
		public RenderKey(RequestHandler surface, float scaleX, float scaleY) { Surface = surface; ScaleX = scaleX; ScaleY = scaleY; }
	}
}

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("SVGLineElement")]
[Priority(PriorityLevel.mozilla_v31 | PriorityLevel.mozilla_v35 | PriorityLevel.SAFARI_V5 | PriorityLevel.SAFARI_V4 | PriorityLevel.SAFARI_V3 | PriorityLevel.OPERA1051)]
internal sealed class SvgLineElement : ElementKind41
{
	private AnimatedLength2 x1; private AnimatedLength2 y1; private AnimatedLength2 x2; private AnimatedLength2 y2;

	[DomName("x1")]
	public LengthValue4 X1
	{
		get
		{
			// Each length is created on first access, bound to this element and to a name looked
			// up in `StringTable5`, and is reused afterwards.
			if (x1 == null)
				x1 = new AnimatedLength2(this, StringTable5.Lookup(-844994187));
			return x1.__n239081240f4a52041fe794af();
		}
	}

	[DomName("y1")]
	public LengthValue4 Y1
	{
		get
		{
			if (y1 == null)
				y1 = new AnimatedLength2(this, StringTable5.Lookup(-844994180));
			return y1.__n239081240f4a52041fe794af();
		}
	}

	[DomName("x2")]
	public LengthValue4 X2
	{
		get
		{
			if (x2 == null)
				x2 = new AnimatedLength2(this, StringTable5.Lookup(-844750718));
			return x2.__n239081240f4a52041fe794af();
		}
	}

	[DomName("y2")]
	public LengthValue4 Y2
	{
		get
		{
			if (y2 == null)
				y2 = new AnimatedLength2(this, StringTable5.Lookup(-844991386));
			return y2.__n239081240f4a52041fe794af();
		}
	}
}

internal sealed class SvgXmlLoader
{
	private IXmlReaderSink sink; private IHeaderSink errorListener;

	public void SetErrorListener(IHeaderSink listener) { errorListener = listener; }
	public void SetContentHandler(IXmlReaderSink handler) { sink = handler; }
	public void Load(Stream stream)
	{
		// The stream must be seekable, because both passes start at the same position.
		var position = stream.Position;
		// A null resolver keeps the reader from fetching external entities or DTDs.
		ReadEmbeddedData(new System.Xml.XmlTextReader(stream) { XmlResolver = null });
		stream.Position = position;
		ReadDocument(new System.Xml.XmlTextReader(stream) { XmlResolver = null });
	}
	private void ReadEmbeddedData(XmlReader reader)
	{
		// The first pass runs only when the sink can also accept bytes.
		var writer = sink as IByteWriter;
		byte[] data = null;
		int id = -1;
		if (writer == null)
			return;
		try
		{
			while (reader.Read())
			{
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
						var name = reader.Name;
						if (name == StringTable5.Lookup(-844176554))
						{
							// This jumps to the next sibling with the second looked-up name. If
							// none is found, the pass ends. If `Read()` fails, the `continue` lets
							// the outer `Read()` end the loop.
							if (!reader.Read() || reader.ReadToNextSibling(StringTable5.Lookup(-845047438)))
								continue;
							else
								return;
						}
						else if (name == StringTable5.Lookup(-844224748))
						{
							// The id must parse as an int. If it does, any earlier payload is
							// cleared; if not, the id becomes -1 and nothing is written for this
							// element.
							if (reader.MoveToAttribute(StringTable5.Lookup(-844739740)) && int.TryParse(reader.Value, out id))
								data = null;
							else
								id = -1;
						}
						break;
					case XmlNodeType.EndElement:
						if (reader.Name == StringTable5.Lookup(-845047438))
							return;
						else if (reader.Name == StringTable5.Lookup(-844224748))
						{
							// Writes only when both an id and a decoded payload are present; the
							// payload comes from the last text node.
							if (id != -1 && data != null)
							{
								writer.WriteBytes(id, data);
							}
						}
						break;
					case XmlNodeType.Text:
						{
							// Text that is not valid base64 throws, which is reported and rethrown
							// below.
							data = Convert.FromBase64String(reader.Value);
							break;
						}
					case XmlNodeType.Attribute:
						break;
				}
			}
		}
		catch (Exception ex)
		{
			// The message goes to the listener if one is set, and the exception is always
			// rethrown.
			if (errorListener != null)
				errorListener.__nfa87606038274011e8ca1eb3(ex.Message);
			throw;
		}
	}
	public void ReadDocument(XmlTextReader reader)
	{
		var dispatch = true;
		var nodeType = XmlNodeType.None;
		try
		{
			while (reader.Read())
			{
				dispatch = true;
				nodeType = reader.NodeType;
				// The inner loop lets one read be dispatched again under a synthetic or updated
				// node type without calling `Read()`.
				while (dispatch)
				{
					dispatch = false;
					switch (nodeType)
					{
						case XmlNodeType.Element:
							var name = reader.Name;
							if (name == StringTable5.Lookup(-844176554))
							{
								sink.__n7004888a0b82becbe74731e0();
							}
							else
								sink.ReadFrom(reader);
							// An empty element has no end tag of its own, so a synthetic
							// `EndElement` is dispatched to keep the sink balanced.
							if (reader.IsEmptyElement)
							{
								nodeType = XmlNodeType.EndElement;
								dispatch = true;
							}
							else if (name == StringTable5.Lookup(-845047438))
							{
								// `Skip` drops the element's children and end tag, although the
								// sink already saw its start. The node the reader lands on is
								// dispatched at once so the outer `Read()` does not pass over it.
								reader.Skip();
								nodeType = reader.NodeType;
								dispatch = true;
							}
							break;
						case XmlNodeType.Text:
							sink.WriteText(reader.Value);
							// This dispatches again only if the reader itself now sits on an
							// element or end element.
							if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.EndElement)
							{
								nodeType = reader.NodeType;
								dispatch = true;
							}
							break;
						// Whitespace is passed on as text; node types without a case are ignored.
						case XmlNodeType.Whitespace:
							sink.WriteText(reader.Value);
							break;
						case XmlNodeType.Attribute:
							break;
						case XmlNodeType.EndElement:
							if (reader.Name == StringTable5.Lookup(-844176554))
								sink.__nfea8e18d0146ec296a91d26f();
							else
								sink.ReadNode(reader);
							break;
					}
				}
			}
		}
		catch (Exception ex)
		{
			if (errorListener != null)
				errorListener.__nfa87606038274011e8ca1eb3(ex.Message);
			throw;
		}
	}
}

internal sealed class ByteWriter
{
	/// <summary>
	/// `length` counts bytes written; writing past the capacity throws from the array bounds.
	/// </summary>
	private byte[] buffer; private int length;
	public ByteWriter(int capacity) { buffer = new byte[capacity]; }
	public void WriteByte(byte value) { buffer[length++] = value; }
	/// <summary>
	/// Returns the whole buffer at full capacity; `GetLength` tells how many bytes are meaningful.
	/// </summary>
	public byte[] ToArray() => buffer;
	public int GetLength() => length;
}

internal sealed class MatrixRecord : BinaryRecord
{
	private byte[] rawData; private float[] matrix = new float[9];
	public MatrixRecord() { }
	public override void Read(BigEndianReader3 reader)
	{
		// The kind is checked right after it is read, so an unsupported kind throws
		// `InvalidFormatError` before the rest is consumed.
		gxvp = (MatrixKind)reader.ReadUIntBE();
		__ndad260c160f4d87c296b47ea();
		gxvq = reader.ReadUIntBE();
		// Replaces the default array with the values read.
		matrix = reader.ReadFixedArray(9);
	}
	protected override void __ndad260c160f4d87c296b47ea()
	{
		if (gxvp != MatrixKind.sf32)
			throw new InvalidFormatError();
	}

	public float[] GetMatrix() => matrix;
}
