/*
 * Gathers unrelated helpers from one program: array comparison, formatting and search utilities; a
 * handler that writes a text block's properties to a session and rebuilds a block from a reader; a
 * factory that picks a renderer by style context and drives export; a float view over a byte
 * buffer; a tree builder that appends parsed nodes under a stack of open elements; a glyph
 * renderer that caches 256 advance widths and emits glyph outlines; and a record that reads
 * fourteen integers. Defining DEBUG keeps the Debug.WriteLine call in CompareAndReport compiled
 * into this file.
 */
#define DEBUG

[System.Diagnostics.DebuggerStepThrough]
internal static class ArrayUtil2
{
	public static readonly byte[] EmptyBytes = new byte[0];

	/// <summary>
	/// Both arrays must be non-null; unequal lengths return false before any element is read, and
	/// two empty arrays compare equal.
	/// </summary>
	public static bool AreEqual(char[] first, char[] second)
	{
		if (first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	public static bool AreEqual(byte[] first, byte[] second)
	{
		if (first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	public static bool AreEqual(int[] first, int[] second)
	{
		if (first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Uses == on floats, so NaN never equals NaN and the result is false for arrays that contain
	/// one.
	/// </summary>
	public static bool AreEqual(float[] first, float[] second)
	{
		if (first.Length != second.Length)
		{
			return false;
		}
		for (int i = 0; i < first.Length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	public static string ToHexString(byte[] data)
	{
		if (data != null)
		{
			return ToHexString(data, 0, data.Length);
		}
		return StringDecoder2.GetString(1580493846);
	}

	/// <summary>
	/// Appends one formatted piece per byte, starting at offset; a count of zero or less yields an
	/// empty string, and offset plus count must stay inside data.
	/// </summary>
	public static string ToHexString(byte[] data, int offset, int count)
	{
		if (data == null)
		{
			return StringDecoder2.GetString(1580493846);
		}
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		while (count > 0)
		{
			stringBuilder.AppendFormat(StringDecoder2.GetString(1580493867), data[offset]);
			offset++;
			count--;
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Presizes the builder at about ten characters per value; the separator goes before every
	/// value except the first, so an empty array gives just the brackets.
	/// </summary>
	public static string ToDisplayString(float[] values)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(values.Length * 10);
		stringBuilder.Append('[');
		bool isFirst = true;
		foreach (float value in values)
		{
			if (isFirst)
			{
				isFirst = false;
			}
			else
			{
				stringBuilder.Append(StringDecoder2.GetString(1580704150));
			}
			stringBuilder.Append(value);
		}
		stringBuilder.Append(']');
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Searches the ascending slice [start, start+length). The shift binds after the addition, so
	/// middle is (low+high)/2. On a miss it returns the complement of the insertion point: for
	/// {1,3,5}, start 0, length 3, key 4, low moves to 2, high falls to 1, and the result is ~2,
	/// which is -3.
	/// </summary>
	public static int BinarySearch(int[] values, int start, int length, int key)
	{
		int low = start;
		int high = start + length - 1;
		while (low <= high)
		{
			int middle = low + high >> 1;
			int middleValue = values[middle];
			if (middleValue == key)
			{
				return middle;
			}
			if (middleValue < key)
			{
				low = middle + 1;
			}
			else
			{
				high = middle - 1;
			}
		}
		return ~low;
	}

	/// <summary>
	/// No bounds are checked here; offset+count must not exceed buffer.Length or the write throws.
	/// </summary>
	public static void Fill(byte[] buffer, byte value, int offset, int count)
	{
		for (int i = 0; i < count; i++)
		{
			buffer[i + offset] = value;
		}
	}

	/// <summary>
	/// Compares only the first length elements, so both arrays must hold at least that many.
	/// </summary>
	public static bool HasPrefix(byte[] first, byte[] second, int length)
	{
		for (int i = 0; i < length; i++)
		{
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Checks the shared prefix first, so a differing element is reported by its index even when
	/// the lengths also differ; only a clean prefix leads to the length message.
	/// </summary>
	public static void AssertEqual(char[] expected, char[] actual)
	{
		int length = System.Math.Min(expected.Length, actual.Length);
		for (int i = 0; i < length; i++)
		{
			if (expected[i] != actual[i])
			{
				throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580493881), i, expected[i], actual[i]));
			}
		}
		if (expected.Length != actual.Length)
		{
			throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580494066), expected.Length, actual.Length));
		}
	}

	public static void AssertEqual(byte[] expected, byte[] actual)
	{
		int length = System.Math.Min(expected.Length, actual.Length);
		for (int i = 0; i < length; i++)
		{
			if (expected[i] != actual[i])
			{
				throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580493881), i, expected[i], actual[i]));
			}
		}
		if (expected.Length != actual.Length)
		{
			throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580494066), expected.Length, actual.Length));
		}
	}

