/*
 * Walks layout boxes with a visitor and turns their images and text into drawing-context calls.
 * The visitor merges text fragments that sit next to each other on a line, drops a fragment that
 * repeats the pending one, and gives each distinct image and font a numbered resource name. The
 * rest of the file holds several separate pieces: two block providers that expose tables and child
 * nodes, a sector table read from and written to a 512-byte-sector stream, an HTTP response check
 * that raises ApiException, stack operators with their common base class, a named scalar reference
 * node, and a two-parameter function descriptor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Text;

/// <summary>
/// Owns the image, font and font-key lists that every visitor created in CollectRuns shares, so the
/// numbering of resources carries on across boxes.
/// </summary>
internal sealed class SubmitRequest
{
	private IDrawingContext context;

	private Dictionary<string, StyledFont> fonts = new Dictionary<string, StyledFont>();

	private List<ImageResource2> images = new List<ImageResource2>();

	private List<KeyedStream> fontKeys = new List<KeyedStream>();

	public SubmitRequest(IDrawingContext context)
	{
		this.context = context;
	}

	/// <summary>
	/// Both options are set here, so each box is re-laid out into a same-sized copy and the copy is
	/// visited. The index passed to the layout call counts from 1 for the first box.
	/// </summary>
	public void CollectRuns(List<ResizableBox> boxes)
	{
		ExportOptions2 options = new ExportOptions2();
		options.SetSplitFragments(true);
		options.SetKeepPositions(true);
		int index = 0;
		foreach (ResizableBox box in boxes)
		{
			TextRunVisitor visitor = new TextRunVisitor(this);
			if (options.GetSplitFragments())
			{
				ResizableBox copy = new ResizableBox(box.GetWidth(), box.GetHeight());
				index = index + 1;
				LayoutNode2 layout = BatchDispatcher.ExecuteWithRetry(box, index, options, 2, true);
				copy.SetShape(layout.GetShape());
				copy.Accept((ElementVisitor)visitor);
			}
			else
			{
				box.Accept((ElementVisitor)visitor);
			}
		}
	}

	/// <summary>
	/// Keeps one pending text run: pendingText, pendingBounds and pendingAction build up until a
	/// fragment that cannot be merged, an image, or the end of a box makes FlushText draw it.
	/// </summary>
	private sealed class TextRunVisitor : ElementVisitor
	{
		private StyledFont currentFont;

		private bool fontSet;

		private bool hasPendingText;

		private ActionReader pendingAction;

		private SubmitRequest owner;

		private ColorValue6 color = ColorValue6.Black;

		private RectangleF lastBounds = RectangleF.Empty;

		private StringBuilder pendingText = new StringBuilder();

		private RectangleF pendingBounds = RectangleF.Empty;

		public TextRunVisitor(SubmitRequest owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Pending text is drawn first so it comes before the image. The search leaves index at the
		/// match, or at Count when the image is new and appended there, so the name uses index + 1.
		/// The first image gets 1, a repeat of it also gets 1, and the next new image gets 2.
		/// </summary>
		public override void WriteRecord(ImageElement5 image)
		{
			if (hasPendingText)
			{
				FlushText();
			}
			ImageResource2 resource = new ImageResource2(image.GetSize(), new MemoryStream(image.GetBytes()));
			int index = 0;
			bool found = false;
			for (; index < owner.images.Count; index++)
			{
				if (owner.images[index].IsSameAs(resource))
				{
					found = true;
					break;
				}
			}
			string format = StringTable5.Lookup(-844749156);
			if (image.GetImageInfo() == ImageKind.Jpeg)
			{
				format = StringTable5.Lookup(-844735834);
			}
			if (!found)
			{
				owner.images.Add(resource);
			}
			string name = string.Format(StringTable5.Lookup(-844709349), index + 1, format);
			owner.context.DrawImage(image, name);
		}

		public override void MoveToPoint(ResizableBox box)
		{
			owner.context.SetPageSize(box.GetWidth(), box.GetHeight());
		}

		/// <summary>
		/// The context is told to end text only after a font has been set. fontSet is not cleared
		/// here, so each later box also ends text before it begins again.
		/// </summary>
		public override void EndElement(ResizableBox box)
		{
			if (hasPendingText)
			{
				FlushText();
			}
			if (fontSet)
			{
				owner.context.EndText();
			}
			owner.context.BeginText();
		}

		/// <summary>
		/// The font is registered by name even when the fragment turns out to be blank. Only space,
		/// CR and LF count as blank, so a text of "\r\n " returns without touching the pending run.
		/// </summary>
		public override void AddText(TextElement element)
		{
			bool fontChanged = false;
			if (!owner.fonts.ContainsKey(element.GetFont().FontName()))
			{
				owner.fonts.Add(element.GetFont().FontName(), element.GetFont());
			}
			StringBuilder text = new StringBuilder();
			int visibleCount = 0;
			string value = element.GetText();
			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];
				if (c != ' ' && c != '\r' && c != '\n')
				{
					visibleCount++;
				}
				text.Append(c);
			}
			if (visibleCount == 0)
			{
				return;
			}
			// A font with no space width falls back to half the width of 'A'. That width sets how
			// far apart two fragments may be and still be merged.
			float spaceWidth = element.GetFont().GetCharWidth(' ');
			if (spaceWidth == 0f)
			{
				spaceWidth = element.GetFont().GetCharWidth('A') * 0.5f;
			}
			// Name, size and style are all compared, so a change in size alone also counts as a
			// font change and prevents merging.
			if (currentFont == null || currentFont.FontName() != element.GetFont().FontName() || currentFont.Size() != element.GetFont().Size() || currentFont.Style() != element.GetFont().Style())
			{
				fontChanged = true;
				currentFont = element.GetFont();
			}
			bool repeated = false;
			RectangleF bounds = new RectangleF(element.GetPosition(), element.GetSize());
			RectangleF overlap = RectangleF.Intersect(bounds, lastBounds);
			// A fragment counts as a repeat only when more than half of its area overlaps the last
			// bounds and its text equals the pending text once spaces are ignored. For example, "a
			// b" against "ab" is a repeat, while "ab" against "abc" is not, because one string is
			// not fully used up.
			if (!overlap.IsEmpty && overlap.Width * overlap.Height > 0.5f * bounds.Width * bounds.Height)
			{
				string current = text.ToString();
				string previous = pendingText.ToString();
				int i = 0;
				int j = 0;
				while (i < current.Length && j < pendingText.Length)
				{
					if (current[i] == ' ')
					{
						i++;
					}
					else if (previous[j] == ' ')
					{
						j++;
					}
					else
					{
						if (current[i] != previous[j])
						{
							break;
						}
						i++;
						j++;
					}
				}
				repeated = i == current.Length && j == previous.Length;
			}
			double gap = bounds.Left - lastBounds.Right;
			bool adjacent = false;
			bool sameLine = TextBlockGeometry.VerticalOverlapRatio(lastBounds, bounds) > 0.5f;
			// With a space width of 4, the gap must fall strictly between -4 and 3 for the
			// fragment to join the pending run. It must also lie on the same line and use an
			// unchanged font.
			if (sameLine && gap > -spaceWidth && gap < 0.75 * spaceWidth && !fontChanged)
			{
				adjacent = true;
			}
			// A fragment that has an action, or a pending run that has one, is never merged or
			// dropped as a repeat, so each action stays tied to its own text.
			adjacent &= element.GetAction() == null && pendingAction == null;
			repeated &= element.GetAction() == null && pendingAction == null;
			if (adjacent)
			{
				bounds = RectangleF.Union(lastBounds, bounds);
			}
			if (!adjacent)
			{
				// For a repeat, clearing the flag makes the block below empty the buffer, so the
				// earlier copy is replaced rather than drawn twice.
				if (repeated)
				{
					hasPendingText = false;
				}
				else if (hasPendingText)
				{
					FlushText();
				}
			}
			// The colour is taken after any flush, so flushed text keeps its own colour. A merged
			// run is drawn in the colour of its last fragment.
			color = element.GetColor();
			if (fontChanged)
			{
				if (fontSet)
				{
					owner.context.EndText();
				}
				// Fonts are told apart by resource key and name. The numbered name uses the same
				// index + 1 scheme as images, so an equivalent key reuses the earlier number.
				KeyedStream key = new KeyedStream(currentFont.Font().GetResource().GetKey(), currentFont.FontName());
				bool found = false;
				int index = 0;
				for (; index < owner.fontKeys.Count; index++)
				{
					if (owner.fontKeys[index].IsEquivalentTo(key))
					{
						found = true;
						break;
					}
				}
				string fontName = string.Format(StringTable5.Lookup(-844709334), index + 1);
				if (!found)
				{
					owner.fontKeys.Add(key);
				}
				owner.context.SetFont(currentFont.Font(), currentFont.Size(), currentFont.Style(), fontName);
				fontSet = true;
			}
			if (!hasPendingText)
			{
				pendingText.Remove(0, pendingText.Length);
				pendingBounds = RectangleF.Empty;
			}
			pendingText.Append(text);
			hasPendingText = true;
			// Both the merged bounds and the comparison bounds for the next fragment advance
			// together.
			lastBounds = pendingBounds = bounds;
			pendingAction = element.GetAction();
		}

		private void FlushText()
		{
			// An empty buffer returns at once and leaves hasPendingText unchanged.
			if (pendingText.Length == 0)
			{
				return;
			}
			owner.context.DrawText(pendingBounds, color, pendingText.ToString());
			hasPendingText = false;
			// When an action is pending, the text is drawn a second time after the action script
			// is shown and then filled, and the action is cleared so it runs only once.
			if (pendingAction != null)
			{
				owner.context.ShowText(pendingAction.GetScript());
				owner.context.DrawText(pendingBounds, color, pendingText.ToString());
				owner.context.Fill();
				pendingAction = null;
			}
		}
	}
}

internal sealed partial class ConfigurationSource : IBlockProvider
{
	private List<SecurityContext> items = new List<SecurityContext>();

	private StyleKind kind = StyleKind.Normal;

	public ConfigurationSource()
	{
	}

	internal List<SecurityContext> GetItems()
	{
		return items;
	}

	internal void SetItems(List<SecurityContext> value)
	{
		items = value;
	}

	internal StyleKind GetKind()
	{
		return kind;
	}

	internal void SetKind(StyleKind value)
	{
		kind = value;
	}

	/// <summary>
	/// Returns a single table entry holding the current kind as text.
	/// </summary>
	public QualifiedName2[] GetTables()
	{
		QualifiedName2[] tables = new QualifiedName2[1];
		tables[0] = new QualifiedName2(StringTable5.Lookup(-844747364), KindConverter2.KindToText(GetKind()));
		return tables;
	}

	/// <summary>
	/// Returns one child node per item, all under the same name, in list order.
	/// </summary>
	public ChildNode[] GetGlyphs()
	{
		List<ChildNode> nodes = new List<ChildNode>();
		foreach (SecurityContext item in GetItems())
		{
			nodes.Add(new ChildNode(StringTable5.Lookup(-844730138), (IBlockProvider)item));
		}
		return nodes.ToArray();
	}
}

internal sealed class EndpointSettings : IBlockProvider
{
	private ImageBuffer source;

	private string label;

	internal ImageBuffer GetSource()
	{
		return source;
	}

	internal void SetSource(ImageBuffer value)
	{
		source = value;
	}

	internal string GetLabel()
	{
		return label;
	}

	internal void SetLabel(string value)
	{
		label = value;
	}

	/// <summary>
	/// Returns two entries, one for the source name and one for the label. source must be set
	/// first, or GetName is called on null.
	/// </summary>
	public QualifiedName2[] GetTables()
	{
		QualifiedName2[] tables = new QualifiedName2[2];
		tables[0] = new QualifiedName2(string.Empty, StringTable5.Lookup(-844728622), source.GetName(), StringTable5.Lookup(-845107405));
		tables[1] = new QualifiedName2(string.Empty, StringTable5.Lookup(-844749392), label, StringTable5.Lookup(-845107405));
		return tables;
	}

	public ChildNode[] GetGlyphs()
	{
		return new ChildNode[0];
	}
}

internal sealed class FatTable : SectorTable
{
	private readonly Stream stream;

	private readonly FileHeader5 header;

	internal FatTable(Stream stream, FileHeader5 header)
	{
		this.stream = stream;
		this.header = header;
	}

	/// <summary>
	/// The FAT sector positions come from the DIFAT first. Each 512-byte sector is then read into
	/// one reused buffer and parsed as 128 little-endian 32-bit entries, so the reader position is
	/// reset to 0 for every sector.
	/// </summary>
	internal void ReadTable()
	{
		SectorTable sectors = DifatReader.ReadFatSectors(stream, header.FatSectorCount, header.FirstDifatSector, header.DifatSectorCount);
		byte[] buffer = new byte[512];
		BinaryReader reader = new BinaryReader(new MemoryStream(buffer), Encoding.Unicode);
		for (uint i = 0u; i < header.FatSectorCount; i++)
		{
			stream.Position = BlockLayout.BlockToOffset(sectors[i], true);
			stream.Read(buffer, 0, 512);
			reader.BaseStream.Position = 0L;
			for (int j = 0; j < 128; j++)
			{
				Add(reader.ReadUInt32());
			}
		}
	}

	/// <summary>
	/// Because of the Conditional attribute, calls to this method are removed from builds that do
	/// not define DEBUG.
	/// </summary>
	[Conditional("DEBUG")]
	internal void DumpTable()
	{
		using (StreamWriter writer = new StreamWriter(StringTable5.Lookup(-843662581)))
		{
			for (uint index = 0u; index < GetCount(); index++)
			{
				writer.WriteLine(string.Format(StringTable5.Lookup(-843662564), index, this[index], this[index]));
			}
		}
	}

	/// <summary>
	/// The table is written at the current stream position. The sector count is computed twice
	/// because the table must also hold one entry for each of its own sectors. With 255 entries the
	/// first pass gives 2 sectors, and 257 entries then need 3.
	/// </summary>
	internal void WriteTable()
	{
		MemoryStream data = ToStream();
		BinaryWriter writer = new BinaryWriter(stream, Encoding.Unicode);
		uint startBlock = BlockLayout.OffsetToBlock(stream.Position, true);
		int count = GetCount();
		int fatSectors = StreamCopier.DivideRoundUp(count, 128);
		fatSectors = StreamCopier.DivideRoundUp(count + fatSectors, 128);
		stream.Write(data.GetBuffer(), 0, (int)data.Length);
		for (int i = 0; i < fatSectors; i++)
		{
			writer.Write(4294967293u);
		}
		// Above 109 table sectors, the extra sectors need DIFAT sectors at 127 each. A total of
		// 120 gives ceil(11 / 127) = 1, and the total is then recomputed with those entries added.
		int totalSectors = StreamCopier.DivideRoundUp(count + fatSectors, 128);
		if (totalSectors > 109)
		{
			int difatSectors = StreamCopier.DivideRoundUp(totalSectors - 109, 127);
			for (int i = 0; i < difatSectors; i++)
			{
				writer.Write(4294967292u);
			}
			totalSectors = StreamCopier.DivideRoundUp(count + fatSectors + difatSectors, 128);
		}
		// The header count must be updated before WriteFatSectors, because that call receives the
		// header.
		header.FatSectorCount = totalSectors;
		BlockLayout.PadToBlockBoundary(writer);
		DifatReader.WriteFatSectors(stream, startBlock, totalSectors, header);
	}
}

internal sealed class HttpErrorHandler : IHttpEndpoint
{
	private string method;

	public string Encode(string value)
	{
		return value;
	}

	/// <summary>
	/// Stores the method so that ReadResponse, which must come after this call on the same
	/// instance, can judge the status.
	/// </summary>
	public void BeforeRequest(WebRequest request, Stream body)
	{
		method = request.Method;
	}

	/// <summary>
	/// Three method and status pairs are accepted as success besides 200 OK. Any other status
	/// throws.
	/// </summary>
	public void ReadResponse(HttpWebResponse response, Stream body)
	{
		if (method == StringTable5.Lookup(-845109638) && response.StatusCode == HttpStatusCode.NoContent)
		{
			return;
		}
		if (method == StringTable5.Lookup(-845109643) && response.StatusCode == HttpStatusCode.Created)
		{
			return;
		}
		if (method == StringTable5.Lookup(-844875116) && response.StatusCode == HttpStatusCode.Created)
		{
			return;
		}
		if (response.StatusCode != HttpStatusCode.OK)
		{
			ThrowError(response, body);
		}
	}

	/// <summary>
	/// An empty body gives an exception built from the status description. Otherwise the body is
	/// rewound and parsed, and if it yields no error object the raw content becomes the message.
	/// ApiException passes through unchanged, while any other failure, such as a parse error, is
	/// replaced by the status-description exception.
	/// </summary>
	private void ThrowError(HttpWebResponse response, Stream body)
	{
		try
		{
			if (body.Length == 0L)
			{
				throw new ApiException(response.StatusDescription, ErrorCodes.RequestFailed.Code, response.StatusCode);
			}
			body.Position = 0L;
			using (StreamReader reader = new StreamReader(body))
			{
				string content = reader.ReadToEnd();
				ErrorHolder holder = (ErrorHolder)ResponseDeserializer.Deserialize(content, typeof(ErrorHolder));
				if (holder == null || holder.Error == null)
				{
					holder = new ErrorHolder();
					holder.Error = new ApiException(content, ErrorCodes.RequestFailed.Code, response.StatusCode);
				}
				throw holder.Error;
			}
		}
		catch (ApiException)
		{
			throw;
		}
		catch (Exception)
		{
			throw new ApiException(response.StatusDescription, ErrorCodes.RequestFailed.Code, response.StatusCode);
		}
	}
}

[Serializable]
internal sealed class TextNode3 : NodeRegistry
{
	private bool initialized;

	/// <summary>
	/// Declares two DocumentItem operands. Matches swaps the top two stack entries and always
	/// reports success.
	/// </summary>
	public TextNode3()
	{
		if (!initialized)
		{
			InitTypes();
			initialized = true;
		}
	}

	public override string GetName()
	{
		return StringTable5.Lookup(-844875869);
	}

	private void InitTypes()
	{
		operandTypes = new Type[2]
		{
			typeof(DocumentItem),
			typeof(DocumentItem)
		};
	}

	public override bool Matches(EvalStack stack)
	{
		stack.SwapTopTwo();
		return true;
	}
}

[Serializable]
internal sealed class LogarithmOperator : ComponentHost
{
	private bool initialized;

	public LogarithmOperator()
	{
		if (!initialized)
		{
			InitTypes();
			initialized = true;
		}
	}

	public override string GetName()
	{
		return StringTable5.Lookup(-845012026);
	}

	private void InitTypes()
	{
		operandTypes = new Type[1]
		{
			typeof(ActionTypeBase)
		};
	}

	/// <summary>
	/// A value of zero or below reports an error instead of pushing a result. Either way, true is
	/// returned.
	/// </summary>
	public override bool ThrowUnsupported(EvalStack stack)
	{
		ActionTypeBase operand = stack.PeekAsStringValue();
		if (operand.GetValue() <= 0.0)
		{
			DocumentItem.ReportError(stack, new DisplayNameProvider());
		}
		else
		{
			// Base-10 logarithm, so 1000 gives 3.
			double result = Math.Log10(operand.GetValue());
			stack.Push(result);
		}
		return true;
	}
}

[Serializable]
internal abstract class ActionBase2 : CommandBase, ISerializable
{
	/// <summary>
	/// Apply2 checks these operand types before calling Apply. An empty array means any stack
	/// passes.
	/// </summary>
	protected internal Type[] operandTypes = new Type[0];

	public ActionBase2()
		: base(StringTable5.Lookup(-844925753), false)
	{
	}

	public ActionBase2(SerializationInfo info, StreamingContext context)
		: base(StringTable5.Lookup(-844925753), false)
	{
	}

	public virtual ActionBase2[] Flatten()
	{
		throw new NotSupportedException();
	}

	/// <summary>
	/// The type name is cut after its last '.' and lower-cased, so LogarithmOperator yields
	/// "logarithmoperator".
	/// </summary>
	public virtual string GetName()
	{
		string name = GetType().Name;
		int index = name.LastIndexOf('.');
		if (index >= 0)
		{
			name = name.Substring(index + 1);
		}
		return name.ToLower();
	}

	/// <summary>
	/// Both the count check and the type check report an error and return true without calling
	/// Apply. A type mismatch on NoOpCommand writes only a blank line.
	/// </summary>
	public override bool Apply2(EvalStack stack)
	{
		stack.ClearMark();
		if (operandTypes.Length > stack.GetCount())
		{
			DocumentItem.ReportError(stack, new RetryStep());
			return true;
		}
		if (!stack.MatchesTypes(operandTypes))
		{
			if (this is NoOpCommand)
			{
				Console.WriteLine();
			}
			else
			{
				DocumentItem.ReportError(stack, new UnsupportedError());
			}
			return true;
		}
		return Apply(stack);
	}

	public override string Kind()
	{
		return StringTable5.Lookup(-845022943);
	}

	public override int GetHashCode()
	{
		return GetType().GetHashCode();
	}

	/// <summary>
	/// Two operators are equal when their runtime types match, which agrees with GetHashCode being
	/// based on the type.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (!(obj is ActionBase2))
		{
			return false;
		}
		return GetType() == obj.GetType();
	}

	/// <summary>
	/// Clone and Copy return this same instance, so copies share it.
	/// </summary>
	public override object Clone()
	{
		return this;
	}

	public override DocumentItem Copy()
	{
		return this;
	}

	public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
	{
	}

	public override string GetDisplayName()
	{
		return GetName();
	}

	public override string ToString()
	{
		return StringTable5.Lookup(-844929684) + GetName();
	}
}

internal sealed partial class NamedReference : NodeBase, IAccessorRegistry
{
	private string referenceName;

	private ScalarStyle target;

	internal NamedReference(DeserializeContext context, NodeOptions options)
	{
		Deserialize(context, options);
	}

	public NamedReference(string name)
	{
		SetReferenceName(name);
	}

	internal string GetReferenceName()
	{
		return referenceName;
	}

	internal void SetReferenceName(string value)
	{
		referenceName = value;
	}

	internal ScalarStyle GetTarget()
	{
		return target;
	}

	internal void SetTarget(ScalarStyle value)
	{
		target = value;
	}

	internal override void Initialize(NodeOptions options)
	{
		throw new NotSupportedException(StringTable5.Lookup(-843748512));
	}

	/// <summary>
	/// A null reference name is written as an empty string.
	/// </summary>
	internal override void WriteTo(IElementAcceptor acceptor, PageRegistry registry)
	{
		Credentials credentials = GetCredentials();
		DefaultFont font = GetDefaultFont();
		string name = GetReferenceName() != null ? GetReferenceName() : string.Empty;
		ScalarStyle style = GetTarget();
		DefaultFont fallback = GetDefaultFont();
		acceptor.Write(new TextItem2(credentials, font, name, style, fallback.GetValue(), false));
	}

	public override void Accept(IAcceptor acceptor)
	{
		acceptor.Accept(this);
	}

	/// <summary>
	/// Equality uses the default font and the name, the same two values that GetHashCode combines.
	/// </summary>
	public override bool Equals(object obj)
	{
		NamedReference other = obj as NamedReference;
		if (other == null)
		{
			return false;
		}
		if (object.Equals(GetDefaultFont(), other.GetDefaultFont()))
		{
			return object.Equals(GetReferenceName(), other.GetReferenceName());
		}
		return false;
	}

	public override int GetHashCode()
	{
		return HashCombiner.Combine(GetDefaultFont().GetHashCode(), (object)GetReferenceName());
	}

	/// <summary>
	/// A null reference throws on the cast, while a null name simply yields null.
	/// </summary>
	public static explicit operator string(NamedReference reference)
	{
		return reference.GetReferenceName();
	}

	internal override string GetText(ResourceLimiter limiter)
	{
		if (GetReferenceName() != null)
		{
			return GetReferenceName();
		}
		return string.Empty;
	}

	/// <summary>
	/// Yields only this node, since it has no children.
	/// </summary>
	internal override IEnumerable<NodeBase> GetChildren(ResourceLimiter limiter)
	{
		yield return this;
	}

	public override NodeKind5 GetResultKind()
	{
		return NodeKind5.Scalar;
	}

	void IAccessorRegistry.Read(DeserializeContext context, Type type, TypeFactory factory)
	{
		Deserialize(context, new NodeOptions());
	}

	/// <summary>
	/// The interface members forward to Deserialize and WriteTo with fresh options and a fresh
	/// registry.
	/// </summary>
	void IAccessorRegistry.Write(IElementAcceptor acceptor, ValueCallback callback)
	{
		WriteTo(acceptor, new PageRegistry());
	}
}

internal sealed class FixedFunctionDescriptor : ArgumentListBase
{
	public override string Name()
	{
		return StringTable5.Lookup(-844736145);
	}

	public override ValueKind3 ResultType()
	{
		return ValueKind3.Number;
	}

	public override bool IsVariadic()
	{
		return false;
	}

	/// <summary>
	/// With an argument list, the first two split parts go to the two parameters, so at least two
	/// parts are needed. A token with no arguments is put, as the same list instance, under both
	/// names.
	/// </summary>
	protected override Dictionary<string, IList<Token4>> SplitTwoArguments(ParseContext context, Token4 token)
	{
		if (token.GetArguments() != null)
		{
			IList<Token4> parts = ExpressionParser3.SplitArguments(token);
			return new Dictionary<string, IList<Token4>>
			{
				{ StringTable5.Lookup(-844952371), new List<Token4> { parts[0] } },
				{ StringTable5.Lookup(-844952514), new List<Token4> { parts[1] } }
			};
		}
		List<Token4> single = new List<Token4>();
		single.Add(token);
		Dictionary<string, IList<Token4>> result = new Dictionary<string, IList<Token4>>();
		result.Add(StringTable5.Lookup(-844952371), single);
		result.Add(StringTable5.Lookup(-844952514), single);
		return result;
	}

	public override List<string> GetParameterNames()
	{
		return new List<string>
		{
			StringTable5.Lookup(-844952371),
			StringTable5.Lookup(-844952514)
		};
	}
}
