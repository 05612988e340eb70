/*
 * Compresses byte buffers with LZW, reads and writes named cell values for spline-start and 1-D
 * endpoint rows, and holds small row tokens, layout nodes, drawing defaults and an in-memory byte
 * source. It also probes the platform version and session, dispatches document-sheet chunks to
 * their section readers, wraps file checks for COM callers, and evaluates a ceiling function. The
 * LZW encoder is the most involved part. Each Write call runs one complete LZW stream through a
 * shared hash table and a bit writer. Codes start at 9 bits and grow to 12. The builder walks its
 * chunk list in order and keeps one shared string collection, which a later chunk can replace.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Aspose.Diagram;

/// <summary>
/// Every Write produces a self-contained LZW stream: the bit writer and the table are reset first.
/// Splitting data across two Write calls therefore gives two independent streams, not one.
/// </summary>
internal sealed class LzwEncoder : WriteOnlyStreamWrapper
{
	/// <summary>
	/// The table is larger than the 3838 entries that codes 258 through 4095 can create. Because it
	/// can never fill, the probe loop in FindSlot always reaches a free or matching slot.
	/// </summary>
	private const int TableSize = 5021;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private MemoryStream m_source;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly int[] m_codes;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly int[] m_prefixes;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly byte[] m_suffixes;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int m_bitBuffer;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int m_bitMask;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int m_codeWidth;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private DataTransform m_transform;

	public LzwEncoder(Stream stream)
		: base(stream)
	{
		m_codes = new int[TableSize];
		m_prefixes = new int[TableSize];
		m_suffixes = new byte[TableSize];
	}

	public LzwEncoder(Stream stream, TransformType transformType, int first, int second, int third)
		: this(stream)
	{
		if (transformType != TransformType.None)
		{
			m_transform = new DataTransform(transformType, first, second, third);
		}
		else
		{
			m_transform = null;
		}
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		if (m_transform != null)
		{
			// The transform's output stream is rewound so Encode reads it from the start.
			m_source = m_transform.Apply(new MemoryStream(buffer, offset, count));
			m_source.Position = 0L;
		}
		else
		{
			m_source = new MemoryStream(buffer, offset, count);
		}
		ResetBitWriter();
		ClearTable();
		Encode();
	}

	private void ResetBitWriter()
	{
		m_bitBuffer = 0;
		m_bitMask = 128;
		m_codeWidth = 9;
	}

	private void ClearTable()
	{
		for (int index = 0; index < m_codes.Length; index++)
		{
			// Only the codes array needs clearing; stale prefixes and suffixes are ignored while
			// their code is -1.
			m_codes[index] = -1;
		}
	}

	private void FlushBits()
	{
		// Writes a partly filled byte with its unused low bits left zero. Nothing is written when
		// the byte is empty.
		if (m_bitMask != 128)
		{
			innerStream.WriteByte((byte)m_bitBuffer);
		}
	}

	private void WriteBit(bool bit)
	{
		if (bit)
		{
			m_bitBuffer |= m_bitMask;
		}
		m_bitMask >>= 1;
		if (m_bitMask == 0)
		{
			// A full byte goes straight to the inner stream and the buffer restarts empty.
			innerStream.WriteByte((byte)m_bitBuffer);
			m_bitBuffer = 0;
			m_bitMask = 128;
		}
	}

	private void WriteCode(int code)
	{
		// Emits the low m_codeWidth bits, highest first. For example, code 256 at width 9 becomes
		// the bits 1 0000 0000.
		int mask = 1 << (m_codeWidth - 1);
		while (mask != 0)
		{
			WriteBit((mask & code) != 0);
			mask >>= 1;
		}
	}

	private void Encode()
	{
		// Codes 256 and 257 are reserved: 256 is written at the start and after every table reset,
		// 257 ends the stream. New strings are numbered from 258.
		int nextCode = 258;
		int prefix = m_source.ReadByte();
		if (prefix == -1)
		{
			// On empty input the prefix becomes 257. The output is then the 256 code followed by
			// 257 twice.
			prefix = 257;
		}
		WriteCode(256);
		int current;
		while ((current = m_source.ReadByte()) != -1)
		{
			int slot = FindSlot(prefix, current);
			// Widening is checked before this step's code is written. When nextCode reaches 512,
			// the width goes from 9 to 10. At 12 bits and 4096, a 256 code is written instead, the
			// table is cleared and the width returns to 9.
			if (nextCode == 1 << m_codeWidth)
			{
				if (m_codeWidth < 12)
				{
					m_codeWidth++;
				}
				else
				{
					nextCode = 258;
					ClearTable();
					WriteCode(256);
					m_codeWidth = 9;
				}
			}
			// The string prefix+current is new: it gets the next code, the longest known string
			// (prefix) is emitted, and matching restarts from the single byte current.
			if (m_codes[slot] == -1)
			{
				m_codes[slot] = nextCode++;
				m_prefixes[slot] = prefix;
				m_suffixes[slot] = (byte)current;
				WriteCode(prefix);
				prefix = current;
			}
			else
			{
				// The string is already known, so matching extends it and nothing is written yet.
				prefix = m_codes[slot];
			}
		}
		// The pending prefix still holds the last matched string, so it must be written before the
		// end code. Flushing then pushes out any partial byte.
		WriteCode(prefix);
		WriteCode(257);
		FlushBits();
	}

	private int FindSlot(int prefix, int value)
	{
		// The hash shifts the byte by (width - 8) and XORs the prefix code. The result stays below
		// 4096 because prefix is always below 1 << width. Example at width 9: prefix 65, value 66
		// gives (132 ^ 65) = 197.
		int slot = (value << (m_codeWidth - 8)) ^ prefix;
		// Stepping down by TableSize - slot, with wraparound, visits multiples of the start slot
		// modulo 5021: 197 goes next to 394. A start of 0 steps by 1 instead, since 0 would repeat
		// forever.
		int step = (slot == 0) ? 1 : (TableSize - slot);
		while (m_codes[slot] != -1 && (m_prefixes[slot] != prefix || m_suffixes[slot] != (byte)value))
		{
			slot -= step;
			if (slot < 0)
			{
				slot += TableSize;
			}
		}
		return slot;
	}
}
/// <summary>
/// Links a SplineStart to the sheet's cell read and write calls: IX and Del as header values, and
/// X, Y, A, B, C and D as cells.
/// </summary>
internal sealed class SplineStartRecord : ElementBase
{
	private SplineStart m_splineStart;

	public SplineStartRecord(SplineStart splineStart, DisposableBase2 profile)
		: base(splineStart.GetDocument(), profile)
	{
		m_splineStart = splineStart;
	}

	protected override void OnFinish()
	{
		TokenReader reader = new TokenReader();
		// Walks the names the sheet yields and writes only the cell matching each name, in the
		// sheet's order. Null names and names matching none of the six are skipped.
		while (GetSheet().MoveNext(reader, StringTable.GetString2(-231466295)))
		{
			string name = reader.CurrentName();
			if (name == null)
			{
				continue;
			}
			if (name == StringTable.GetString2(-231420291))
			{
				EmitX();
			}
			else if (name == StringTable.GetString2(-231420323))
			{
				EmitY();
			}
			else if (name == StringTable.GetString2(-231420797))
			{
				EmitA();
			}
			else if (name == StringTable.GetString2(-231412290))
			{
				EmitB();
			}
			else if (name == StringTable.GetString2(-231422198))
			{
				EmitC();
			}
			else if (name == StringTable.GetString2(-231421462))
			{
				EmitD();
			}
		}
	}

	protected override void WriteFooter()
	{
		// Writes all six cells under their fixed names, always in the order X, Y, A, B, C, D.
		EmitXNamed(StringTable.GetString2(-231420291));
		EmitYNamed(StringTable.GetString2(-231420323));
		EmitANamed(StringTable.GetString2(-231420797));
		EmitBNamed(StringTable.GetString2(-231412290));
		EmitCNamed(StringTable.GetString2(-231422198));
		EmitDNamed(StringTable.GetString2(-231421462));
	}

	protected override void OnLoad()
	{
		// The current values are passed as defaults, so a value the sheet lacks is kept rather
		// than reset.
		m_splineStart.IX = GetSheet().ReadValue(StringTable.GetString2(-231419198), m_splineStart.IX);
		m_splineStart.Del = GetSheet().ReadValue(StringTable.GetString2(-231419205), m_splineStart.Del);
	}

	protected override void WriteHeader()
	{
		GetList().WriteValue(StringTable.GetString2(-231419198), m_splineStart.IX);
		GetList().WriteValue(StringTable.GetString2(-231419205), m_splineStart.Del);
	}

	public void EmitX()
	{
		Write(m_splineStart.X);
	}

	public void EmitY()
	{
		Write(m_splineStart.Y);
	}

	public void EmitA()
	{
		Write(m_splineStart.A);
	}

	public void EmitB()
	{
		Write(m_splineStart.B);
	}

	public void EmitC()
	{
		Write(m_splineStart.C);
	}

	public void EmitD()
	{
		Write(m_splineStart.D);
	}

	public void EmitXNamed(string name)
	{
		Write(name, m_splineStart.X);
	}

	public void EmitYNamed(string name)
	{
		Write(name, m_splineStart.Y);
	}

	public void EmitANamed(string name)
	{
		Write(name, m_splineStart.A);
	}

	public void EmitBNamed(string name)
	{
		Write(name, m_splineStart.B);
	}

	public void EmitCNamed(string name)
	{
		Write(name, m_splineStart.C);
	}

	public void EmitDNamed(string name)
	{
		Write(name, m_splineStart.D);
	}
}
/// <summary>
/// A text label placed at a point; the position can be changed later, the text cannot.
/// </summary>
internal sealed class PointLabel : GeometrySegment
{
	private readonly string m_text;

	private PointF m_position = PointF.Empty;

	public PointLabel(PointF position, string text)
	{
		m_position = position;
		m_text = text;
	}

	public override void Apply(NodeVisitor visitor)
	{
		visitor.Enter(this);
	}

	public PointF Position()
	{
		return m_position;
	}

	public void Position(PointF position)
	{
		m_position = position;
	}

	public string Text()
	{
		return m_text;
	}

	/// <summary>
	/// Text must be non-null: the constructor does not check it, and StartsWith on a null reference
	/// throws.
	/// </summary>
	public bool IsFormulaText()
	{
		return m_text.StartsWith(StringTable.GetString2(-231469952));
	}
}
internal sealed class ValueFormatter3 : INameResolver
{
	public ValueFormatter3()
	{
	}

	public string ResolveName(SessionInfo session)
	{
		// The name is the file base name derived from the session title.
		return DiagramValueConverter.GetFileBaseName(session.GetTitle());
	}
}
internal sealed class BoxRow : LabeledIntToken
{
	public BoxRow()
		: base(1, StringTable.GetString2(-231418776), 1073741913)
	{
	}
}
internal sealed class ShapeLayoutInfo
{
	private ParentContext m_parent;

	private int m_left;

	private int m_top;

	private int m_right;

	private int m_bottom;

	public ShapeLayoutInfo()
	{
	}

	public int Left()
	{
		return m_left;
	}

	public void Left(int value)
	{
		m_left = value;
	}

	public int Top()
	{
		return m_top;
	}

	public void Top(int value)
	{
		m_top = value;
	}

	public int Right()
	{
		return m_right;
	}

	public void Right(int value)
	{
		m_right = value;
	}

	public int Bottom()
	{
		return m_bottom;
	}

	public void Bottom(int value)
	{
		m_bottom = value;
	}

	internal bool IsHidden()
	{
		// Always reports false; no layout state is consulted.
		return false;
	}

	internal ParentContext GetParent()
	{
		return m_parent;
	}

	internal string GetLabel()
	{
		// Returns a fixed string, the same for every instance.
		return StringTable.GetString2(-231282950);
	}
}
internal sealed class ArrowRow : LabeledIntToken
{
	public ArrowRow()
		: base(1, StringTable.GetString2(-231447805), 1073742028)
	{
	}
}
internal sealed class TextRow : LabeledIntToken
{
	public TextRow()
		: base(1, StringTable.GetString2(-231447354), 1073741960)
	{
	}

	/// <summary>
	/// Reports type code 122, overriding the value the base class would give.
	/// </summary>
	protected override byte TypeCode()
	{
		return 122;
	}
}
/// <summary>
/// Names one cell of a property owner by index, name and value kind.
/// </summary>
internal sealed class CellValueHolder
{
	internal PropertyOwner Source;

	internal int Index;

	internal string Name;

	internal PropertyType Kind;

	internal CellValueHolder(PropertyOwner source, int index, string name, PropertyType kind)
	{
		Source = source;
		Index = index;
		Name = name;
		Kind = kind;
	}

	[ConditionalWrite(true)]
	internal object DefaultValue
	{
		get
		{
			switch (Kind)
			{
			case PropertyType.Int16:
				// The literal is boxed as Int32, not Int16, so a caller unboxing this value must
				// use int.
				return 0;
			case PropertyType.Double:
				return 0d;
			case PropertyType.String:
				return string.Empty;
			case PropertyType.Boolean:
				return false;
			case PropertyType.Date:
				return DateTime.MinValue;
			case PropertyType.Object:
				return null;
			default:
				// Any kind not listed, for example one added later to PropertyType, throws instead
				// of returning null.
				throw new DiagramException(StringTable.GetString2(-231396426));
			}
		}
	}
}
internal sealed class CurrentLayerReader : LabeledIntToken
{
	public CurrentLayerReader()
		: base(2, StringTable.GetString2(-231465509), 1073742046)
	{
	}
}
/// <summary>
/// Base for drawing targets. Subclasses keep the current state and pen position in the shared
/// tracker through Context and Pen, and set Dirty once something has been drawn.
/// </summary>
internal abstract class RenderSink
{
	protected bool Dirty;

	private readonly GraphicsStateTracker m_stateTracker;

	internal RenderSink(GraphicsStateTracker stateTracker)
	{
		m_stateTracker = stateTracker;
	}

	[ConditionalWrite(true)]
	internal virtual void Draw(PointF point, SizeF size)
	{
	}

	[ConditionalWrite(true)]
	internal abstract void Draw(PointF point, string text);

	[ConditionalWrite(true)]
	internal abstract void Fill(PointF point, string text);

	[ConditionalWrite(true)]
	internal abstract void Draw(PointF point, Color color);

	[ConditionalWrite(true)]
	internal abstract void Draw(PointF point);

	[ConditionalWrite(true)]
	internal abstract void Draw(RectangleF rect);

	[ConditionalWrite(true)]
	internal abstract void Fill(RectangleF rect);

	[ConditionalWrite(true)]
	internal abstract void Draw(PointF[] points);

	[ConditionalWrite(true)]
	internal abstract void Fill(PointF[] points);

	[ConditionalWrite(true)]
	internal abstract void Draw(PointF[][] paths);

	[ConditionalWrite(true)]
	internal abstract void Stroke(PointF[] points);

	[ConditionalWrite(true)]
	internal abstract void Fill(PointF[][] paths);

	[ConditionalWrite(true)]
	internal abstract void Draw(RectangleF rect, PointF start, PointF end);

	[ConditionalWrite(true)]
	internal abstract void Stroke(RectangleF rect);

	[ConditionalWrite(true)]
	internal abstract void Fill(RectangleF rect, PointF start, PointF end);

	[ConditionalWrite(true)]
	internal abstract void Stroke(RectangleF rect, PointF start, PointF end);

	[ConditionalWrite(true)]
	internal abstract void Draw(RectangleF rect, SizeF size);

	[ConditionalWrite(true)]
	internal abstract void Draw(RectangleF rect, RectangleF sourceRect, byte[] data);

	[ConditionalWrite(true)]
	internal abstract void Clip(RectangleF rect);

	internal PlaybackState Context()
	{
		return m_stateTracker.GetState();
	}

	internal void Context(PlaybackState state)
	{
		m_stateTracker.SetState(state);
	}

	protected VsdReader Pen()
	{
		return m_stateTracker.GetSource();
	}

	protected PointF Origin()
	{
		return m_stateTracker.GetPoint();
	}

	protected void Pen(PointF point)
	{
		m_stateTracker.SetPoint(point);
	}

	internal bool IsDirty()
	{
		return Dirty;
	}
}
internal sealed class MasterComparer : IComparer
{
	public MasterComparer()
	{
	}

	/// <summary>
	/// Orders masters by ID. If either argument is null or not a Master, the result is 0, so such
	/// items count as equal to anything.
	/// </summary>
	public int Compare(object x, object y)
	{
		int result = 0;
		Master first = x as Master;
		Master second = y as Master;
		if (first != null && second != null)
		{
			result = first.ID.CompareTo(second.ID);
		}
		return result;
	}
}
/// <summary>
/// A layout graph node with a size, a position, a tree link (Parent and Children) and graph links
/// (Inputs, Outputs and Neighbors).
/// </summary>
internal sealed class LayoutNode3
{
	public Shape Shape;

	public int Depth;

	public double Width;

	public double Height;

	public double X;

	public double Y;

	public LayoutNode3 Parent;

	public int Level;

	public int Order;

	public readonly List<LayoutNode3> Children = new List<LayoutNode3>();

	public readonly List<LayoutNode3> Inputs = new List<LayoutNode3>();

	public readonly List<LayoutNode3> Outputs = new List<LayoutNode3>();

	public readonly List<LayoutNode3> Neighbors = new List<LayoutNode3>();

	/// <summary>
	/// Starts at -1 until a group is assigned; Weight starts at 1.
	/// </summary>
	public int Group = -1;

	public int Weight = 1;

	public LayoutNode3(Shape shape, int depth)
	{
		Shape = shape;
		Depth = depth;
		// Absolute values are taken, so a shape with a negative width or height still gives a
		// positive size.
		Width = Math.Abs(shape.XForm.Width.Value);
		Height = Math.Abs(shape.XForm.Height.Value);
	}

	public double Diagonal()
	{
		// Length of the box's diagonal; for a width of 3 and a height of 4 this gives 5.
		return Math.Sqrt(Width * Width + Height * Height);
	}

	public void Offset(double dx, double dy)
	{
		X += dx;
		Y += dy;
	}
}
/// <summary>
/// Same pattern as SplineStartRecord, but only Del is a header value and the four begin and end
/// coordinates are the cells.
/// </summary>
internal sealed class LineEndpointRecord : ElementBase
{
	private XForm1D m_xForm;

	public LineEndpointRecord(XForm1D xForm, DisposableBase2 profile)
		: base(xForm.GetDocument(), profile)
	{
		m_xForm = xForm;
	}

	protected override void OnFinish()
	{
		TokenReader reader = new TokenReader();
		while (GetSheet().MoveNext(reader, StringTable.GetString2(-231277482)))
		{
			string name = reader.CurrentName();
			if (name == null)
			{
				continue;
			}
			if (name == StringTable.GetString2(-231413438))
			{
				EmitBeginX();
			}
			else if (name == StringTable.GetString2(-231413417))
			{
				EmitBeginY();
			}
			else if (name == StringTable.GetString2(-231413468))
			{
				EmitEndX();
			}
			else if (name == StringTable.GetString2(-231413441))
			{
				EmitEndY();
			}
		}
	}

	protected override void WriteFooter()
	{
		EmitBeginXNamed(StringTable.GetString2(-231413438));
		EmitBeginYNamed(StringTable.GetString2(-231413417));
		EmitEndXNamed(StringTable.GetString2(-231413468));
		EmitEndYNamed(StringTable.GetString2(-231413441));
	}

	protected override void OnLoad()
	{
		m_xForm.Del = GetSheet().ReadValue(StringTable.GetString2(-231419205), m_xForm.Del);
	}

	protected override void WriteHeader()
	{
		GetList().WriteValue(StringTable.GetString2(-231419205), m_xForm.Del);
	}

	public void EmitBeginX()
	{
		Write(m_xForm.BeginX);
	}

	public void EmitBeginY()
	{
		Write(m_xForm.BeginY);
	}

	public void EmitEndX()
	{
		Write(m_xForm.EndX);
	}

	public void EmitEndY()
	{
		Write(m_xForm.EndY);
	}

	public void EmitBeginXNamed(string name)
	{
		Write(name, m_xForm.BeginX);
	}

	public void EmitBeginYNamed(string name)
	{
		Write(name, m_xForm.BeginY);
	}

	public void EmitEndXNamed(string name)
	{
		Write(name, m_xForm.EndX);
	}

	public void EmitEndYNamed(string name)
	{
		Write(name, m_xForm.EndY);
	}
}
internal sealed class CellRow : NamedStringRecord
{
	/// <summary>
	/// Built either from a byte buffer at an offset or empty, always under the same fixed name and
	/// number.
	/// </summary>
	public CellRow(byte[] data, int offset)
		: base(data, offset, StringTable.GetString2(-231447950), 1073742017)
	{
	}

	public CellRow()
		: base(StringTable.GetString2(-231447950), 1073742017)
	{
	}

	protected override byte GetRecordType()
	{
		return 123;
	}
}
internal sealed class StyleRow : NamedStringRecord
{
	public StyleRow(byte[] data, int offset)
		: base(data, offset, StringTable.GetString2(-231433998), 1073741946)
	{
	}

	public StyleRow()
		: base(StringTable.GetString2(-231433998), 1073741946)
	{
	}
}
internal sealed class ShapeRecord7
{
	private int m_column;

	private int m_row;

	private int m_level;

	private byte m_flag;

	private float m_weight;

	public ShapeRecord7()
	{
	}

	public int Row()
	{
		return m_row;
	}

	public void Row(int value)
	{
		m_row = value;
	}

	public int Column()
	{
		return m_column;
	}

	public void Column(int value)
	{
		m_column = value;
	}

	public int Level()
	{
		return m_level;
	}

	public void Level(int value)
	{
		m_level = value;
	}

	public byte Flag()
	{
		return m_flag;
	}

	public void Flag(byte value)
	{
		m_flag = value;
	}

	public float Weight()
	{
		return m_weight;
	}

	public void Weight(float value)
	{
		m_weight = value;
	}
}
/// <summary>
/// A byte buffer used as a stream, with fields that match those of a memory stream.
/// </summary>
internal sealed class MemoryByteSource : StreamBase, IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private byte[] m_buffer;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int m_position;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int m_origin;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int m_length;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int m_capacity;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool m_expandable;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool m_writable;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool m_isOpen;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool m_exposable;

	public MemoryByteSource()
		: this(0)
	{
	}

	/// <summary>
	/// Starts empty (length 0) and may grow, since it owns a fresh buffer of the given capacity.
	/// </summary>
	public MemoryByteSource(int capacity)
	{
		if (capacity < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		m_buffer = new byte[capacity];
		m_capacity = capacity;
		m_expandable = true;
		m_writable = true;
		m_position = 0;
		m_isOpen = true;
	}

	public MemoryByteSource(byte[] buffer)
		: this(buffer, true)
	{
	}

	/// <summary>
	/// Wraps the whole caller array without copying it; capacity equals its length and it is not
	/// expandable.
	/// </summary>
	public MemoryByteSource(byte[] buffer, bool writable)
	{
		if (buffer == null)
		{
			throw new ArgumentNullException();
		}
		m_buffer = buffer;
		m_length = (m_capacity = buffer.Length);
		m_writable = writable;
		m_position = 0;
		m_isOpen = true;
	}

	public MemoryByteSource(byte[] buffer, int index, int count)
		: this(buffer, index, count, true)
	{
	}

	public MemoryByteSource(byte[] buffer, int index, int count, bool writable)
	{
		if (buffer == null)
		{
			throw new ArgumentNullException();
		}
		if (index < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException();
		}
		// Written as a subtraction so that a large index plus count cannot overflow.
		if (buffer.Length - index < count)
		{
			throw new ArgumentException();
		}
		m_buffer = buffer;
		// Offsets are absolute in the buffer. For a buffer of 10 bytes with index 2 and count 5,
		// position and origin are 2, and length and capacity are 7.
		m_position = (m_origin = index);
		m_length = (m_capacity = index + count);
		m_writable = writable;
		m_expandable = false;
		m_isOpen = true;
	}
}
internal sealed partial class DrawingSettings2 : IIndexedValue
{
	private FillType m_fillType;

	private float m_opacity;

	private ArgbColor m_color;

	private int m_style;

	private HatchKind m_hatch;

	private byte[] m_imageData;

	private ShadingMode m_shadingMode;

	internal DrawingSettings2()
	{
		// Defaults: no fill, full opacity, black, no hatch, linear shading.
		m_fillType = FillType.None;
		m_opacity = 1f;
		m_color = ArgbColor.Black;
		m_hatch = HatchKind.None;
		m_shadingMode = ShadingMode.Linear;
	}
}
internal static class PlatformInfo
{
	private static readonly bool s_isVistaOrLater;

	private static readonly bool s_isInteractive;

	/// <summary>
	/// Computed once per process. On systems that are not NT, or below version 6.0, s_isInteractive
	/// keeps its default of false and the session check is skipped.
	/// </summary>
	static PlatformInfo()
	{
		OperatingSystem os = Environment.OSVersion;
		s_isVistaOrLater = os.Platform == PlatformID.Win32NT && os.Version >= new Version(6, 0);
		if (!IsVistaOrLater())
		{
			return;
		}
		try
		{
			s_isInteractive = CheckInteractive(os);
		}
		catch
		{
			// Any failure while querying the process counts as not interactive, so the static
			// constructor itself cannot fail.
			s_isInteractive = false;
		}
	}

	public static bool IsVistaOrLater()
	{
		return s_isVistaOrLater;
	}

	public static bool IsInteractive()
	{
		return s_isInteractive;
	}

	/// <summary>
	/// Kept out of line so that an exception raised while compiling or running it surfaces inside
	/// the caller's try.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private static bool CheckInteractive(OperatingSystem os)
	{
		// Only NT versions below 6.2.9200 running in session 0 count as not interactive; later
		// versions always count as interactive.
		if (os.Platform == PlatformID.Win32NT && os.Version < new Version(6, 2, 9200) && Process.GetCurrentProcess().SessionId == 0)
		{
			return false;
		}
		return true;
	}
}
internal sealed class DiagramBuilder2 : ExecutableStep
{
	private Diagram m_diagram;

	private DocumentSheet m_sheet;

	private DocumentContext2 m_context;

	private StyleCollection2 m_styles;

	private LocalizedNameCollection m_names;

	public DiagramBuilder2(Diagram diagram, RecordNode node, DocumentContext2 context)
		: base(diagram.DocumentSheet.GetOwner(), node)
	{
		m_diagram = diagram;
		m_sheet = diagram.DocumentSheet;
		m_context = context;
		m_styles = new StyleCollection2(context.GetPageTable());
		// m_styles starts from the page table, but a StringRefs chunk that is not followed by a
		// Shape chunk replaces it. Chunks are processed in list order, so readers of later chunks
		// see the replaced collection.
		m_names = new LocalizedNameCollection(GetContext().GetAttributes(), context.GetSectorSize());
	}

	protected override void Initialize()
	{
	}

	protected override void Execute2()
	{
		// Chunk types not listed in the switch are skipped.
		for (int index = 0; index < GetContext().GetAttributes().Count; index++)
		{
			BlockSegment segment = GetContext().GetAttributes()[index];
			switch (segment.GetChunkObject())
			{
			case VisioSectionType.ForeignData:
				ReadForeignData(segment);
				break;
			case VisioSectionType.Guid:
				ReadUniqueId(segment);
				break;
			case VisioSectionType.DocumentSheet:
				ReadStyles(segment);
				break;
			case VisioSectionType.Foreign:
				ReadForeign(segment);
				break;
			case VisioSectionType.Connection:
				ReadConnection(segment);
				break;
			case VisioSectionType.Scratch:
				ReadScratch(segment);
				break;
			case VisioSectionType.User:
				ReadUser(segment);
				break;
			case VisioSectionType.Prop:
				ReadProp(segment);
				break;
			case VisioSectionType.StringRefs:
				ReadSheetName(segment, index);
				break;
			case VisioSectionType.DocProps:
				ReadDocProps(segment);
				break;
			case VisioSectionType.ConnectionWithName:
				ReadConnectionWithName(segment);
				break;
			case VisioSectionType.Hyperlink:
				ReadHyperlink(segment);
				break;
			case VisioSectionType.Reviewer:
				ReadReviewer(segment);
				break;
			case VisioSectionType.Annotation:
				ReadAnnotation(segment);
				break;
			}
		}
	}

	public void ReadStyles(BlockSegment segment)
	{
		// Three style IDs are read from fixed byte offsets and resolved through the diagram's
		// style sheets.
		int lineStyle = BinaryConverter.ReadInt32(segment.GetData(), 42);
		int fillStyle = BinaryConverter.ReadInt32(segment.GetData(), 34);
		int textStyle = BinaryConverter.ReadInt32(segment.GetData(), 50);
		m_sheet.LineStyle = m_diagram.StyleSheets.GetStyleSheet(lineStyle);
		m_sheet.FillStyle = m_diagram.StyleSheets.GetStyleSheet(fillStyle);
		m_sheet.TextStyle = m_diagram.StyleSheets.GetStyleSheet(textStyle);
	}

	public void ReadUniqueId(BlockSegment segment)
	{
		m_sheet.UniqueID = new Guid(BinaryConverter.ReadGuid(segment.GetData(), 0));
	}

	public void ReadDocProps(BlockSegment segment)
	{
		new DocumentPropertiesWriter2(m_context, m_sheet.DocProps, segment).Execute();
	}

	public void ReadScratch(BlockSegment segment)
	{
		// Each Read method below has the same shape: create the object under the sheet's owner,
		// fill it with a reader, then add it to the sheet's collection.
		Scratch scratch = new Scratch(m_sheet.GetOwner());
		new ScratchReader(m_context, scratch, segment, m_names).Execute();
		m_sheet.Scratchs.Add(scratch);
	}

	public void ReadConnection(BlockSegment segment)
	{
		Connection connection = new Connection(m_sheet.GetOwner());
		new ConnectionSheet(m_context, connection, segment, m_names).Execute();
		m_sheet.Connections.Add(connection);
	}

	public void ReadConnectionWithName(BlockSegment segment)
	{
		Connection connection = new Connection(m_sheet.GetOwner());
		new ConnectionBuilder(m_context, connection, segment, m_styles, m_names).Execute();
		m_sheet.Connections.Add(connection);
	}

	public void ReadUser(BlockSegment segment)
	{
		User user = new User(m_sheet.GetOwner());
		new UserSectionWriter2(m_context, user, segment, m_names, m_styles).Execute();
		m_sheet.Users.Add(user);
	}

	public void ReadProp(BlockSegment segment)
	{
		Prop prop = new Prop(m_sheet.GetOwner());
		new PropReader(m_context, prop, segment, m_names, m_styles).Execute();
		m_sheet.Props.Add(prop);
	}

	public void ReadHyperlink(BlockSegment segment)
	{
		Hyperlink hyperlink = new Hyperlink(m_sheet.GetOwner());
		new HyperlinkSection(m_context, hyperlink, segment, m_names, m_styles).Execute();
		m_sheet.Hyperlinks.Add(hyperlink);
	}

	public void ReadReviewer(BlockSegment segment)
	{
		Reviewer reviewer = new Reviewer(m_sheet.GetOwner());
		new ReviewerWriter2(m_context, reviewer, segment, m_names).Execute();
		m_sheet.Reviewers.Add(reviewer);
	}

	public void ReadAnnotation(BlockSegment segment)
	{
		Annotation annotation = new Annotation(m_sheet.GetOwner());
		new AnnotationConverter(m_context, annotation, segment, m_names).Execute();
		m_sheet.Annotations.Add(annotation);
	}

	public void ReadForeign(BlockSegment segment)
	{
		new ForeignImageWriter2(m_context, m_sheet.Foreign, segment).Execute();
	}

	public void ReadForeignData(BlockSegment segment)
	{
		new ForeignDataReader(m_sheet.ForeignData, segment, GetContext().GetAttributes()).Execute();
	}

	/// <summary>
	/// Looks one chunk ahead. If this is the last chunk, nothing happens.
	/// </summary>
	public void ReadSheetName(BlockSegment segment, int index)
	{
		int nextIndex = index + 1;
		if (nextIndex >= GetContext().GetAttributes().Count)
		{
			return;
		}
		VisioSectionType nextType = GetContext().GetAttributes()[nextIndex].GetChunkObject();
		if (nextType == VisioSectionType.Shape)
		{
			StyleCollection2 strings = new StyleCollection2(segment, m_context.GetPageTable(), m_context.GetSectorSize());
			// Only the entry with ID 0 is used; if it is missing, the sheet names stay unchanged.
			EntryData entry = strings.FindById(0L);
			if (entry != null)
			{
				m_sheet.Name = entry.GetName();
				m_sheet.NameU = entry.GetValue();
			}
		}
		else
		{
			// Any following chunk type other than Shape makes this chunk replace the shared
			// collection used by the later section readers.
			m_styles.LoadReplacing(segment, true, m_context.GetSectorSize());
		}
	}
}
/// <summary>
/// Exposes to COM callers a thin set of wrappers, each forwarding straight to a DocumentPart static
/// method.
/// </summary>
[ClassInterface(ClassInterfaceType.AutoDispatch)]
[ComVisible(true)]
[Guid("ebc25cf6-9120-4283-b972-0e5520d0000F")]
internal sealed class ComFileUtility
{
	public ComFileUtility()
	{
	}

	public bool Validate(string path)
	{
		return DocumentPart.Check(path);
	}

	public bool ValidateWithCreate(string path)
	{
		return DocumentPart.CheckFile(path, true);
	}

	public bool IsValid(string path)
	{
		return DocumentPart.IsValidPath(path);
	}

	public bool ValidateRelative(string path, string basePath)
	{
		return DocumentPart.CheckRelative(path, basePath);
	}

	public void Remove(string path)
	{
		DocumentPart.Delete(path);
	}

	public string GetVersion()
	{
		return DocumentPart.GetVersion().ToString();
	}
}
internal sealed class CeilingFunction : ISampleReader
{
	public CeilingFunction()
	{
	}

	public double ComputeWeightedSum(double[] values, int count)
	{
		// Ignores count and takes the ceiling of the first value: 2.1 gives 3, and -2.1 gives -2.
		// An empty array throws.
		return Math.Ceiling(values[0]);
	}

	public bool HasSample(int count)
	{
		// Accepts exactly one argument.
		return count == 1;
	}

	public string GetName()
	{
		return StringTable.GetString2(-231421959);
	}
}
internal sealed class LineRow : LabeledIntToken
{
	public LineRow()
		: base(9, StringTable.GetString2(-231465601), 1073741943)
	{
	}
}