	public static void AssertEqual(short[] expected, short[] actual)
	{
		int length = System.Math.Min(expected.Length, actual.Length);
		for (int i = 0; i < length; i++)
		{
			if (expected[i] != actual[i])
			{
				throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580493881), i, expected[i], actual[i]));
			}
		}
		if (expected.Length != actual.Length)
		{
			throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580494066), expected.Length, actual.Length));
		}
	}

	/// <summary>
	/// An element passes when its absolute difference is at most tolerance; e.g. 1.0 against 1.05
	/// with tolerance 0.1 passes.
	/// </summary>
	public static void AssertEqualWithin(float[] expected, float[] actual, float tolerance)
	{
		int length = System.Math.Min(expected.Length, actual.Length);
		for (int i = 0; i < length; i++)
		{
			if (System.Math.Abs(expected[i] - actual[i]) > tolerance)
			{
				throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580493986), i, expected[i], actual[i], tolerance));
			}
		}
		if (expected.Length != actual.Length)
		{
			throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580494066), expected.Length, actual.Length));
		}
	}

	/// <summary>
	/// Lengths must match or it throws; differing bytes are only written to debug output, not
	/// raised.
	/// </summary>
	public static void CompareAndReport(byte[] expected, byte[] actual)
	{
		if (expected.Length != actual.Length)
		{
			throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580494066), expected.Length, actual.Length));
		}
		for (int i = 0; i < expected.Length; i++)
		{
			if (expected[i] != actual[i])
			{
				System.Diagnostics.Debug.WriteLine(string.Format(StringDecoder2.GetString(1580494704), i, expected[i], actual[i]));
			}
		}
	}

	/// <summary>
	/// The result always has the requested length; a shorter source is copied in full and the rest
	/// stays zero, e.g. 3 source bytes and length 5 give 5 bytes with the last two zero.
	/// </summary>
	public static byte[] CopyPrefix(byte[] source, int length)
	{
		byte[] result = new byte[length];
		if (length > source.Length)
		{
			length = source.Length;
		}
		System.Array.Copy(source, result, length);
		return result;
	}

	public static int[] ToIntArray(System.Collections.Generic.IList<int> values)
	{
		int[] result = new int[values.Count];
		for (int i = 0; i < result.Length; i++)
		{
			result[i] = values[i];
		}
		return result;
	}
}
/// <summary>
/// Joins the names of its parts into one nested string: each part but the last is wrapped with an
/// opening piece and a middle piece around the name built from the rest, and the last part is
/// followed by a closing piece. parts must hold at least one entry.
/// </summary>
internal sealed class PartChain : INamed
{
	private readonly INamed[] parts;

	public PartChain(INamed[] parts)
	{
		this.parts = parts;
	}

	public string GetName()
	{
		return GetName(0);
	}

