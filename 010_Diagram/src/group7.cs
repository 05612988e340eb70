/*
 * Loads, saves and converts diagram documents, and supplies the small helpers used while reading
 * and writing them: binary layout and chunk readers, a DXF section writer, image-adjustment and
 * markup XML writers, SVG-style path command mapping, formula operand nodes and id tables.
 * DiagramFile is the entry point: it routes loads through ResourceLoader and picks a writer by the
 * requested save format. Readers such as PageReader and ElementReader2 each loop over tokens under
 * their owner's name and send known token texts to handler methods, which in turn build child
 * objects. Most other types are self-contained value holders or single-purpose serializers that
 * the wider reading and writing code drives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using Aspose.Diagram;

internal sealed class DiagramFile
{
	private Diagram diagram;

	private LoadOptions loadOptions;

	/// <summary>
	/// Font configurations from the load options become the current font context before any load
	/// runs; without options or font configs the existing context is left as it is.
	/// </summary>
	public DiagramFile(Diagram document, LoadOptions options)
	{
		diagram = document;
		loadOptions = options;
		if (options != null && options.FontConfigs != null)
		{
			FontConfigContext.SetCurrent(options.FontConfigs);
			FontConfigContext.GetFontConfigsOrDefault();
		}
	}

	public void LoadFile(string fileName)
	{
		// Every public load overload forwards itself and its arguments to the same ResourceLoader
		// invocation, differing only in the argument array it passes.
		ResourceLoader.GetInstance().Invoke(ResourceLoader.OpenResourceStream(), "", new object[] { this, fileName });
	}

	/// <summary>
	/// Peeks at the first eight bytes without consuming them and returns Html or Mermaid for sniff
	/// results 2 and 5; any other result falls back to Vdx.
	/// </summary>
	private LoadFileFormat DetectLoadFormat(Stream stream)
	{
		LoadFileFormat result = LoadFileFormat.Vdx;
		// The reader is not disposed, because disposing a BinaryReader would also close the
		// caller's stream.
		BinaryReader reader = new BinaryReader(stream);
		// Needs at least eight readable bytes; a shorter stream makes ReadInt64 throw
		// EndOfStreamException.
		long header = reader.ReadInt64();
		// Seeking back eight bytes restores the original position so the sniffer sees the stream
		// from its start, which also means the stream must be seekable.
		stream.Seek(-8L, SeekOrigin.Current);
		switch (FileFormatUtil.SniffTextFormat(stream, reader, header))
		{
		case 2:
			result = LoadFileFormat.Html;
			break;
		case 5:
			result = LoadFileFormat.Mermaid;
			break;
		}
		return result;
	}

	public void LoadStream(Stream stream)
	{
		ResourceLoader.GetInstance().Invoke(ResourceLoader.OpenResourceStream(), "", new object[] { this, stream });
	}

	public void LoadFileWithFormat(string fileName, LoadFileFormat format)
	{
		ResourceLoader.GetInstance().Invoke(ResourceLoader.OpenResourceStream(), "", new object[] { this, fileName, format });
	}

	public void LoadStreamWithFormat(Stream stream, LoadFileFormat format)
	{
		ResourceLoader.GetInstance().Invoke(ResourceLoader.OpenResourceStream(), "", new object[] { this, stream, format });
	}

	/// <summary>
	/// Two groups of formats are handled: Vdx, Vsx and Vtx go through a PropertyWriter on the file
	/// name, while the six package formats write to a new file from File.Create. A format outside
	/// both groups writes nothing.
	/// </summary>
	public void SaveFile(string fileName, SaveFileFormat format)
	{
		switch (format)
		{
		case SaveFileFormat.Vdx:
		case SaveFileFormat.Vsx:
		case SaveFileFormat.Vtx:
			new VisioDocumentLoader(diagram, new PropertyWriter(fileName), loadOptions).Validate();
			break;
		case SaveFileFormat.Vsdx:
		case SaveFileFormat.Vstx:
		case SaveFileFormat.Vssx:
		case SaveFileFormat.Vsdm:
		case SaveFileFormat.Vssm:
		case SaveFileFormat.Vstm:
			new DiagramLoader4(diagram, File.Create(fileName), format).Validate();
			break;
		}
	}

	public void SaveStream(Stream stream, SaveFileFormat format)
	{
		// The buffered wrapper is used only by the first group; the package and Vsd/Vss/Vst
		// writers are given the caller's stream directly.
		BufferedStreamWrapper wrapper = new BufferedStreamWrapper(stream);
		switch (format)
		{
		case SaveFileFormat.Vdx:
		case SaveFileFormat.Vsx:
		case SaveFileFormat.Vtx:
			new VisioDocumentLoader(diagram, new PropertyWriter(wrapper), loadOptions).Validate();
			break;
		case SaveFileFormat.Vsdx:
		case SaveFileFormat.Vstx:
		case SaveFileFormat.Vssx:
		case SaveFileFormat.Vsdm:
		case SaveFileFormat.Vssm:
		case SaveFileFormat.Vstm:
			new DiagramLoader4(diagram, stream, format).Validate();
			break;
		case SaveFileFormat.Vsd:
		case SaveFileFormat.Vss:
		case SaveFileFormat.Vst:
			new DiagramWriter4(diagram, stream, format).Validate();
			break;
		}
	}

	/// <summary>
	/// Replaces any existing content context on the target with a fresh one whose page buffer is
	/// filled from the stream.
	/// </summary>
	internal void AttachContent(Stream stream, Diagram target)
	{
		target.contentContext = new DiagramContext(target);
		target.contentContext.pageContext = new StreamBuffer();
		target.contentContext.pageContext.Load(stream);
	}

	/// <summary>
	/// Replaces the target's metadata context and points its workspace at the given document
	/// context.
	/// </summary>
	internal void AttachMetadata(DocumentContext2 context, Diagram target)
	{
		target.metadataContext = new DiagramContext2(target);
		target.metadataContext.workspace = context;
	}

	public void ConvertStream(Stream input, Stream output)
	{
		// Seeking is required because the header is read first and the stream is then rewound to
		// position zero.
		if (!input.CanSeek)
		{
			DiagramErrors.ThrowDiagramError(LocalizedStrings.Lookup(StringTable.GetString2(-231454929)));
		}
		byte[] header = BinaryConverter.ReadEightBytes(input);
		// Rejects inputs shorter than 512 bytes and inputs whose header already marks them as a
		// compound file, so only other data reaches the writer.
		if (input.Length < 512 || BinaryConverter.IsCompoundFile(header))
		{
			DiagramErrors.ThrowDiagramError(LocalizedStrings.Lookup(StringTable.GetString2(-231454780)));
		}
		// Reading the eight-byte header moved the position forward; rewinding lets the writer copy
		// the input from its first byte.
		input.Seek(0L, SeekOrigin.Begin);
		DocumentContext documentContext = new DocumentContext();
		// The serializer resets the document context before Apply writes it through the writer.
		new DiagramSerializer(diagram, documentContext).Reset();
		using OleStreamWriter writer = new OleStreamWriter(input, output);
		documentContext.Apply(writer);
	}
}

/// <summary>
/// Holds the paired input and output buffers for one compression pass and hands both arrays to the
/// encoder, so the encoder and this object work on the same memory.
/// </summary>
internal sealed class CompressionState
{
	public byte[] InputBuffer;

	public byte[] OutputBuffer;

	public int InputPosition;

	public int DictionarySize;

	public int OutputPosition;

	public int MatchLength;

	public int BlockPosition;

	public CompressionStream2 Encoder;

	public CompressionState(int size, FlushMode flushMode, EncoderContext context, int dictionarySize)
	{
		InputBuffer = new byte[size];
		// The output buffer adds ten bytes for every started 32768-byte block of input; for a size
		// of 65536 that is 65536 + (2 + 1) * 5 * 2 = 65566 bytes.
		int outputSize = size + (size / 32768 + 1) * 5 * 2;
		OutputBuffer = new byte[outputSize];
		Encoder = new CompressionStream2();
		// The encoder is configured with the flush mode and a false flag before the buffers are
		// attached.
		Encoder.SetFlushAndBeginWithFlag(flushMode, false);
		Encoder.outputBuffer = OutputBuffer;
		Encoder.inputBuffer = InputBuffer;
		DictionarySize = dictionarySize;
	}
}

/// <summary>
/// Writes one DXF object that links a name to a table through the table's handle.
/// </summary>
internal sealed class DocumentSection : FileNameBase
{
	private readonly DxfTable table;

	internal DocumentSection(string name, DxfTable dxfTable)
		: base(name, StringTable.GetString2(-231450062), false)
	{
		// A table is required because WriteProperties always writes its handle under group code
		// 340.
		if (dxfTable == null)
		{
			throw new ArgumentNullException(StringTable.GetString2(-231450083));
		}
		table = dxfTable;
	}

	internal DxfTable GetSource()
	{
		return table;
	}

	/// <summary>
	/// Emits DXF group codes in a fixed order: 0 entity type, 5 handle, 330 owner handle, two 100
	/// subclass markers, 2 name, and 340 the table handle.
	/// </summary>
	public void WriteProperties(CellStream stream)
	{
		stream.WriteGroupCode((short)0, GetEntityType());
		stream.WriteGroupCode((short)5, GetHandle());
		// When there is no owner, a fixed string is written in place of the owner handle so group
		// 330 is always present.
		stream.WriteGroupCode((short)330, (GetOwner() != null) ? GetOwner().GetHandle() : StringTable.GetString2(-231417702));
		stream.WriteGroupCode((short)100, StringTable.GetString2(-231450096));
		stream.WriteGroupCode((short)100, StringTable.GetString2(-231449868));
		stream.WriteGroupCode((short)2, GetName());
		stream.WriteGroupCode((short)340, table.GetHandle());
	}
}

internal sealed class ImageAdjustmentWriter
{
	private Aspose.Diagram.Image image;

	private XmlStreamWriter writer;

	internal ImageAdjustmentWriter(Aspose.Diagram.Image source, XmlStreamWriter xmlWriter)
	{
		image = source;
		writer = xmlWriter;
	}

	/// <summary>
	/// Writes the seven image adjustment values as double-valued elements in a fixed order, from
	/// gamma to transparency.
	/// </summary>
	internal void WriteAll()
	{
		WriteGamma();
		WriteContrast();
		WriteBrightness();
		WriteSharpen();
		WriteBlur();
		WriteDenoise();
		WriteTransparency();
	}

	internal void WriteGamma()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231440901), image.Gamma);
	}

	internal void WriteContrast()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231440945), image.Contrast);
	}

	internal void WriteBrightness()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231440930), image.Brightness);
	}

	internal void WriteSharpen()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231440977), image.Sharpen);
	}

	internal void WriteBlur()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231440963), image.Blur);
	}

	internal void WriteDenoise()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231440976), image.Denoise);
	}

	internal void WriteTransparency()
	{
		writer.WriteDoubleValueElement(StringTable.GetString2(-231441018), image.Transparency);
	}
}

/// <summary>
/// Fills a fixed-size byte array from the front and reports whether it is exactly full after each
/// fill.
/// </summary>
internal sealed class ByteBuffer2
{
	private readonly byte[] buffer;

	private int position;

	public ByteBuffer2(int size)
	{
		buffer = new byte[size];
		position = 0;
	}

	public byte[] GetBytes()
	{
		return buffer;
	}

	public bool IsFull()
	{
		return position == buffer.Length;
	}

	/// <summary>
	/// Advances the fill position by count; the return value is true only when the position lands
	/// exactly on the buffer length.
	/// </summary>
	public bool ReadFrom(int count, BinaryReader reader)
	{
		reader.Read(buffer, position, count);
		position += count;
		return position == buffer.Length;
	}

	/// <summary>
	/// Copies the whole array at the current position; for an 8-byte buffer, appending 3 bytes
	/// returns false and then 5 more returns true. Data that does not fit makes Array.Copy throw
	/// ArgumentException.
	/// </summary>
	public bool Append(byte[] data)
	{
		int length = data.Length;
		Array.Copy(data, 0, buffer, position, data.Length);
		position += length;
		return position == buffer.Length;
	}
}

/// <summary>
/// Plain property holder with getter and setter pairs and no validation on any setter.
/// </summary>
internal sealed class ShapeProperties
{
	/// <summary>
	/// Depth, level and order start at zero, while rank, group, position, flags and weight start at
	/// int.MinValue; every string field starts empty rather than null.
	/// </summary>
	private ShapeFormat format;

	private int depth;

	private int level;

	private int order;

	private string name = string.Empty;

	private string title = string.Empty;

	private string label = string.Empty;

	private string tag = string.Empty;

	private int rank = int.MinValue;

	private int group = int.MinValue;

	private int position = int.MinValue;

	private int flags = int.MinValue;

	private int weight = int.MinValue;

	private string text = string.Empty;

	public ShapeProperties()
	{
	}

	public string GetName()
	{
		return name;
	}

	public void SetName(string value)
	{
		name = value;
	}

	public string GetTitle()
	{
		return title;
	}

	public void SetTitle(string value)
	{
		title = value;
	}

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string value)
	{
		label = value;
	}

	public string GetTag()
	{
		return tag;
	}

	public void SetTag(string value)
	{
		tag = value;
	}

	public ShapeFormat GetFormat()
	{
		return format;
	}

	public void SetFormat(ShapeFormat value)
	{
		format = value;
	}

	public int GetDepth()
	{
		return depth;
	}

	public void SetDepth(int value)
	{
		depth = value;
	}

	public int GetLevel()
	{
		return level;
	}

	public void SetLevel(int value)
	{
		level = value;
	}

	public int GetRank()
	{
		return rank;
	}

	public void SetRank(int value)
	{
		rank = value;
	}

	public int GetGroup()
	{
		return group;
	}

	public void SetGroup(int value)
	{
		group = value;
	}

	public int GetPosition()
	{
		return position;
	}

	public void SetPosition(int value)
	{
		position = value;
	}

	public int GetOrder()
	{
		return order;
	}

	public void SetOrder(int value)
	{
		order = value;
	}

	public int GetFlags()
	{
		return flags;
	}

	public void SetFlags(int value)
	{
		flags = value;
	}

	public int GetWeight()
	{
		return weight;
	}

	public void SetWeight(int value)
	{
		weight = value;
	}

	public string GetText()
	{
		return text;
	}

	public void SetText(string value)
	{
		text = value;
	}
}

/// <summary>
/// Fixes the base token's integer, label and value for this record type.
/// </summary>
internal sealed class DefaultRecord11 : LabeledIntToken
{
	public DefaultRecord11()
		: base(1, StringTable.GetString2(-231447771), 1073741908)
	{
	}
}

/// <summary>
/// Integer edge coordinates together with a width and height derived from them.
/// </summary>
internal sealed class Bounds
{
	private int left;

	private int top;

	private int right;

	private int bottom;

	public double Width;

	public double Height;

	public Bounds(int leftValue, int topValue, int rightValue, int bottomValue)
	{
		SetLeft(leftValue);
		SetTop(topValue);
		SetRight(rightValue);
		SetBottom(bottomValue);
		// Width and Height are computed once here, for example left 10 and right 50 give a width
		// of 40. Later setter calls do not recompute them.
		Width = GetRight() - GetLeft();
		Height = GetBottom() - GetTop();
	}

	public int GetLeft()
	{
		return left;
	}

	public void SetLeft(int value)
	{
		left = value;
	}

	public int GetTop()
	{
		return top;
	}

	public void SetTop(int value)
	{
		top = value;
	}

	public int GetRight()
	{
		return right;
	}

	public void SetRight(int value)
	{
		right = value;
	}

	public int GetBottom()
	{
		return bottom;
	}

	public void SetBottom(int value)
	{
		bottom = value;
	}
}

/// <summary>
/// Applies only to a module, and at most once per module.
/// </summary>
[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
[TagAttribute]
internal sealed class ProtectionLevelAttribute : Attribute
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public readonly int Level;

	public ProtectionLevelAttribute(int level)
	{
		Level = level;
	}
}

/// <summary>
/// Keeps named items under one shared parent context, so every added item reports this collection's
/// owner as its parent.
/// </summary>
internal class NamedItemCollection7 : Collection<NamedItem>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ParentContext owner;

	/// <summary>
	/// Presents the collection as a ParentContext, taking its name from the collection's
	/// GetOwnerName.
	/// </summary>
	internal sealed class OwnerInfo : ParentContext
	{
		private NamedItemCollection7 collection;

		internal OwnerInfo(NamedItemCollection7 items, ParentContext parent)
			: base(items.GetOwnerName(), parent)
		{
			collection = items;
		}

		internal OwnerInfo(NamedItemCollection7 items)
			: this(items, null)
		{
		}
	}

	internal NamedItemCollection7(ParentContext parent)
	{
		owner = new OwnerInfo(this, parent);
	}

	internal ParentContext GetOwner()
	{
		return owner;
	}

	/// <summary>
	/// Virtual so that derived collections can supply the owner name.
	/// </summary>
	internal virtual string GetOwnerName()
	{
		return owner.GetName();
	}

	/// <summary>
	/// Reparents the item before storing it and returns its zero-based index, which is the last
	/// index after the add.
	/// </summary>
	public int AddItem(NamedItem item)
	{
		item.GetContext().SetParent(GetOwner());
		InnerList.Add(item);
		return InnerList.Count - 1;
	}

	public void RemoveItem(NamedItem item)
	{
		InnerList.Remove(item);
	}

	/// <summary>
	/// Linear search that returns the first item with a matching id, or null when none matches.
	/// </summary>
	public NamedItem FindById(int id)
	{
		foreach (NamedItem inner in InnerList)
		{
			if (inner.GetId() == id)
			{
				return inner;
			}
		}
		return null;
	}
}

/// <summary>
/// Reads and writes a chunk header laid out as a four-character tag followed by version, flags and
/// count integers.
/// </summary>
internal sealed class ChunkHeader3
{
	internal readonly string Tag;

	private int version;

	private int flags;

	private int count;

	internal ChunkHeader3(EndianReader reader)
	{
		// The tag is built from exactly four byte characters, and the three integers follow in the
		// same order that WriteTo writes them.
		Tag = new string(reader.ReadByteChars(4));
		SetVersion(reader.ReadInt());
		SetFlags(reader.ReadInt());
		SetCount(reader.ReadInt());
	}

	internal int GetVersion()
	{
		return version;
	}

	internal void SetVersion(int value)
	{
		version = value;
	}

	internal int GetFlags()
	{
		return flags;
	}

	internal void SetFlags(int value)
	{
		flags = value;
	}

	internal int GetCount()
	{
		return count;
	}

	internal void SetCount(int value)
	{
		count = value;
	}

	internal void WriteTo(BlockWriter2 writer)
	{
		for (int i = 0; i < Tag.Length; i++)
		{
			// Each tag character is written as a single byte, so only its low eight bits are kept.
			writer.Write((byte)Tag[i]);
		}
		writer.Write(GetVersion());
		writer.Write(GetFlags());
		writer.Write(GetCount());
	}

	/// <summary>
	/// Adds up the data as big-endian 32-bit words; the bytes 00 00 01 02 make the word 258. The
	/// sum wraps on overflow under C#'s default unchecked arithmetic.
	/// </summary>
	internal static int ComputeChecksum(byte[] data, int offset, int length)
	{
		int sum = 0;
		int position = offset;
		int wordCount = length / 4;
		for (int j = 0; j < wordCount; j++)
		{
			int byte0 = data[position++];
			int byte1 = data[position++];
			int byte2 = data[position++];
			int byte3 = data[position++];
			int word = byte3 | (byte2 << 8) | (byte1 << 16) | (byte0 << 24);
			sum += word;
		}
		int rest0 = ((position >= length) ? 0 : data[position++]);
		int rest1 = ((position >= length) ? 0 : data[position++]);
		int rest2 = ((position >= length) ? 0 : data[position++]);
		int rest3 = 0;
		int tail = rest3 | (rest2 << 8) | (rest1 << 16) | (rest0 << 24);
		return sum + tail;
	}
}

/// <summary>
/// Reads one element into a RenderState: OnProcess stores its index, and OnEnd handles its child
/// tokens.
/// </summary>
internal sealed class ElementReader2 : ProcessorBase
{
	private RenderState state;

	public ElementReader2(RenderState renderState, DisposableBase parent)
		: base(renderState.GetSource(), parent)
	{
		state = renderState;
	}

	protected override void OnProcess()
	{
		// The index defaults to 0 when the attribute is missing.
		state.SetIndex(GetSource().Read(StringTable.GetString2(-231468032), 0));
	}

	protected override void OnEnd()
	{
		TokenReader token = new TokenReader();
		token.SetText(string.Empty);
		// Only two token texts are acted on; any other token is read and skipped.
		while (source.Read(token, GetOwner().GetName()))
		{
			if (token.GetText() == StringTable.GetString2(-231446133))
			{
				ReadName();
			}
			else if (token.GetText() == StringTable.GetString2(-231446119))
			{
				RunChild();
			}
		}
	}

	/// <summary>
	/// Maps the same two token texts to handler methods by name, alongside the direct dispatch in
	/// OnEnd.
	/// </summary>
	protected void RegisterHandlers()
	{
		GetOptions().Register(StringTable.GetString2(-231446133), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231446423)) });
		GetOptions().Register(StringTable.GetString2(-231446119), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231446412)) });
	}

	public void ReadName()
	{
		string text = GetSource().Read(StringTable.GetString2(-231446462), string.Empty);
		// An empty value leaves the state's color unchanged; otherwise a fixed prefix is added and
		// the result is parsed as an HTML color.
		if (text.Length > 0)
		{
			state.SetColor(DiagramValueConverter.ParseHtmlColor(StringTable.GetString2(-231446444) + text));
		}
	}

	public void RunChild()
	{
		// Child content is handed to a SheetNodeHandler that works on the state's cache and the
		// same source.
		new SheetNodeHandler(state.GetCache(), GetSource()).Run();
	}
}

/// <summary>
/// Builds Diagram pages from page tokens found under the page collection's context.
/// </summary>
internal sealed class PageReader : ProcessorBase
{
	private Diagram diagram;

	public PageReader(Diagram document, DisposableBase parent)
		: base(document.Pages.GetContext(), parent)
	{
		diagram = document;
	}

	protected override void OnEnd()
	{
		TokenReader token = new TokenReader();
		token.SetText(string.Empty);
		while (source.Read(token, GetOwner().GetName()))
		{
			if (token.GetText() == StringTable.GetString2(-231434739))
			{
				ReadPage();
			}
		}
	}

	protected void RegisterHandlers()
	{
		GetOptions().Register(StringTable.GetString2(-231434739), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231395221)) });
	}

	public void ReadPage()
	{
		// Each page is created with the collection context as owner, loaded completely, and only
		// then added to the diagram's pages.
		Page page = new Page(GetOwner());
		new PageElementLoader(diagram, page, GetSource()).Run();
		diagram.Pages.Add(page);
	}
}

internal sealed class IndexedRecord : SectionNode
{
	private int index;

	internal IndexedRecord(BlockContext context)
		: base(context)
	{
	}

	internal void SetIndex(int value)
	{
		index = value;
	}

	internal int GetIndex3()
	{
		return index;
	}

	/// <summary>
	/// Writes the entry, then the index as an invariant-culture integer, then the end marker, in
	/// that order.
	/// </summary>
	public override void Write(StringTableWriter writer)
	{
		writer.AddEntry(this);
		writer.WriteValue(ValueFormatter.FormatIntInvariant(index));
		writer.WriteEnd();
	}
}

/// <summary>
/// Converts between path command strings, PathCommandType values and SVG path letters, where an
/// uppercase letter is absolute and a lowercase one is relative.
/// </summary>
internal sealed class PathCommands
{
	public static PathCommandType ParseCommand(string command)
	{
		// A null command yields None before the lookup table is touched.
		if (command == null)
		{
			return PathCommandType.None;
		}
		// The shared table is built on first use and reused on every later call.
		if (LookupTables.LookupTable034 == null)
		{
			LookupTables.LookupTable034 = new Dictionary<string, int>(20)
			{
				{ StringTable.GetString2(-231453562), 0 },
				{ StringTable.GetString2(-231280883), 1 },
				{ StringTable.GetString2(-231385758), 2 },
				{ StringTable.GetString2(-231379752), 3 },
				{ StringTable.GetString2(-231385750), 4 },
				{ StringTable.GetString2(-231342167), 5 },
				{ StringTable.GetString2(-231423295), 6 },
				{ StringTable.GetString2(-231397720), 7 },
				{ StringTable.GetString2(-231356687), 8 },
				{ StringTable.GetString2(-231280891), 9 },
				{ StringTable.GetString2(-231422198), 10 },
				{ StringTable.GetString2(-231280867), 11 },
				{ StringTable.GetString2(-231342247), 12 },
				{ StringTable.GetString2(-231431442), 13 },
				{ StringTable.GetString2(-231356001), 14 },
				{ StringTable.GetString2(-231472859), 15 },
				{ StringTable.GetString2(-231466427), 16 },
				{ StringTable.GetString2(-231379760), 17 },
				{ StringTable.GetString2(-231420797), 18 },
				{ StringTable.GetString2(-231471656), 19 }
			};
		}
		// The table maps each string to a small integer that the switch then turns into a command
		// type; a string missing from the table yields None.
		if (LookupTables.LookupTable034.TryGetValue(command, out var value))
		{
			switch (value)
			{
			case 0:
				return PathCommandType.MoveTo;
			case 1:
				return PathCommandType.MoveToRelative;
			case 2:
				return PathCommandType.LineTo;
			case 3:
				return PathCommandType.LineToRelative;
			case 4:
				return PathCommandType.HorizontalLineTo;
			case 5:
				return PathCommandType.HorizontalLineToRelative;
			case 6:
				return PathCommandType.VerticalLineTo;
			case 7:
				return PathCommandType.VerticalLineToRelative;
			case 8:
				return PathCommandType.ClosePath;
			case 9:
				return PathCommandType.ClosePathRelative;
			case 10:
				return PathCommandType.CurveTo;
			case 11:
				return PathCommandType.CurveToRelative;
			case 12:
				return PathCommandType.SmoothCurveTo;
			case 13:
				return PathCommandType.SmoothCurveToRelative;
			case 14:
				return PathCommandType.QuadraticCurveTo;
			case 15:
				return PathCommandType.QuadraticCurveToRelative;
			case 16:
				return PathCommandType.SmoothQuadraticCurveTo;
			case 17:
				return PathCommandType.SmoothQuadraticCurveToRelative;
			case 18:
				return PathCommandType.ArcTo;
			case 19:
				return PathCommandType.ArcToRelative;
			}
		}
		return PathCommandType.None;
	}

	public static char ToCommandChar(PathCommandType command)
	{
		// None and any value not listed map to the NUL character.
		return command switch
		{
			PathCommandType.MoveTo => 'M', 
			PathCommandType.MoveToRelative => 'm', 
			PathCommandType.LineTo => 'L', 
			PathCommandType.LineToRelative => 'l', 
			PathCommandType.HorizontalLineTo => 'H', 
			PathCommandType.HorizontalLineToRelative => 'h', 
			PathCommandType.VerticalLineTo => 'V', 
			PathCommandType.VerticalLineToRelative => 'v', 
			PathCommandType.ClosePath => 'Z', 
			PathCommandType.ClosePathRelative => 'z', 
			PathCommandType.CurveTo => 'C', 
			PathCommandType.CurveToRelative => 'c', 
			PathCommandType.SmoothCurveTo => 'S', 
			PathCommandType.SmoothCurveToRelative => 's', 
			PathCommandType.QuadraticCurveTo => 'Q', 
			PathCommandType.QuadraticCurveToRelative => 'q', 
			PathCommandType.SmoothQuadraticCurveTo => 'T', 
			PathCommandType.SmoothQuadraticCurveToRelative => 't', 
			PathCommandType.ArcTo => 'A', 
			PathCommandType.ArcToRelative => 'a', 
			_ => '\0', 
		};
	}

	public static bool IsRelativeCommand(PathCommandType command)
	{
		// True for exactly the ten relative variants and false for everything else, including
		// None.
		return command switch
		{
			PathCommandType.MoveToRelative => true, 
			PathCommandType.LineToRelative => true, 
			PathCommandType.HorizontalLineToRelative => true, 
			PathCommandType.VerticalLineToRelative => true, 
			PathCommandType.ClosePathRelative => true, 
			PathCommandType.CurveToRelative => true, 
			PathCommandType.SmoothCurveToRelative => true, 
			PathCommandType.QuadraticCurveToRelative => true, 
			PathCommandType.SmoothQuadraticCurveToRelative => true, 
			PathCommandType.ArcToRelative => true, 
			_ => false, 
		};
	}
}

/// <summary>
/// Hashtable of id-keyed entries that works in one of two modes, chosen at construction: automatic
/// ids marked with the high bit, or reuse of slots that hold null.
/// </summary>
internal sealed class IdTable2 : Hashtable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly bool autoAssign;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private uint nextId;

	[IndexerName("Entry")]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal IUnsignedValue this[uint key] => ContainsKey(key) ? (base[key] as IUnsignedValue) : null;

	internal IdTable2(bool assignIds)
	{
		autoAssign = assignIds;
	}

	internal void AddEntry(IUnsignedValue entry)
	{
		uint id;
		if (autoAssign)
		{
			// While the table holds 20 or fewer entries, ids come from a counter with the high bit
			// set and are written back through Ordinal; the first two entries get 0x80000000 and
			// 0x80000001. Later entries use the entry's own Mask value.
			if (base.Count <= 19)
			{
				id = nextId++;
				id |= 2147483648u;
				entry.Ordinal(id);
			}
			else
			{
				id = entry.Mask();
			}
		}
		else
		{
			// In the other mode, a null entry takes the next counter value and a non-null entry
			// takes a free slot.
			id = ((entry == null) ? (nextId++) : FindFreeSlot());
		}
		// The indexer assignment overwrites any entry already stored under the same id.
		base[id] = entry;
	}

	internal void RemoveKey(uint key)
	{
		if (autoAssign)
		{
			// In automatic mode, keys with the high bit set are kept, and only other keys are
			// removed.
			if ((key & 0x80000000u) != 2147483648u)
			{
				Remove(key);
			}
		}
		else
		{
			// In the other mode the key stays with a null value, which FindFreeSlot can later hand
			// out again.
			base[key] = null;
		}
	}

	[ConditionalWriteAttribute(true)]
	private uint FindFreeSlot()
	{
		// Scans the keys from 0 up to Count - 1 and returns the first one holding null. A key
		// missing from that range, or no null slot at all, throws.
		for (uint slot = 0u; slot < base.Count; slot++)
		{
			if (!ContainsKey(slot))
			{
				throw new Exception(StringTable.GetString2(-231460936));
			}
			if (base[slot] == null)
			{
				return slot;
			}
		}
		throw new Exception(StringTable.GetString2(-231460966));
	}
}

/// <summary>
/// Both constructors use the same label and record number; one also reads from a byte array at an
/// offset.
/// </summary>
internal sealed class FallbackRecord3 : LabeledRecord
{
	public FallbackRecord3(byte[] data, int offset)
		: base(data, offset, StringTable.GetString2(-231448500), 16529)
	{
	}

	public FallbackRecord3()
		: base(StringTable.GetString2(-231448500), 16529)
	{
	}
}

/// <summary>
/// Expression node with two operand children whose parent links always point back to this node.
/// </summary>
internal abstract class BinaryOperation : FunctionArgument
{
	protected FunctionArgument left;

	protected FunctionArgument right;

	public abstract string GetOperatorText();

	public BinaryOperation(FunctionArgument leftOperand, FunctionArgument rightOperand)
	{
		SetLeft(leftOperand);
		SetRight(rightOperand);
	}

	public void SetLeft(FunctionArgument operand)
	{
		// The check runs before any parent link changes. The previous operand is then detached so
		// it no longer points here, and the new one is attached.
		CheckOperand(operand);
		if (left != null)
		{
			left.SetParent(null);
		}
		operand.SetParent(this);
		left = operand;
	}

	public void SetRight(FunctionArgument operand)
	{
		CheckOperand(operand);
		if (right != null)
		{
			right.SetParent(null);
		}
		operand.SetParent(this);
		right = operand;
	}

	public FunctionArgument GetLeft()
	{
		return left;
	}

	public FunctionArgument GetRight()
	{
		return right;
	}
}

internal sealed class NegatableValue : TextElement
{
	public NegatableValue(string value, bool negate)
		: base(value, negate)
	{
	}

	/// <summary>
	/// Resolves the stored text through the evaluation context and flips the sign when the
	/// inherited locked flag is set, so a resolved value of 3 becomes -3.
	/// </summary>
	public override double Evaluate(EvalContext context, NamedItemRegistry registry)
	{
		double value = context.ResolveValue(text);
		if (locked)
		{
			value = -value;
		}
		return value;
	}
}

/// <summary>
/// Decodes a binary layout record into a Layout's cells and then resolves each cell's unit formula
/// against the layout it inherits.
/// </summary>
internal sealed class LayoutFlagsSection : FormulaRecordReader
{
	private Layout layout;

	private byte[] data;

	public LayoutFlagsSection(DocumentContext2 context, Layout target, BlockSegment segment)
		: base(context, segment.GetData(), target.GetFormulaOwner(), 38)
	{
		layout = target;
		data = segment.GetData();
	}

	/// <summary>
	/// Reads a bit field at byte offset 32 and passes each cell its bit, where every mask equals 1
	/// shifted left by the index passed with it, for example index 10 with mask 1024.
	/// </summary>
	protected override void OnEndRead()
	{
		int value = BinaryConverter.ReadInt32(data, 32);
		Layout inherited = GetInheritedLayout();
		ResolveUnitFormula(layout.ShapePermeableX.Ufe, (inherited != null) ? inherited.ShapePermeableX.Ufe : null, 0, value, 1);
		ResolveUnitFormula(layout.ShapePermeableY.Ufe, (inherited != null) ? inherited.ShapePermeableY.Ufe : null, 1, value, 2);
		ResolveUnitFormula(layout.Relationships.Ufe, (inherited != null) ? inherited.Relationships.Ufe : null, 3, value, 8);
		ResolveUnitFormula(layout.ShapePermeablePlace.Ufe, (inherited != null) ? inherited.ShapePermeablePlace.Ufe : null, 2, value, 4);
		ResolveUnitFormula(layout.ShapeFixedCode.Ufe, (inherited != null) ? inherited.ShapeFixedCode.Ufe : null, 8, value, 256);
		ResolveUnitFormula(layout.ShapePlowCode.Ufe, (inherited != null) ? inherited.ShapePlowCode.Ufe : null, 9, value, 512);
		ResolveUnitFormula(layout.ShapeRouteStyle.Ufe, (inherited != null) ? inherited.ShapeRouteStyle.Ufe : null, 10, value, 1024);
		ResolveUnitFormula(layout.ShapePlaceStyle.Ufe, (inherited != null) ? inherited.ShapePlaceStyle.Ufe : null, 11, value, 2048);
		ResolveUnitFormula(layout.ConFixedCode.Ufe, (inherited != null) ? inherited.ConFixedCode.Ufe : null, 12, value, 4096);
		ResolveUnitFormula(layout.ConLineJumpCode.Ufe, (inherited != null) ? inherited.ConLineJumpCode.Ufe : null, 13, value, 8192);
		ResolveUnitFormula(layout.ConLineJumpStyle.Ufe, (inherited != null) ? inherited.ConLineJumpStyle.Ufe : null, 14, value, 16384);
		ResolveUnitFormula(layout.ConLineJumpDirX.Ufe, (inherited != null) ? inherited.ConLineJumpDirX.Ufe : null, 16, value, 65536);
		ResolveUnitFormula(layout.ConLineJumpDirY.Ufe, (inherited != null) ? inherited.ConLineJumpDirY.Ufe : null, 17, value, 131072);
		ResolveUnitFormula(layout.ShapePlaceFlip.Ufe, (inherited != null) ? inherited.ShapePlaceFlip.Ufe : null, 18, value, 262144);
		ResolveUnitFormula(layout.ConLineRouteExt.Ufe, (inherited != null) ? inherited.ConLineRouteExt.Ufe : null, 19, value, 524288);
		ResolveUnitFormula(layout.ShapeSplit.Ufe, (inherited != null) ? inherited.ShapeSplit.Ufe : null, 20, value, 1048576);
		ResolveUnitFormula(layout.ShapeSplittable.Ufe, (inherited != null) ? inherited.ShapeSplittable.Ufe : null, 21, value, 2097152);
		ResolveUnitFormula(layout.DisplayLevel.Ufe, (inherited != null) ? inherited.DisplayLevel.Ufe : null, 22, value, 4194304);
	}

	/// <summary>
	/// The order of calls has no effect, because each reader reads its own fixed byte offset in the
	/// data.
	/// </summary>
	protected override void OnRead()
	{
		ReadShapePermeableX();
		ReadShapePermeableY();
		ReadShapePermeablePlace();
		ReadRelationships();
		ReadShapeFixedCode();
		ReadShapePlowCode();
		ReadShapeRouteStyle();
		ReadConFixedCode();
		ReadConLineJumpCode();
		ReadConLineJumpStyle();
		ReadConLineJumpDirX();
		ReadConLineJumpDirY();
		ReadShapePlaceFlip();
		ReadShapePlaceStyle();
		ReadConLineRouteExt();
		ReadShapeSplit();
		ReadShapeSplittable();
		ReadDisplayLevel();
	}

	/// <summary>
	/// Prefers the master shape: its own layout when that is present and not default, otherwise the
	/// first non-default layout along its FillStyle chain. Without a master it tries the shape's
	/// style, then the parent style; with none of these it returns null.
	/// </summary>
	private Layout GetInheritedLayout()
	{
		Layout result = null;
		if (GetMasterShape() != null)
		{
			if (GetMasterShape().Layout == null || GetMasterShape().Layout.IsDefault())
			{
				result = FindLayout(GetMasterShape().FillStyle);
			}
			else
			{
				result = GetMasterShape().Layout;
			}
		}
		else if (GetShapeState().GetStyle() != null)
		{
			result = FindLayout(GetShapeState().GetStyle().FillStyle);
		}
		else if (GetShapeState().GetParentStyle() != null)
		{
			result = FindLayout(GetShapeState().GetParentStyle().FillStyle);
		}
		return result;
	}

	/// <summary>
	/// Follows FillStyle links until it finds a non-default layout. If none is found it returns the
	/// last layout it visited, or null when the starting style is null.
	/// </summary>
	private Layout FindLayout(StyleSheet style)
	{
		Layout result = null;
		while (style != null)
		{
			result = style.Layout;
			if (!result.IsDefault())
			{
				break;
			}
			style = style.FillStyle;
		}
		return result;
	}

	private void ReadShapePermeableX()
	{
		int flags = data[0];
		// The bits of byte 0 are inverted: a clear bit means True. With byte 0 equal to 0x05,
		// PermeableX and PermeablePlace are False, while PermeableY and Relationships are True.
		layout.ShapePermeableX.Value = (((flags & 1) == 0) ? BOOL.True : BOOL.False);
	}

	private void ReadShapePermeableY()
	{
		int flags = data[0];
		layout.ShapePermeableY.Value = (((flags & 2) == 0) ? BOOL.True : BOOL.False);
	}

	private void ReadShapePermeablePlace()
	{
		int flags = data[0];
		layout.ShapePermeablePlace.Value = (((flags & 4) == 0) ? BOOL.True : BOOL.False);
	}

	private void ReadRelationships()
	{
		int flags = data[0];
		layout.Relationships.Value = (((flags & 8) == 0) ? BOOL.True : BOOL.False);
	}

	private void ReadShapeFixedCode()
	{
		// Bytes 1 to 7 and 9 to 12 are each cast straight to their enum with no range check.
		layout.ShapeFixedCode.Value = (ShapeFixedCodeValue)data[1];
	}

	private void ReadShapePlowCode()
	{
		layout.ShapePlowCode.Value = (ShapePlowCodeValue)data[2];
	}

	private void ReadShapeRouteStyle()
	{
		layout.ShapeRouteStyle.Value = (ShapeRouteStyleValue)data[3];
	}

	private void ReadConFixedCode()
	{
		layout.ConFixedCode.Value = (ConFixedCodeValue)data[5];
	}

	private void ReadConLineJumpCode()
	{
		layout.ConLineJumpCode.Value = (ConLineJumpCodeValue)data[6];
	}

	private void ReadConLineJumpStyle()
	{
		layout.ConLineJumpStyle.Value = (ConLineJumpStyleValue)data[7];
	}

	private void ReadConLineJumpDirX()
	{
		layout.ConLineJumpDirX.Value = (ConLineJumpDirXValue)data[9];
	}

	private void ReadConLineJumpDirY()
	{
		layout.ConLineJumpDirY.Value = (ConLineJumpDirYValue)data[10];
	}

	private void ReadShapePlaceFlip()
	{
		layout.ShapePlaceFlip.Value = (ShapePlaceFlipValue)data[11];
	}

	private void ReadShapePlaceStyle()
	{
		layout.ShapePlaceStyle.Value = (ShapePlaceStyleValue)data[4];
	}

	private void ReadConLineRouteExt()
	{
		layout.ConLineRouteExt.Value = (ConLineRouteExtValue)data[12];
	}

	private void ReadShapeSplit()
	{
		// Bytes 13 and 14 go through ReadValue, and DisplayLevel at 15 goes through
		// ReadSizedValue.
		ReadValue(layout.ShapeSplit, 13);
	}

	private void ReadShapeSplittable()
	{
		ReadValue(layout.ShapeSplittable, 14);
	}

	private void ReadDisplayLevel()
	{
		ReadSizedValue(layout.DisplayLevel, 15);
	}
}

/// <summary>
/// Writes the holder's sheet pairs and cache entries as child elements of a single root element.
/// </summary>
internal sealed class MarkupWriter : ShapeGeometryBase
{
	private SheetHolder holder;

	private PropertyWriter writer;

	public MarkupWriter(SheetHolder sheetHolder, PropertyWriter propertyWriter)
	{
		holder = sheetHolder;
		writer = propertyWriter;
	}

	/// <summary>
	/// Writes the root attribute before any child, then all sheet pairs before all cache entries,
	/// and closes the root last.
	/// </summary>
	public override void Write()
	{
		writer.WriteStartDocument(true);
		writer.WriteStartElement(StringTable.GetString2(-231414957));
		writer.WriteOptional(StringTable.GetString2(-231420461), StringTable.GetString2(-231415001));
		WritePairs();
		WriteEntries();
		writer.WriteEndElement();
	}

	private void WritePairs()
	{
		foreach (NameValuePair pair in holder.GetSheet())
		{
			writer.WriteStartElement(StringTable.GetString2(-231412740));
			writer.WriteOptional(StringTable.GetString2(-231414814), pair.GetKey());
			// Pairs and entries use the same attribute name for their value but different element
			// and key attribute names.
			writer.WriteOptional(StringTable.GetString2(-231414798), pair.GetValue());
			writer.WriteEndElement();
		}
	}

	private void WriteEntries()
	{
		foreach (KeyValueEntry entry in holder.GetCache())
		{
			writer.WriteStartElement(StringTable.GetString2(-231414820));
			writer.WriteOptional(StringTable.GetString2(-231414829), entry.Key());
			writer.WriteOptional(StringTable.GetString2(-231414798), entry.Value());
			writer.WriteEndElement();
		}
	}
}
