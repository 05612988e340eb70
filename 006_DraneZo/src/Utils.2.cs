/*
 * Holds four separate helpers. FilterChildren keeps an ordered list of child tables plus one
 * source and turns them into named configuration nodes. BoundedStream forwards every operation to
 * a wrapped stream while keeping its own count of position and length relative to where the
 * wrapped stream stood when wrapped. FilterElementBase reads a filter element's attributes from a
 * parse context in one pass through ReadIdentity and exposes them through getters.
 * ComponentTransferElement is the scriptable SVG DOM element exposing its animated lengths and
 * strings.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

internal sealed class FilterChildren : IGlyphTables
{
	List<IGlyphTables> children = new List<IGlyphTables>();

	private FilterSource source;

	public FilterChildren()
	{
	}

	internal List<IGlyphTables> GetChildren()
	{
		return children;
	}

	/// <summary>
	/// Stores the given list itself, not a copy, so later changes made through either reference are
	/// seen by both.
	/// </summary>
	internal void SetChildren(List<IGlyphTables> children)
	{
		this.children = children;
	}

	internal FilterSource GetSource()
	{
		return source;
	}

	internal void SetSource(FilterSource source)
	{
		this.source = source;
	}

	/// <summary>
	/// Returns the new child's index; a later RemoveChildAt at a lower index shifts it down by one.
	/// </summary>
	internal int AddChildAndGetIndex(ComponentHost2 element)
	{
		children.Add(element);
		return children.Count - 1;
	}

	internal void RemoveChildAt(int idx)
	{
		children.RemoveAt(idx);
	}

	internal void AddChild(DocumentSection block)
	{
		children.Add(block);
	}

	public PropertyEntry2[] GetTablesA()
	{
		return new PropertyEntry2[0];
	}

	/// <summary>
	/// Builds one node per child tagged by whether it is a ComponentHost2 or a DocumentSection,
	/// skipping children of any other type, then appends the source last. For children [host,
	/// section, other] the result has three nodes: host, section, source.
	/// </summary>
	public ConfigNode2[] GetTablesB()
	{
		List<ConfigNode2> elements = new List<ConfigNode2>();
		foreach (IGlyphTables child in children)
		{
			ComponentHost2 host = child as ComponentHost2;
			if (host != null)
			{
				elements.Add(new ConfigNode2(StringDecoder2.GetString(1580716535), host));
				continue;
			}
			DocumentSection section = child as DocumentSection;
			if (section != null)
			{
				elements.Add(new ConfigNode2(StringDecoder2.GetString(1580716431), section));
			}
		}
		elements.Add(new ConfigNode2(StringDecoder2.GetString(1580716417), (IGlyphTables)source));
		return elements.ToArray();
	}
}

internal sealed class BoundedStream : Stream
{
	private Stream stream;

	private long length;

	private long basePosition;

	private long position;

	/// <summary>
	/// Snapshots the wrapped stream's position as the base and its length; the tracked position
	/// starts at the base.
	/// </summary>
	public BoundedStream(Stream baseStream)
	{
		stream = baseStream;
		basePosition = stream.Position;
		length = stream.Length;
		position = stream.Position;
	}

	internal Stream GetInnerStream()
	{
		return stream;
	}

	public override bool CanRead
	{
		get
		{
			return stream.CanRead;
		}
	}

	public override bool CanSeek
	{
		get
		{
			return stream.CanSeek;
		}
	}

	public override bool CanWrite
	{
		get
		{
			return stream.CanWrite;
		}
	}

	/// <summary>
	/// Length and Position are read from the wrapped stream, not from the tracked fields.
	/// </summary>
	public override long Length
	{
		get
		{
			return stream.Length;
		}
	}

	/// <summary>
	/// Tracked length minus the base, e.g. a 100-byte stream wrapped at position 40 gives 60,
	/// growing as writes extend the tracked length.
	/// </summary>
	internal long RemainingLength()
	{
		return length - basePosition;
	}

	public override long Position
	{
		get
		{
			return stream.Position;
		}
		set
		{
			stream.Position = value;
		}
	}

	public override void Flush()
	{
		stream.Flush();
	}

	/// <summary>
	/// Advances the tracked position by count capped at the tracked bytes left, e.g. length 100,
	/// position 95, count 10 moves it to 100; the return value is whatever the wrapped stream read.
	/// </summary>
	public override int Read(byte[] buffer, int offset, int count)
	{
		long copyCount = length - position;
		if (copyCount > count)
		{
			copyCount = count;
		}
		if (copyCount > 0)
		{
			position += copyCount;
		}
		return stream.Read(buffer, offset, count);
	}

	/// <summary>
	/// The tracked position stops at the tracked length, while the byte always comes from the
	/// wrapped stream.
	/// </summary>
	public override int ReadByte()
	{
		if (position < length)
		{
			position++;
		}
		return stream.ReadByte();
	}

	/// <summary>
	/// Updates the tracked position only when the target is not before the base; a Begin offset
	/// counts from the base, e.g. base 40 and offset 10 track 50. The wrapped stream is then seeked
	/// with offset and origin as given.
	/// </summary>
	public override long Seek(long offset, SeekOrigin origin)
	{
		switch (origin)
		{
		case SeekOrigin.Begin:
		{
			long beginPosition = basePosition + (int)offset;
			if (offset >= 0)
			{
				if (beginPosition >= basePosition)
				{
					position = beginPosition;
				}
			}
			break;
		}
		case SeekOrigin.Current:
		{
			long curPosition = position + (int)offset;
			if (position + offset >= basePosition)
			{
				if (curPosition >= basePosition)
				{
					position = curPosition;
				}
			}
			break;
		}
		case SeekOrigin.End:
		{
			long endPosition = length + (int)offset;
			if (length + offset >= basePosition && endPosition >= basePosition)
			{
				position = endPosition;
			}
			break;
		}
		}
		return stream.Seek(offset, origin);
	}

	/// <summary>
	/// Tracked length becomes base plus value, e.g. base 40 and value 20 give 60.
	/// </summary>
	public override void SetLength(long value)
	{
		length = basePosition + (int)value;
		stream.SetLength(value);
	}

	/// <summary>
	/// Moves the tracked position past the written bytes and raises the tracked length when they
	/// reach beyond it.
	/// </summary>
	public override void Write(byte[] buffer, int offset, int count)
	{
		long offs = position + count;
		if (offs >= 0)
		{
			if (offs > length)
			{
				length = offs;
			}
			position = offs;
		}
		stream.Write(buffer, offset, count);
	}

	/// <summary>
	/// Writing at or past the tracked end extends the tracked length to cover the new byte.
	/// </summary>
	public override void WriteByte(byte value)
	{
		if (position >= length)
		{
			length = position + 1;
		}
		position++;
		stream.WriteByte(value);
	}
}

internal abstract class FilterElementBase : TreeNodeBase, IFilterAttributes, IResultProvider2, IFrameSource
{
	private StringPair3 frame;
	private StyleSpec style;
	private BlockValue layoutValue;
	private int primaryMode;
	private BlockValue baseValue;
	private BoundsTracker3 outerBounds;
	private BlockValue startValue;
	private BlockValue endValue;
	private int firstSpan;
	private int secondSpan;
	private BlockValue trailingValue;
	private string id;
	private BoundsTracker3 innerBounds;
	private Node6 startNode;
	private Node6 endNode;
	private DualSurfaceState surfaceState;
	private int alignmentMode;
	private int repeatMode;
	private int overflowMode;
	private BlockValue extraValue;
	private string label;
	private ElementScope result;

	public abstract int GetXOffset();
	public abstract int GetYOffset();
	public abstract int GetXOffset(int index);
	public abstract int GetYOffset(int index);
	public abstract BlockValue GetLayout();

	/// <summary>
	/// Reads every attribute by its numeric id; the label is read only in strict mode, where a null
	/// or empty label is reported through the error handler after all other fields are already set.
	/// </summary>
	public override void ReadIdentity(ParseContext context)
	{
		frame = StringPair3.Create(context);
		style = context.GetStyleSpec();
		layoutValue = context.GetAttribute(3).GetBlockValue();
		primaryMode = context.GetAttribute(4).GetInt();
		baseValue = context.GetAttribute(15).GetBlockValue();
		outerBounds = context.GetAttribute(17).GetBoundsTracker();
		startValue = context.GetAttribute(78).GetBlockValue();
		endValue = context.GetAttribute(80).GetBlockValue();
		firstSpan = context.GetAttribute(87).GetInt();
		secondSpan = context.GetAttribute(88).GetInt();
		trailingValue = context.GetAttribute(115).GetBlockValue();
		id = context.GetAttribute(122).GetString();
		innerBounds = context.GetAttribute(127).GetBoundsTracker();
		startNode = context.GetAttribute(132).GetNode();
		endNode = context.GetAttribute(133).GetNode();
		surfaceState = context.GetAttribute(144).GetSurfaceState();
		alignmentMode = context.GetAttribute(169).GetInt();
		repeatMode = context.GetAttribute(215).GetInt();
		overflowMode = context.GetAttribute(245).GetInt();
		extraValue = context.GetAttribute(264).GetBlockValue();
		if (GetSettings().IsStrictMode())
		{
			label = context.GetAttribute(274).GetString();
			if (string.IsNullOrEmpty(label))
			{
				GetErrorHandler().ReportMissingAttribute(this, GetTagName(), GetLocation());
			}
		}
	}

	public StringPair3 GetFrame()
	{
		return frame;
	}

	public override string GetId()
	{
		return id;
	}

	public StyleSpec GetStyle()
	{
		return style;
	}

	public DualSurfaceState GetSurfaceState()
	{
		return surfaceState;
	}

	public BoundsTracker3 GetInnerBounds()
	{
		return innerBounds;
	}

	public BoundsTracker3 GetOuterBounds()
	{
		return outerBounds;
	}

	public BlockValue GetTrailingValue()
	{
		return trailingValue;
	}

	public BlockValue GetExtraValue()
	{
		return extraValue;
	}

	public BlockValue GetStartValue()
	{
		return startValue;
	}

	public BlockValue GetEndValue()
	{
		return endValue;
	}

	public int GetRepeatMode()
	{
		return repeatMode;
	}

	public int GetAlignmentMode()
	{
		return alignmentMode;
	}

	public int GetFirstSpan()
	{
		return firstSpan;
	}

	public int GetOverflowMode()
	{
		return overflowMode;
	}

	/// <summary>
	/// When the stored layout's integer value is 9, the subclass's GetLayout result is used if not
	/// null; otherwise the stored value is returned.
	/// </summary>
	public BlockValue GetEffectiveLayout()
	{
		if (layoutValue.GetInt() == 9)
		{
			BlockValue layout = GetLayout();
			if (layout != null)
			{
				return layout;
			}
		}
		return layoutValue;
	}

	public int GetPrimaryMode()
	{
		return primaryMode;
	}

	public BlockValue GetBaseValue()
	{
		return baseValue;
	}

	public int GetSecondSpan()
	{
		return secondSpan;
	}

	public Node6 GetStartNode()
	{
		return startNode;
	}

	public Node6 GetEndNode()
	{
		return endNode;
	}

	public override void SetResult(ElementScope value)
	{
		result = value;
	}

	public ElementScope GetResult()
	{
		return result;
	}

	public string GetLabel()
	{
		return label;
	}

	/// <summary>
	/// Returns false for every rtype.
	/// </summary>
	public override bool Supports(int rtype)
	{
		return false;
	}

	/// <summary>
	/// The element stands in the text as a single U+FFFC object replacement character owned by this
	/// element; the operand stack is returned unchanged.
	/// </summary>
	protected override Stack<TextSpanBuilder> AppendText(Stack<TextSpanBuilder> operands, TextSpanBuilder op)
	{
		if (op != null)
		{
			op.Append('\uFFFC', this);
		}
		return operands;
	}
}

[ComVisible(true)]
[Scriptable]
[Tag("SVGFEComponentTransferElement")]
[Scope(ElementKind.Svg)]
internal sealed class ComponentTransferElement : SvgElement, ISvgFilterPrimitive
{
	/// <summary>
	/// Each length and string is wrapped as an animated value; the public properties return their
	/// typed values.
	/// </summary>
	private readonly AnimatedLength _x;
	private readonly AnimatedLength _y;
	private readonly AnimatedLength _width;
	private readonly AnimatedLength _height;
	private readonly AnimatedStringValue _result;
	private readonly AnimatedStringValue _in1;

	public LengthBinder X
	{
		get
		{
			return _x.GetTypedValue();
		}
	}

	public LengthBinder Y
	{
		get
		{
			return _y.GetTypedValue();
		}
	}

	public LengthBinder Width
	{
		get
		{
			return _width.GetTypedValue();
		}
	}

	public LengthBinder Height
	{
		get
		{
			return _height.GetTypedValue();
		}
	}

	public SvgAnimatedString Result
	{
		get
		{
			return _result.GetTypedValue();
		}
	}

	[Tag("in1")]
	public SvgAnimatedString In1
	{
		get
		{
			return _in1.GetTypedValue();
		}
	}

	/// <summary>
	/// Missing x, y, width and height default to 0% and 100%, so the primitive subregion matches
	/// the filter region.
	/// </summary>
	internal ComponentTransferElement(QualifiedName name, DomDocument document) : base(name, document)
	{
		_x = new AnimatedLength(this, "x", "0%");
		_y = new AnimatedLength(this, "y", "0%");
		_width = new AnimatedLength(this, "width", "100%");
		_height = new AnimatedLength(this, "height", "100%");
		_result = new AnimatedStringValue(this, "result");
		_in1 = new AnimatedStringValue(this, "in1");
	}
}