	/// <summary>
	/// Recurses once per part; with parts A, B, C the result is
	/// open+A+mid+(open+B+mid+(C+end)+close)+close.
	/// </summary>
	private string GetName(int index)
	{
		if (index < parts.Length - 1)
		{
			return StringDecoder2.GetString(1580292834) + parts[index].GetName() + StringDecoder2.GetString(1580292851) + GetName(index + 1) + StringDecoder2.GetString(1580292754);
		}
		return parts[index].GetName() + StringDecoder2.GetString(1580292769);
	}
}
/// <summary>
/// Writes a TextBlock2's properties to the session under fixed keys and rebuilds one from a reader
/// using the same keys, so a key changed in one method must change in the other.
/// </summary>
internal sealed class ElementWriter3 : HttpMessageHandler
{
	protected override string Name
	{
		get
		{
			return StringDecoder2.GetString(1580238565);
		}
	}

	public override bool CanHandle(Node5 node)
	{
		return node is TextBlock2;
	}

	/// <summary>
	/// Scalars go through WriteValue and nested objects through WriteEntry; order, tree and the
	/// optional objects are written only when set, and the tag only when it is a string.
	/// </summary>
	protected override void ConfigureResponse(Node5 node, StreamHandler handler)
	{
		TextBlock2 textBlock = node as TextBlock2;
		handler.GetSession().WriteValue(StringDecoder2.GetString(1580887985), textBlock.GetLeading());
		handler.GetSession().WriteValue(StringDecoder2.GetString(1580887618), textBlock.GetTolerance());
		if (textBlock.GetOrder() != 0)
		{
			handler.GetSession().WriteValue(StringDecoder2.GetString(1581224608), textBlock.GetOrder());
		}
		if (textBlock.GetTree() != null)
		{
			handler.GetSession().WriteValue(StringDecoder2.GetString(1580238741), textBlock.GetTree());
		}
		handler.GetSession().WriteEntry(StringDecoder2.GetString(1580727635), textBlock.GetFont());
		handler.GetSession().WriteEntry(StringDecoder2.GetString(1580887066), textBlock.GetLocation());
		handler.GetSession().WriteEntry(StringDecoder2.GetString(1580483930), textBlock.GetText());
		handler.GetSession().WriteEntry(StringDecoder2.GetString(1580722842), textBlock.GetSize());
		if (textBlock.GetStyleSource() != null)
		{
			handler.GetSession().WriteEntry(StringDecoder2.GetString(1580887861), textBlock.GetStyleSource());
		}
		if (textBlock.GetTextRun() != null)
		{
			handler.GetSession().WriteEntry(StringDecoder2.GetString(1580205687), textBlock.GetTextRun());
		}
		if (textBlock.GetFrame() != null)
		{
			handler.GetSession().WriteEntry(StringDecoder2.GetString(1580238755), (Node5)textBlock.GetFrame());
		}
		if (textBlock.GetBorder() != null)
		{
			handler.GetSession().WriteEntry(StringDecoder2.GetString(1580676236), textBlock.GetBorder());
		}
		if (textBlock.GetPadding() != null)
		{
			handler.GetSession().WriteEntry(StringDecoder2.GetString(1580887263), textBlock.GetPadding());
		}
		if (textBlock.GetResource() != null)
		{
			// The resource is registered with the session before its bytes are saved, and the
			// memory stream is disposed even if Save throws.
			handler.GetSession().RegisterResource(textBlock.GetResource());
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
			try
			{
				textBlock.GetResource().Save(memoryStream);
				handler.GetSession().WriteEntry(StringDecoder2.GetString(1580237159), memoryStream.ToArray());
			}
			finally
			{
				((System.IDisposable)memoryStream).Dispose();
			}
		}
		if (textBlock.GetTag() != null && textBlock.GetTag() is string)
		{
			handler.GetSession().WriteEntry(StringDecoder2.GetString(1581204612), (string)textBlock.GetTag());
		}
	}

