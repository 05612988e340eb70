/*
 * Turns a stream of queued drawing items into a stream of output records, and also holds string
 * helpers, a segment list and an alpha-scaling step. PdfPageWriter is a visitor. Refresh pulls
 * items from the input queue and lets each one dispatch back into the Enter/Leave/Visit overrides.
 * Those overrides pass most work to the helper objects built in Initialize, which are handed this
 * writer, and to the position and text routines here, which push PenWidth, FloatTag and chunk
 * records onto the shared output queue. Every visitor step sends its exception to HandleError,
 * which either stores it on the request or rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;

internal sealed class PdfPageWriter : NodeVisitor8, IRefreshable2, IPageContent {
	private DocumentLoader2 document;

	/// <summary>
	/// Items still waiting to be visited; Refresh is its only consumer here.
	/// </summary>
	private BlockingQueue<SizedItem> inputQueue;

	/// <summary>
	/// Records that Refresh and the visitor methods emit, ending with an EmptyTerm marker.
	/// </summary>
	private BlockingQueue<IBinaryData> outputQueue;

	private CanvasView canvas;

	private BitmapExporter bitmapExporter;

	private LayerAssigner layerAssigner;

	private ContentStreamWriter contentWriter;

	private ImageSender imageSender;

	private ColorStateTracker colorTracker;

	private HistoryTracker history;

	private TextBlockRenderer textRenderer;

	/// <summary>
	/// Saved transforms; LeaveRwd pops one back into transform, so it needs a matching earlier
	/// push.
	/// </summary>
	private Stack<TransformInfo> transformStack;

	private TransformInfo transform;

	/// <summary>
	/// Set in EnterEos; Translate subtracts it when writing absolute positions.
	/// </summary>
	private PointF origin;

	/// <summary>
	/// Position that Normalize returns to after text or an image is written.
	/// </summary>
	private PointF textOffset;

	public PdfPageWriter(ResourceBase3 p0, BlockingQueue<SizedItem> p1) {
		transformStack = new Stack<TransformInfo>();
		document = (DocumentLoader2)p0;
		outputQueue = p0.GetOutputQueue();
		inputQueue = p1;
		Initialize();
	}

	private void Initialize() {
		transform = new TransformInfo();
		canvas = new CanvasView(this);
		bitmapExporter = new BitmapExporter(this);
		layerAssigner = new LayerAssigner(this);
		contentWriter = new ContentStreamWriter(this);
		imageSender = new ImageSender(this);
		textRenderer = new TextBlockRenderer(this);
		colorTracker = new ColorStateTracker(this);
		history = new HistoryTracker(this);
	}

	/// <summary>
	/// Visits items until the queue yields one whose IsEnabled() is true; that item is not visited.
	/// The finally block offers the end marker on every exit, including a thrown exception, so a
	/// consumer waiting on the output queue is not left blocked.
	/// </summary>
	public void Refresh() {
		SizedItem item;
		try
		{
			item = inputQueue.Receive();
			do
			{
				item.Accept(this);
				Thread.Sleep(0);
				item = inputQueue.Receive();
			}
			while (!item.IsEnabled());
		}
		catch (ThreadInterruptedException innerException)
		{
			throw new Exception(StringDecoder2.GetString(1581242458), innerException);
		}
		finally
		{
			IBinaryData endMarker = new EmptyTerm();
			try
			{
				outputQueue.Offer(endMarker);
			}
			catch (ThreadInterruptedException innerException2)
			{
				throw new Exception(StringDecoder2.GetString(1581242492), innerException2);
			}
		}
	}

	public override void EnterEos(SizedItem p0) {
		try
		{
			canvas.UpdateCanvas(p0);
		}
		catch (Exception p2)
		{
			HandleError(p2);
		}
		// These values are set even when UpdateCanvas failed and the error was only collected.
		textOffset = new PointF(0f, 8.639999f);
		// The X coordinate is the page width divided by 0.75, so a width of 600 gives an origin X
		// of 800.
		origin = new PointF(canvas.GetSurface().GetPageSize().GetWidth() / 0.75f, 0f);
	}

	private void HandleError(Exception A_0) {
		// In collecting mode the error is stored and the visit goes on with the next step;
		// otherwise it propagates out of the visitor.
		if (document.GetRequest().IsCollectingErrors())
		{
			document.GetRequest().GetErrors().Add(A_0);
			return;
		}
		throw A_0;
	}

	public override void LeaveEos(SizedItem p0) {
		try
		{
			outputQueue.Offer(new PageBreakSymbol());
		}
		catch (Exception p2)
		{
			HandleError(p2);
		}
	}

	public override void LeaveRwd(StyledElement3 p0) {
		try
		{
			// On an empty stack, Stack.Pop throws InvalidOperationException, and that exception
			// goes to HandleError.
			transform = transformStack.Pop();
			contentWriter.ResetTransform(p0, transform);
		}
		catch (Exception p2)
		{
			HandleError(p2);
		}
	}

	public override void VisitZkg(TextBlock2 p0) {
		base.VisitZkg(p0);
		try
		{
			// Fast path: with uniform scale, no rotation, no clip path or clip bounds, and no tree
			// or an identity tree, the text is written directly with WriteText. Every other case
			// goes to contentWriter.RenderTextBlock.
			if (transform.GetScaleX() == transform.GetScaleY() && transform.GetRotationAngleSafe() == 0f && p0.GetClipPath() == null)
			{
				RectangleF rectangleF2 = transform.GetClipBounds();
				if (rectangleF2.IsEmpty && (p0.GetTree() == null || p0.GetTree().IsIdentity()))
				{
					// Pending content-stream output is flushed first, so it comes before the text
					// records in the output queue.
					if (contentWriter.GetReadyState())
					{
						contentWriter.Reset();
					}
					WriteText(p0, false);
					return;
				}
			}
			contentWriter.RenderTextBlock(p0);
		}
		catch (Exception a_)
		{
			HandleError(a_);
		}
	}

	public override void EnterAajf(GraphicsPath2 p0) {
		try
		{
			contentWriter.ApplyTransformEdit(p0);
		}
		catch (Exception p2)
		{
			HandleError(p2);
		}
	}

	public override void LeaveAajf(GraphicsPath2 p0) {
		try
		{
			contentWriter.CommitTransform(p0);
		}
		catch (Exception p2)
		{
			HandleError(p2);
		}
	}

	public override void EnterDwp(ClosedPath p0) {
		try
		{
			contentWriter.BeginStroke(p0);
		}
		catch (Exception p2)
		{
			HandleError(p2);
		}
	}

	public override void LeaveDwp(ClosedPath p0) {
		try
		{
			contentWriter.EndStroke(p0);
		}
		catch (Exception p2)
		{
			HandleError(p2);
		}
	}

	public override void VisitUby(PointPath p0) {
		try
		{
			contentWriter.EmitPolyline(p0);
		}
		catch (Exception p2)
		{
			HandleError(p2);
		}
	}

	public override void VisitWzo(PathShape3 p0) {
		try
		{
			contentWriter.EmitCurve(p0);
		}
		catch (Exception p2)
		{
			HandleError(p2);
		}
	}

	public override void VisitHk(EditableImage p0) {
		try
		{
			if (contentWriter.GetReadyState())
			{
				contentWriter.Reset();
			}
			// Moves back to the text offset before the image is exported, so the export starts
			// from a known position.
			Normalize();
			bitmapExporter.ExportImage(p0, transform);
		}
		catch (Exception p2)
		{
			HandleError(p2);
		}
	}

	public override void VisitPty(LabeledPoint p0) {
	}

	public override void VisitVqw(PositionedLabel p0) {
		try
		{
			layerAssigner.AssignLayer(p0);
		}
		catch (Exception p2)
		{
			HandleError(p2);
		}
	}

	public override void VisitMzu(TextBlock p0) {
		base.VisitMzu(p0);
	}

	public override void VisitWfc(TextLabel p0) {
		base.VisitWfc(p0);
	}

	public override void VisitXhb(MultiLineLabel p0) {
		base.VisitXhb(p0);
	}

	public override bool ShouldVisitUrh(ElementNode6 p0) {
		return base.ShouldVisitUrh(p0);
	}

	/// <summary>
	/// Emits X and Y position records. Each value is (offset + delta) * 0.32, minus the origin when
	/// p2 is true, and then * 10. For example, offset X 10 and p0 40 with p2 false give (3.2 +
	/// 12.8) * 10 = 160. A zero delta emits nothing unless p2 is true, and then both records are
	/// always sent.
	/// </summary>
	public void Translate(float p0, float p1, bool p2) {
		float num = 0.32f;
		float num2 = 0f;
		float num3 = 0f;
		if (p2)
		{
			num2 = origin.X;
			num3 = origin.Y;
		}
		if (p0 != 0f || p2)
		{
			PenWidth obj = new PenWidth();
			obj.Width((transform.GetOffsetX() * num + p0 * num - num2) * 10f);
			obj.IsSet(p2);
			obj.IsEnabled = true;
			outputQueue.Offer(obj);
		}
		if (!(p1 != 0f) && !p2)
		{
			return;
		}
		FloatTag obj2 = new FloatTag();
		obj2.SetValue((transform.GetOffsetY() * num + p1 * num - num3) * 10f);
		obj2.SetIsExplicit(p2);
		obj2.IsEnabled = true;
		outputQueue.Offer(obj2);
	}

	/// <summary>
	/// Sends both coordinates of textOffset, scaled by 10 and marked explicit. For example, Y
	/// 8.639999 becomes about 86.4.
	/// </summary>
	public void Normalize() {
		PenWidth obj = new PenWidth();
		obj.Width(textOffset.X * 10f);
		obj.IsSet(true);
		obj.IsEnabled = true;
		outputQueue.Offer(obj);
		FloatTag obj2 = new FloatTag();
		obj2.SetValue(textOffset.Y * 10f);
		obj2.SetIsExplicit(true);
		obj2.IsEnabled = true;
		outputQueue.Offer(obj2);
	}

	/// <summary>
	/// Computes the scaled anchor, with the font ascent added to Y, moves there, and writes one
	/// chunk per line. After each line, Y grows by the line height times the Y scale, and the
	/// position moves again, also after the last line. p1 wraps the lines in an IndexedRegister(0)
	/// and a DefaultRenderer record. Normalize at the end resets the position.
	/// </summary>
	public void WriteText(TextBlock2 p0, bool p1) {
		PointF anchor = p0.GetAnchorPoint();
		float num = anchor.X * transform.GetScaleX();
		float num2 = (anchor.Y + p0.GetFont().GetAscent()) * transform.GetScaleY();
		Translate(num, num2, true);
		// When both are present, only the transform is recorded; the outline is used only if there
		// is no transform.
		if (p0.GetTransform() != null)
		{
			history.Record(p0.GetTransform());
		}
		else if (p0.GetOutline() != null)
		{
			history.Record(p0.GetOutline());
		}
		textRenderer.SetFont(p0.GetFont());
		if (p1)
		{
			IndexedRegister obj = new IndexedRegister();
			obj.SetIndex(0);
			obj.IsEnabled = true;
			outputQueue.Offer(obj);
		}
		foreach (string item in SplitLines(p0))
		{
			ChunkMessage obj2 = new ChunkMessage();
			// Tabs are stripped before the line is encoded with the default label encoding.
			obj2.SetData(Encoding.GetEncoding(EditorDefaults.DefaultLabel).GetBytes(RemoveTabs(item)));
			outputQueue.Offer(obj2);
			num2 += p0.GetFont().GetLineHeight() * transform.GetScaleY();
			Translate(num, num2, true);
		}
		if (p1)
		{
			DefaultRenderer obj3 = new DefaultRenderer();
			outputQueue.Offer(obj3);
		}
		Normalize();
	}

	private IList<string> SplitLines(TextBlock2 p0) {
		// ReadLine splits on \n, \r and \r\n. Empty text gives an empty list, so no chunks are
		// written for it.
		TextReader textReader = new StringReader(p0.GetText());
		string text = null;
		List<string> list = new List<string>();
		try
		{
			while ((text = textReader.ReadLine()) != null)
			{
				list.Add(text);
			}
			textReader.Close();
		}
		catch (IOException)
		{
			if (list.Count == 0)
			{
				list.Add(text);
				return list;
			}
		}
		return list;
	}

	public BlockingQueue<IBinaryData> GetAnnotations() {
		return outputQueue;
	}

	/// <summary>
	/// Scans only PointPath points and the start and end points of each Bezier; control points are
	/// ignored. Every child of p0 is cast to ClosedPath, so any other child type throws
	/// InvalidCastException. With no points at all, X and Y stay at float.MaxValue and the widths
	/// overflow to infinity.
	/// </summary>
	public static RectangleF ComputeBounds(GraphicsPath2 p0) {
		float num = float.MaxValue;
		float num2 = float.MinValue;
		float num3 = float.MaxValue;
		float num4 = float.MinValue;
		for (int i = 0; i < p0.GetChildCount(); i++)
		{
			ClosedPath path = (ClosedPath)p0[i];
			for (int j = 0; j < path.GetChildCount(); j++)
			{
				Node5 node = path[j];
				if (node is PointPath)
				{
					List<PointF> list = ((PointPath)node).GetPoints();
					for (int k = 0; k < list.Count; k++)
					{
						PointF pointF = list[k];
						if (pointF.X < num)
						{
							num = pointF.X;
						}
						if (pointF.Y < num3)
						{
							num3 = pointF.Y;
						}
						if (pointF.X > num2)
						{
							num2 = pointF.X;
						}
						if (pointF.Y > num4)
						{
							num4 = pointF.Y;
						}
					}
				}
				if (!(node is PathShape3))
				{
					continue;
				}
				CubicBezier geometry = ((PathShape3)node).GetGeometry();
				PointF pointF2 = geometry.GetStartPoint();
				if (pointF2.X < num)
				{
					num = pointF2.X;
				}
				if (pointF2.Y < num3)
				{
					num3 = pointF2.Y;
				}
				if (pointF2.X > num2)
				{
					num2 = pointF2.X;
				}
				if (pointF2.Y > num4)
				{
					num4 = pointF2.Y;
				}
				geometry = ((PathShape3)node).GetGeometry();
				pointF2 = geometry.GetEndPoint();
				if (pointF2.X < num)
				{
					num = pointF2.X;
				}
				if (pointF2.Y < num3)
				{
					num3 = pointF2.Y;
				}
				if (pointF2.X > num2)
				{
					num2 = pointF2.X;
				}
				if (pointF2.Y > num4)
				{
					num4 = pointF2.Y;
				}
			}
		}
		return new RectangleF(num, num3, Math.Abs(num2 - num), Math.Abs(num4 - num3));
	}

	/// <summary>
	/// The result is a copy of p0, so neither argument changes. RectangleF.Intersect yields Empty
	/// when the two rectangles do not overlap.
	/// </summary>
	public static RectangleF IntersectRects(RectangleF p0, RectangleF p1) {
		RectangleF result = new RectangleF(p0.X, p0.Y, p0.Width, p0.Height);
		result.Intersect(p1);
		return result;
	}

	/// <summary>
	/// 90 and 270 are swapped before sending, while 180 and non-right angles are sent unchanged. An
	/// angle of 0 sends only the translation.
	/// </summary>
	private void TranslateAndRotate(float p0, float p1, bool p2, int p3) {
		Translate(p0, p1, p2);
		if (p3 != 0)
		{
			if (p3 % 90 == 0)
			{
				if (p3 == 90)
				{
					p3 = 270;
				}
				else
				{
					if (p3 == 270)
					{
						p3 = 90;
					}
				}
			}
			RangeHeader obj = new RangeHeader();
			obj.SetNumber(p3);
			obj.IsEnabled = true;
			outputQueue.Offer(obj);
		}
	}

	/// <summary>
	/// Stable regrouping: all other nodes first, then path-like nodes, then nested StyledElement3
	/// nodes, each group in its original order. The type test for paths comes first, so a node that
	/// matches it never falls into the styled group.
	/// </summary>
	private static void ReorderChildren(StyledElement3 p0) {
		List<Node5> list = new List<Node5>();
		List<Node5> list2 = new List<Node5>();
		List<Node5> list3 = new List<Node5>();
		for (int i = 0; i < p0.GetChildCount(); i++)
		{
			Node5 node = p0[i];
			if (node is GraphicsPath2 || node is ClosedPath || node is PointPath || node is PathShape3)
			{
				list.Add(node);
			}
			else if (node is StyledElement3)
			{
				list2.Add(node);
			}
			else
			{
				list3.Add(node);
			}
		}
		p0.ClearChildren();
		foreach (Node5 item in list3)
		{
			p0.AddChild(item);
		}
		foreach (Node5 item2 in list)
		{
			p0.AddChild(item2);
		}
		foreach (Node5 item3 in list2)
		{
			p0.AddChild(item3);
		}
	}

	private static string RemoveTabs(string p0) {
		StringBuilder stringBuilder = new StringBuilder();
		char[] charArray = p0.ToCharArray();
		foreach (char c in charArray)
		{
			if (c != '\t')
			{
				stringBuilder.Append(c);
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// These getters expose the helpers built in Initialize, so each helper can reach the others
	/// through this writer.
	/// </summary>
	public CanvasView GetResources() {
		return canvas;
	}

	public ContentStreamWriter GetContentStream() {
		return contentWriter;
	}

	public BitmapExporter GetFonts() {
		return bitmapExporter;
	}

	public ImageSender GetImages() {
		return imageSender;
	}

	public ColorStateTracker GetForms() {
		return colorTracker;
	}

	public HistoryTracker GetActions() {
		return history;
	}

	public TextBlockRenderer GetLayers() {
		return textRenderer;
	}

	public TransformInfo GetCurrentTransform() {
		return transform;
	}

	public PointF GetOrigin() {
		return origin;
	}
}
internal sealed class StringFunctions {
	public static readonly string Empty = new string('\0', 0);

	/// <summary>
	/// The uint cast makes negative indexes count as out of range, which gives Empty instead of an
	/// exception.
	/// </summary>
	public static string CharAt(string p0, int p1) {
		if ((uint)p1 >= p0.Length)
		{
			return Empty;
		}
		return new string(p0[p1], 1);
	}

	/// <summary>
	/// Returns the UTF-16 code unit as an int, or no value when the index is out of range.
	/// </summary>
	public static OptionalValue<int> CharAtOptional(string p0, int p1) {
		if ((uint)p1 >= p0.Length)
		{
			return default(OptionalValue<int>);
		}
		return new OptionalValue<int>(p0[p1], true);
	}

	public static int IndexOfText(string p0, string p1) {
		return IndexOfTextFrom(p0, p1, default(OptionalValue<int>));
	}

	public static int IndexOfTextFrom(string p0, string p1, OptionalValue<int> p2) {
		int num = (p2.HasValue ? p2.Value : 0);
		// An empty needle returns the start itself, counted from the end if negative and clamped
		// to [0, length]. For example, "abc" with start -1 gives 2.
		if (p1.Length == 0)
		{
			if (num < 0)
			{
				num = p0.Length + num;
				if (num < 0)
				{
					num = 0;
				}
			}
			if (num > p0.Length)
			{
				return p0.Length;
			}
			return num;
		}
		if (num >= p0.Length)
		{
			return -1;
		}
		return p0.IndexOf(p1, num, StringComparison.Ordinal);
	}

	public static int LastIndexOfText(string p0, string p1) {
		return LastIndexOfTextFrom(p0, p1, default(OptionalValue<int>));
	}

	public static int LastIndexOfTextFrom(string p0, string p1, OptionalValue<int> p2) {
		// Without a start, the search begins at the last index. A negative start returns -1 even
		// for an empty needle.
		int num = (p2.HasValue ? p2.Value : (p0.Length - 1));
		if (num >= p0.Length)
		{
			num = p0.Length - 1;
		}
		else if (num < 0)
		{
			return -1;
		}
		if (p1.Length == 0)
		{
			if (!p2.HasValue || p2.Value > p0.Length)
			{
				return p0.Length;
			}
			return p2.Value;
		}
		if (p2.HasValue)
		{
			// The start is moved back so that the needle fits. For example, "abcabc", "bc", start
			// 5 gives num2 = -1, so the scan starts at 4 and returns 4. A needle longer than the
			// text makes the loop empty, so the result is -1.
			int num2 = p0.Length - num - p1.Length;
			if (num2 < 0)
			{
				num += num2;
			}
			int num3 = num + 1;
			while (num3-- > 0)
			{
				bool flag = true;
				int num4 = 0;
				int num5 = p1.Length;
				int num6;
				while (num4 < num5)
				{
					num6 = num4++;
					if (p0[num3 + num6] != p1[num6])
					{
						flag = false;
						break;
					}
				}
				if (flag)
				{
					return num3;
				}
			}
			return -1;
		}
		return p0.LastIndexOf(p1, num, StringComparison.Ordinal);
	}

	public static DynamicArray<string> SplitText(string p0, string p1) {
		// An empty separator splits the text into single characters; otherwise empty entries are
		// kept.
		if (p1.Length == 0)
		{
			int num = p0.Length;
			string[] array = new string[num];
			for (int num2 = 0; num2 < num; num2++)
			{
				array[num2] = new string(p0[num2], 1);
			}
			return new DynamicArray<string>(array);
		}
		string[] array2 = new string[1];
		array2[0] = StringOps.Normalize(p1);
		return new DynamicArray<string>(p0.Split(array2, StringSplitOptions.None));
	}

	public static string Substring(string p0, int p1) {
		return SubstringOptional(p0, p1, default(OptionalValue<int>));
	}

	public static string SubstringOptional(string p0, int p1, OptionalValue<int> p2) {
		int length = p0.Length;
		int value = length;
		if (p2.HasValue)
		{
			value = p2.Value;
			// A zero length, or a negative length with a nonzero start, returns the empty string.
			if (value == 0 || p1 != 0 && value < 0)
			{
				return string.Empty;
			}
		}
		if (p1 < 0)
		{
			// A negative start counts from the end. For example, "hello" with start -3 becomes
			// start 2, and the length clamps to 3, which gives "llo".
			p1 = length + p1;
			if (p1 < 0)
			{
				p1 = 0;
			}
		}
		else if (value < 0)
		{
			// A negative length with start 0 counts from the end. For example, "hello", 0, -1
			// gives length 4 and so "hell".
			value = length + value - p1;
		}
		if (p1 + value > length)
		{
			value = length - p1;
		}
		if (p1 < 0 || value <= 0)
		{
			return string.Empty;
		}
		return p0.Substring(p1, value);
	}

	public static string Slice(string p0, int p1) {
		return SliceOptional(p0, p1, default(OptionalValue<int>));
	}

	/// <summary>
	/// Both bounds are clamped to [0, length], with no counting from the end, and swapped if
	/// reversed. For example, "hello" with 4 and 1 becomes 1 and 4, which gives "ell".
	/// </summary>
	public static string SliceOptional(string p0, int p1, OptionalValue<int> p2) {
		int length = p0.Length;
		int value = 0;
		if (!p2.HasValue)
		{
			value = length;
		}
		else
		{
			value = p2.Value;
			if (value < 0)
			{
				value = 0;
			}
			else if (value > length)
			{
				value = length;
			}
		}
		if (p1 < 0)
		{
			p1 = 0;
		}
		else if (p1 > length)
		{
			p1 = length;
		}
		if (p1 > value)
		{
			int num4 = p1;
			p1 = value;
			value = num4;
		}
		return p0.Substring(p1, value - p1);
	}

	public static string CopyText(string p0) {
		return p0;
	}

	public static string ToLower(string p0) {
		return p0.ToLowerInvariant();
	}

	public static string ToUpper(string p0) {
		return p0.ToUpperInvariant();
	}

	public static string Duplicate(string p0) {
		return p0;
	}

	/// <summary>
	/// char.ConvertFromUtf32 throws for surrogate code points and values above 0x10FFFF. Code
	/// points above 0xFFFF give a two-character string.
	/// </summary>
	public static string CharFromCode(int p0) {
		return char.ConvertFromUtf32(p0);
	}
}
internal sealed class SegmentCollection2 : INotifySink {
	private readonly List<CellContent> segments = new List<CellContent>();

	/// <summary>
	/// Returns the live list as a read-only view, so later AddSegment calls show up in it.
	/// </summary>
	public IReadOnlyList<CellContent> GetSegments() {
		return segments;
	}

	public void Accept(IVisitTarget p0) {
		p0.VisitNode(this);
	}

	/// <summary>
	/// Wraps the links in a new cell, appends it, and returns it so the caller can fill it in.
	/// </summary>
	public CellContent AddSegment(IReadOnlyList<HyperlinkInfo> p0) {
		CellContent val = new CellContent(p0);
		segments.Add(val);
		return val;
	}
}
internal sealed class ZoomAdjuster : TimedState {
	public override ColorValue9 Chain(ColorValue9 p0) {
		double num = p0.GetAlpha();
		// Math.Round uses banker's rounding, so an alpha of 5 with factor 0.5 gives 2. An alpha of
		// 200 with factor 0.5 gives 100.
		int value = (int)Math.Round(num * GetTimestamp().GetFactor());
		return new ColorValue9(value, p0);
	}

	protected override TimedState Create() {
		return new ZoomAdjuster();
	}
}