	/// <summary>
	/// Returns null when font, location, text, size or tolerance is missing; everything else is
	/// optional.
	/// </summary>
	protected override Node5 CreateMessage(ScopedValueReader reader)
	{
		ColorValue9 secondaryColor = null;
		StrokeStyle5 penSpec = null;
		if (!reader.TryGetFont(StringDecoder2.GetString(1580727635), out TextFont font))
		{
			return null;
		}
		if (!reader.TryGetScopedPoint(StringDecoder2.GetString(1580887066), out System.Drawing.PointF location) || !reader.TryGetScopeValue(StringDecoder2.GetString(1580483930), out string text) || !reader.TryGetScopedSize(StringDecoder2.GetString(1580722842), out System.Drawing.SizeF size) || !reader.TryGetFloat(StringDecoder2.GetString(1580887618), out float tolerance))
		{
			return null;
		}
		TextBlock2 textBlock;
		// The non-short-circuit | runs both lookups, so penSpec is filled even when a path spec is
		// found; with || it would stay null in that case.
		if (reader.TryGetPathSpec(StringDecoder2.GetString(1580887861), out ScaledSource pathSpec) | reader.TryGetPenSpec(StringDecoder2.GetString(1580205687), out penSpec))
		{
			textBlock = new TextBlock2(font, pathSpec, penSpec, location, text, size, tolerance);
		}
		else
		{
			// Again both colour lookups run; the block needs at least one colour when neither spec
			// is present, otherwise no block is made.
			if (!(reader.TryGetHexColor(StringDecoder2.GetString(1580723133), out ColorValue9 primaryColor) | reader.TryGetHexColor(StringDecoder2.GetString(1580887634), out secondaryColor)))
			{
				return null;
			}
			textBlock = new TextBlock2(font, primaryColor, secondaryColor, location, text, size, tolerance);
		}
		if (reader.TryGetInt(StringDecoder2.GetString(1581224608), out int order))
		{
			textBlock.SetOrder(order);
		}
		if (reader.TryGetAffineMatrix(StringDecoder2.GetString(1580238741), out TransformMatrix4 matrix))
		{
			textBlock.SetAnnotation(matrix);
		}
		if (reader.TryGetNodeContent(StringDecoder2.GetString(1580238755), out GraphicsPath2 frame))
		{
			textBlock.SetFrame(frame);
		}
		if (reader.TryGetFillSpec(StringDecoder2.GetString(1580676236), out ElementKey border))
		{
			textBlock.SetBorder(border);
		}
		// The padding label receives the block's own font before it is attached.
		if (reader.TryGetLayerSpec(StringDecoder2.GetString(1580887263), out MultiLineLabel padding))
		{
			padding.SetFont(font);
			textBlock.SetPadding(padding);
		}
		if (reader.TryGetBytes(StringDecoder2.GetString(1580237159), out byte[] resourceBytes))
		{
			ChannelData resource = new ChannelData();
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(resourceBytes);
			try
			{
				resource.Load(memoryStream);
			}
			finally
			{
				((System.IDisposable)memoryStream).Dispose();
			}
			// A loaded resource is kept only when it has flags; its entries are loaded into the
			// reader before the block takes it.
			if (!resource.HasNoFlags())
			{
				reader.LoadResourceEntries(resource);
				textBlock.SetResource(resource);
			}
		}
		if (reader.TryGetScopeValue(StringDecoder2.GetString(1581204612), out string tag))
		{
			textBlock.SetTag(tag);
		}
		return textBlock;
	}
}
internal sealed class DocumentFactory
{
	/// <summary>
	/// The block's text comes from the style itself.
	/// </summary>
	internal static PathRenderer2 Create(TextStyleBase style, string path, ITextCodec codec)
	{
		// The codec argument is passed on together with the style's own text; without one, a new
		// FileStore for the same path is used as the codec.
		return Create(style, path, style.GetText(), codec ?? new FileStore(path), null, false);
	}

	internal static PathRenderer2 Create(TextStyleBase style, string path, string text, ITextCodec codec)
	{
		return Create(style, path, text, codec, null, false);
	}

	/// <summary>
	/// Resets metrics first, then picks the renderer by the style's context; any other context
	/// throws NotSupportedException.
	/// </summary>
	internal static PathRenderer2 Create(TextStyleBase style, string path, string text, ITextCodec codec, DocumentOwner owner, bool flag)
	{
		ResetMetrics(style);
		switch (style.GetContext())
		{
		case Owner.AseStreamApi:
			return new WebMenuModule(style, path, text, codec, owner, flag);
		case Owner.Html5:
			return new ReportLayoutBuilder(style, path, text, codec, owner, flag);
		default:
			throw new System.NotSupportedException(string.Format(StringDecoder2.GetString(1580722290), style.GetContext()));
		}
	}

	/// <summary>
	/// Metrics are switched off only for a style that is not expanded and that has metrics.
	/// </summary>
	private static void ResetMetrics(TextStyleBase style)
	{
		if (!style.GetIsExpanded() && style.GetMetrics() != null)
		{
			style.GetMetrics().SetActive(false);
		}
	}

	public static void Export(string path, TextStyleBase style, System.Collections.Generic.IList<SizedItem> items, ITextCodec codec)
	{
		Export(path, style, items, codec, null);
	}

	/// <summary>
	/// The renderer is disposed when the method ends, after LoadAll has used it.
	/// </summary>
	public static void Export(string path, TextStyleBase style, System.Collections.Generic.IList<SizedItem> items, ITextCodec codec, DocumentOwner owner)
	{
		using PathRenderer2 renderer = Create(style, path, style.GetText(), codec, owner, false);
		AsyncDocumentLoader loader = new AsyncDocumentLoader();
		TextLayoutSettings settings = new TextLayoutSettings();
		settings.SetMode(style.GetIsEnabled() ? AlignMode2.Exact : AlignMode2.Fitted);
		settings.SetJustify(true);
		settings.SetFontName(style.GetFontName());
		settings.SetAlignment(DisplayMode4.Inline);
		settings.SetScale(style.GetScale());
		settings.SetInteractive(style.GetIsHidden());
		settings.SetItalic(style.GetIsKerned());
		settings.SetDirty(style.GetIsStruck());
		settings.SetUnderline(style.GetIsSelected());
		settings.SetRotated(style.GetIsFlipped());
		settings.SetReadOnly(style.GetIsItalic());
		// Kerning is on only when the style is neither enabled nor italic.
		settings.SetKerning(!style.GetIsEnabled() && !style.GetIsItalic());
		settings.SetLocked(style.GetIsWrapped());
		settings.SetBaseline(style.GetMaxWidth());
		settings.SetMeasured(style.GetIsRightToLeft());
		// Glyph bounds from the style are copied only when the settings hold no regions and the
		// style has a non-empty list.
		if ((settings.GetRegions() == null || settings.GetRegions().Count == 0) && style.GetGlyphBounds() != null && style.GetGlyphBounds().Count > 0)
		{
			settings.SetRegions(style.GetGlyphBounds());
		}
		loader.LoadAll(items, renderer, settings);
	}

	public static void Serialize(string path, System.Collections.Generic.IList<SizedItem> items, ITextCodec codec)
	{
		Serialize(path, items, codec, null);
	}

	internal static void Serialize(string path, System.Collections.Generic.IList<SizedItem> items, ITextCodec codec, DocumentOwner owner)
	{
		using PdfDocumentWriter2 writer = new PdfDocumentWriter2(path, string.Empty, codec, owner);
		// Items are copied into a new list before flushing, so the caller's list is not passed to
		// the loader.
		new AsyncDocumentLoader().FlushList(new System.Collections.Generic.List<SizedItem>(items), writer);
	}
}
/// <summary>
/// Indexes four-byte floats inside a shared byte buffer starting at ByteOffset.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("Float32Array")]
[Scope(ElementKind.Global)]
internal sealed class Float32View : TypedBuffer<float>
{
	[Tag("BYTES_PER_ELEMENT")]
	public static readonly byte BytesPerElement = 4;

	/// <summary>
	/// Element index i lives at ByteOffset + i*4, e.g. offset 8 and index 3 read bytes 20 to 23; no
	/// range check is made here.
	/// </summary>
	public override float this[int index]
	{
		get
		{
			return ArrayBuffer.ReadSingle(Buffer, ByteOffset + index * BytesPerElement);
		}
		set
		{
			ArrayBuffer.WriteSingle(Buffer, ByteOffset + index * BytesPerElement, value);
		}
	}
}
/// <summary>
/// Builds a node tree from parsed tokens: openElements holds the elements currently open, and new
/// nodes go under the top one, or under the document when none is open. A rejected append clears
/// acceptsInput and returns null.
/// </summary>
internal sealed class NodeBuilder4 : ReportingBase
{
	private bool acceptsInput;

	private FrameStack openElements;

	internal readonly NameTable5 factory;

	public NodeBuilder4(DocumentSession2 session)
		: base(session)
	{
		factory = session.GetConfiguration();
	}

	public override void SetInput(string value)
	{
	}

	public override void Reset()
	{
		acceptsInput = false;
	}

	public override System.Collections.Generic.IEnumerable<Node4> Enumerate(ITextSource source, Element6 context)
	{
		return null;
	}

	/// <summary>
	/// A doctype is accepted only at document level; inside an element it is dropped.
	/// </summary>
	private Node4 AppendNode(DocumentTypeNode doctype)
	{
		Node4 current = CurrentNode();
		if (current == Document)
		{
			current.AppendChild(doctype);
			return doctype;
		}
		acceptsInput = false;
		return null;
	}

	private Node4 AppendNode(HtmlToken.CommentToken token)
	{
		CommentNode2 comment = Document.CreateComment(token.GetData());
		comment.SetFlagged(token.IsFlagged);
		return CurrentNode().AppendChild(comment);
	}

	/// <summary>
	/// Builds the attribute set before notifying, and every attribute is announced with the cached
	/// context when the set came back with a value, otherwise with the plain parser context.
	/// </summary>
	private Element6 AppendElement(string namespaceUri, string qualifiedName, System.Collections.Generic.List<LookupKey2> attributes)
	{
		Element6 element = Document.CreateElementNS(namespaceUri, qualifiedName);
		OptionalValue2<ItemSet5> itemSet = ItemSet5.Create(attributes, factory);
		element.SetAttributeList(itemSet.Value);
		int count = attributes.Count;
		if (count > 0)
		{
			ChangeContext context = itemSet.HasValue ? ChangeContext.ParserCached : ChangeContext.Parser;
			for (int i = 0; i < count; i++)
			{
				LookupKey2 item = itemSet.Value.GetItem(i);
				Element6.NotifyAttributeChange(element, item, null, item.GetQualifier(), context);
			}
		}
		AppendElement(element);
		return element;
	}

	/// <summary>
	/// At document level a second element child is refused, so the document keeps a single root. An
	/// appended element is pushed and becomes the current node for later appends.
	/// </summary>
	private Element6 AppendElement(Element6 element)
	{
		Node4 current = CurrentNode();
		if (current == Document)
		{
			for (Node4 child = current.FirstChild; child != null; child = child.NextSibling)
			{
				if (child.NodeType == 1)
				{
					acceptsInput = false;
					return null;
				}
			}
		}
		current.AppendChild(element);
		openElements.Push(element);
		if (element.IsLocalName(Config2.ActionKeys.ActionKey105))
		{
			element.UserData.SetFlag(ScriptRunner.ScriptFlags.BlockedFlag);
		}
		return element;
	}

	/// <summary>
	/// Text directly under the document is reported as an error through the locator and not added.
	/// </summary>
	public TextNode5 AppendNode(HtmlToken.CharacterToken token, DomLocator locator)
	{
		Node4 current = CurrentNode();
		if (current == Document)
		{
			ReportError(locator, StringDecoder2.GetString(1580321729));
			acceptsInput = false;
			return null;
		}
		TextNode5 textNode = Document.CreateTextNode(token.GetData());
		current.AppendChild(textNode);
		return textNode;
	}

	/// <summary>
	/// Unlike AppendNode, adds text without the document-level check.
	/// </summary>
	public void AppendEntry(HtmlToken.CharacterToken token)
	{
		CurrentNode().AppendChild(Document.CreateTextNode(token.GetData()));
	}

	public Node4 CurrentNode()
	{
		if (openElements.GetCount() != 0)
		{
			return openElements.Peek();
		}
		return Document;
	}
}
/// <summary>
/// Subclasses supply glyph drawing and width storage; Initialize drives them by computing widths,
/// drawing each named code, then a fallback glyph, then ending the render.
/// </summary>
internal abstract class GlyphRenderer2 : TextLayoutBase
{
	protected double[] widths;

	protected FontWrapper font;

	protected internal abstract void DrawGlyph(string name, System.Drawing.Drawing2D.GraphicsPath path, CodeRange range);

	protected internal abstract void SetWidths(double[] values);

	protected internal abstract void EndRender();

	private static readonly System.Globalization.NumberFormatInfo numberFormat = System.Globalization.CultureInfo.CreateSpecificCulture(StringDecoder2.GetString(1580696624)).NumberFormat;

	protected internal virtual void BeginRender()
	{
	}

	protected internal virtual void EndGlyphs()
	{
	}

	/// <summary>
	/// Computes all 256 widths once and caches them until Initialize clears the field. Each width
	/// is the code range's end times size per unit-em, e.g. size 12 and 1000 units give 0.012, so
	/// 500 becomes 6. Codes without a range or name take GetScale(); a PathPainter whose font has
	/// more than 2048 units keeps raw units.
	/// </summary>
	protected internal virtual double[] GetWidths()
	{
		if (widths == null)
		{
			widths = new double[256];
			double scale = font.GetGlyphMetrics().GetSize() / font.GetGlyphMetrics().GetFont().GetUnitsPerEm();
			if (font.GetGlyphMetrics().GetFont().GetUnitsPerEm() > 2048 && (object)this is PathPainter)
			{
				scale = 1.0;
			}
			for (int i = 0; i < widths.Length; i++)
			{
				CodeRange range = font.GetGlyphMetrics().GetFont().GetCharMap()[GetChar(i)];
				if (range == null || GetString(i) == null)
				{
					widths[i] = GetScale();
				}
				else
				{
					widths[i] = (double)range.GetEnd() * scale;
				}
			}
		}
		return widths;
	}

	protected internal virtual double GetWidth(int index)
	{
		return GetWidths()[index];
	}

	/// <summary>
	/// Scales the outline by size divided by the negated fourth matrix element and mirrors y; with
	/// size 12 and that element -2 the matrix is (6,0,0,-6).
	/// </summary>
	protected internal virtual System.Drawing.Drawing2D.GraphicsPath CreateGlyphPath(FontWrapper source, int index)
	{
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = source.GetCharPath(GetChar(index), 0f, 0f);
		float scale = (float)font.GetGlyphMetrics().GetSize() / (0f - (float)font.GetFontMatrix().Elements[3]);
		System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(scale, 0f, 0f, 0f - scale, 0f, 0f);
		graphicsPath.Transform(matrix);
		return graphicsPath;
	}

	protected internal virtual CodeRange GetCodeRange(int index)
	{
		return font.GetGlyphMetrics().GetFont().GetCharMap()[GetChar(index)];
	}

	/// <summary>
	/// widths is cleared before the font changes so the cache is rebuilt for the new font. Widths
	/// are pushed only when the source metadata has none.
	/// </summary>
	public override void Initialize(FontWrapper source, IStringFormatter2 formatter, string name)
	{
		widths = null;
		font = source;
		base.Initialize(font, formatter, name);
		if (GetSource().GetMetadata() == null || !GetSource().GetMetadata().HasWidths())
		{
			SetWidths(GetWidths());
		}
		try
		{
			// Three writer subclasses skip glyph drawing and go straight to EndRender.
			if (!(this is FontResourceWriter) && !(this is ExportJob) && !(this is TrueTypeFontEmbedder))
			{
				BeginRender();
				for (int i = 0; i < 256; i++)
				{
					// The reserved name is skipped in the loop because it is drawn once afterwards
					// with the fallback outline.
					if (GetString(i) != null && !GetString(i).Equals(StringDecoder2.GetString(1580668227)))
					{
						DrawGlyph(GetString(i), CreateGlyphPath(source, i), GetCodeRange(i));
					}
				}
				DrawGlyph(StringDecoder2.GetString(1580668227), CreateFallbackGlyph(), null);
				EndGlyphs();
			}
			EndRender();
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// An outer 1000-unit square plus an inner square inset by 50 on each side, filled with the
	/// winding rule.
	/// </summary>
	private System.Drawing.Drawing2D.GraphicsPath CreateFallbackGlyph()
	{
		System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath(System.Drawing.Drawing2D.FillMode.Winding);
		graphicsPath.AddRectangle(new System.Drawing.RectangleF(0f, 0f, 1000f, 1000f));
		graphicsPath.AddRectangle(new System.Drawing.RectangleF(50f, 50f, 900f, 900f));
		return graphicsPath;
	}

	/// <summary>
	/// Uses the number format created once from a fixed culture, so output does not follow the
	/// current thread's culture.
	/// </summary>
	protected internal static string FormatNumber(double value)
	{
		return value.ToString(StringDecoder2.GetString(1580209100), (System.IFormatProvider)numberFormat);
	}
}
internal sealed class RecordHeader9 : TimestampedRecord
{
	public int Value01;

	public int Value02;

	public int Value03;

	public int Value04;

	public int Value05;

	public int Value06;

	public int Value07;

	public int Value08;

	public int Value09;

	public int Value10;

	public int Value11;

	public int Value12;

	public int Value13;

	public int Value14;

	public override string Tag
	{
		get
		{
			return StringDecoder2.GetString(1580594270);
		}
	}

	/// <summary>
	/// Values are reset, then the fourteen fields are read in declaration order, so the field order
	/// must match the record layout.
	/// </summary>
	public override void Perform()
	{
		ResetValues();
		Value01 = BinaryReader2.ReadInt32();
		Value02 = BinaryReader2.ReadInt32();
		Value03 = BinaryReader2.ReadInt32();
		Value04 = BinaryReader2.ReadInt32();
		Value05 = BinaryReader2.ReadInt32();
		Value06 = BinaryReader2.ReadInt32();
		Value07 = BinaryReader2.ReadInt32();
		Value08 = BinaryReader2.ReadInt32();
		Value09 = BinaryReader2.ReadInt32();
		Value10 = BinaryReader2.ReadInt32();
		Value11 = BinaryReader2.ReadInt32();
		Value12 = BinaryReader2.ReadInt32();
		Value13 = BinaryReader2.ReadInt32();
		Value14 = BinaryReader2.ReadInt32();
	}

	/// <summary>
	/// Only Value01 is appended to the base text.
	/// </summary>
	public override string ToString()
	{
		return base.ToString() + StringDecoder2.GetString(1580229982) + Value01;
	}
}
