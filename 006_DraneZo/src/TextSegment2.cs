/*
 * Treats a window (offset, length) of a char array as text, a byte stream and a parser input.
 * Slices and clones can share one array. A reader created on first use consumes text by moving
 * offset forward and shrinking length. Rewind restores the window the reader saved when it was
 * created. The writer appends by storing at the window's end and growing length. The parser reads
 * through that same reader. Equality, hashing and ordering compare text content. SetState passes
 * its flag down the chain linked through SetNext.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;

[Serializable]
internal sealed partial class TextSegment2 : ConformanceLevelBase, IPageFactory2, IStreamSource, IStreamWriter3, IComparable<object>, ISerializable, IToggle2
{
	/// <summary>
	/// May be shared with segments made by Slice or Clone, so SetChar and writer output are visible
	/// through every segment that covers the same indices.
	/// </summary>
	private char[] buffer;
	private bool state;
	private IToggle2 next;
	private int offset = 0;
	private int length = 0;
	/// <summary>
	/// Created by GetStream, GetLength, Close2 or EnsureParser, whichever runs first; its saved
	/// window is taken at that moment.
	/// </summary>
	private SegmentReader reader = null;
	private TemplateParser2 parser = null;
	private SegmentWriter writer = null;
	protected bool ownsBuffer = false;

	protected internal TextSegment2(char[] buffer, int offset, int length, bool owns)
		: base(StringDecoder2.GetString(1581229740), true)
	{
		this.buffer = buffer;
		this.offset = offset;
		this.length = length;
		ownsBuffer = owns;
	}

	protected internal TextSegment2(char[] buffer, int offset, int length, bool owns, bool state)
		: base(StringDecoder2.GetString(1581229740), true)
	{
		this.buffer = buffer;
		this.offset = offset;
		this.length = length;
		ownsBuffer = owns;
		this.state = state;
	}

	protected internal TextSegment2(char[] buffer, int offset, int length, int number, bool owns)
		: base(StringDecoder2.GetString(1581229740), number, true)
	{
		this.buffer = buffer;
		this.offset = offset;
		this.length = length;
		ownsBuffer = owns;
	}

	/// <summary>
	/// Copies text into buffer starting at index 0 after the chained constructor runs; a null text
	/// throws on text.Length.
	/// </summary>
	public TextSegment2(string text, bool owns, bool state)
		: this(text.Length, owns)
	{
		text.CopyTo(0, buffer, 0, text.Length);
		this.state = state;
	}

	/// <summary>
	/// Reads back the four values GetObjectData writes under the same keys; state and next keep
	/// their defaults.
	/// </summary>
	public TextSegment2(SerializationInfo info, StreamingContext context)
		: base(StringDecoder2.GetString(1581229740), true)
	{
		buffer = (char[])info.GetValue(StringDecoder2.GetString(1580704460), typeof(char[]));
		offset = (int)info.GetValue(StringDecoder2.GetString(1580718625), typeof(int));
		length = (int)info.GetValue(StringDecoder2.GetString(1580726757), typeof(int));
		ownsBuffer = (bool)info.GetValue(StringDecoder2.GetString(1580225143), typeof(bool));
	}

	public Stream GetStream()
	{
		if (reader == null)
		{
			reader = new SegmentReader(this);
		}
		Stream result = reader;
		return result;
	}

	/// <summary>
	/// Consumes one char through the reader and returns its low byte, advancing offset; returns -1
	/// once length is 0.
	/// </summary>
	public int GetLength()
	{
		if (reader == null)
		{
			reader = new SegmentReader(this);
		}
		int result = reader.ReadByte();
		return result;
	}

	/// <summary>
	/// Drops the rest of the window, e.g. offset 3 and length 5 become offset 8 and length 0.
	/// </summary>
	public void Open()
	{
		offset += length;
		length = 0;
	}

	/// <summary>
	/// Restores offset and length to the reader's saved window, undoing reads and appends made
	/// since then.
	/// </summary>
	public void Close2()
	{
		if (reader == null)
		{
			reader = new SegmentReader(this);
		}
		reader.Rewind();
	}

	public Stream GetBaseStream()
	{
		if (writer == null)
		{
			writer = new SegmentWriter(this);
		}
		Stream result = writer;
		return result;
	}

	/// <summary>
	/// Only appending is supported; append false throws IOException before anything is written.
	/// </summary>
	public void WriteValue(int val, bool append)
	{
		if (!append)
		{
			throw new IOException();
		}
		if (writer == null)
		{
			writer = new SegmentWriter(this);
		}
		writer.WriteByte(val);
	}

	public ProtocolMessage Create(bool acquireNewNext, ITransformer2 resourcedictObject)
	{
		EnsureParser();
		ProtocolMessage result = parser.ReadNext(acquireNewNext, resourcedictObject);
		return result;
	}

	/// <summary>
	/// When enabled, a clone sharing the buffer goes to the handler, which must be an
	/// ObjectArrayList or the cast fails. Otherwise an IOException while preparing the parser is
	/// reported through SendError, and TryExecute still runs.
	/// </summary>
	public override bool Process(ExecutionContext handler)
	{
		bool result;
		if (IsEnabled())
		{
			((ObjectArrayList)handler).Append(Clone());
			result = true;
		}
		else
		{
			try
			{
				EnsureParser();
			}
			catch (IOException)
			{
				ProtocolMessage.SendError(handler, new DescribedItem3());
			}
			result = RequestExecutor.TryExecute(handler, this);
		}
		return result;
	}

	public override string GetDescription()
	{
		return StringDecoder2.GetString(1581229731);
	}

	public int Size()
	{
		int result = length;
		return result;
	}

	/// <summary>
	/// idx is relative to offset and is not checked against length; only the array's own bounds
	/// stop it.
	/// </summary>
	public char CharAt(int idx)
	{
		char result = buffer[offset + idx];
		return result;
	}

	public void SetChar(int idx, sbyte c)
	{
		SetChar(idx, (char)c);
	}

	public void SetChar(int idx, int c)
	{
		SetChar(idx, (char)c);
	}

	public void SetChar(int idx, char c)
	{
		buffer[offset + idx] = c;
	}

	/// <summary>
	/// Overwrites chars from the window's start with the ASCII bytes of orig, where non-ASCII chars
	/// become '?'. Returns a slice of that many chars, or null when orig is longer than length.
	/// </summary>
	public TextSegment2 AppendAscii(string orig)
	{
		byte[] array = Encoding.ASCII.GetBytes(orig);
		for (int i = 0; i < array.Length; i++)
		{
			SetChar(i, array[i]);
		}
		return Slice(0, array.Length);
	}

	/// <summary>
	/// With length 10, Slice(4, 6) covers chars 4 to 9 and Slice(4, 7) gives null; the result
	/// shares buffer.
	/// </summary>
	public TextSegment2 Slice(int from, int subLen)
	{
		return (from < 0 || from > length || from + subLen > length) ? null : new TextSegment2(buffer, offset + from, subLen, ownsBuffer);
	}

	public TextSegment2 Slice(int from)
	{
		return Slice(from, length - from);
	}

	/// <summary>
	/// Ordinal search on string copies; the result is relative to this window's start, or -1 when
	/// absent.
	/// </summary>
	public int IndexOf(TextSegment2 obj)
	{
		string text = ToText();
		string otherText = obj.ToText();
		int result = text.IndexOf(otherText, StringComparison.Ordinal);
		return result;
	}

	public int CompareTo(object o)
	{
		string text = ToText();
		string otherText = ((TextSegment2)o).ToText();
		int result = text.CompareTo(otherText);
		return result;
	}

	public override int GetHashCode()
	{
		int result = ToText().GetHashCode();
		return result;
	}

	/// <summary>
	/// Matches another segment or a StringLiteral by text alone, whatever their buffers or offsets,
	/// in line with GetHashCode.
	/// </summary>
	public override bool Equals(object obj)
	{
		bool result;
		if (obj is TextSegment2)
		{
			result = ToText().Equals(((TextSegment2)obj).ToText());
		}
		else
		{
			result = (obj is StringLiteral && ToText().Equals(((StringLiteral)obj).GetText()));
		}
		return result;
	}

	public bool IsOwned()
	{
		bool result = ownsBuffer;
		return result;
	}

	/// <summary>
	/// Shares buffer and copies state; next, reader, parser and writer are not carried over.
	/// </summary>
	public override object Clone()
	{
		object result = new TextSegment2(buffer, offset, length, ownsBuffer, state);
		return result;
	}

	/// <summary>
	/// Copies the window into a new string, so the result does not share buffer.
	/// </summary>
	public override ProtocolMessage CloneMessage()
	{
		ProtocolMessage result = new TextSegment2(new string(buffer, offset, length), ownsBuffer);
		return result;
	}

	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue(StringDecoder2.GetString(1580704460), buffer, typeof(char[]));
		info.AddValue(StringDecoder2.GetString(1580718625), offset, typeof(int));
		info.AddValue(StringDecoder2.GetString(1580726757), length, typeof(int));
		info.AddValue(StringDecoder2.GetString(1580225143), ownsBuffer, typeof(bool));
	}

	public override string GetSummary()
	{
		string text = ToText();
		return text;
	}

	public override string ToString()
	{
		string result = StringDecoder2.GetString(1580704169) + ToText() + StringDecoder2.GetString(1580704161);
		return result;
	}

	public string ToText()
	{
		string result = new string(buffer, offset, length);
		return result;
	}

	/// <summary>
	/// Each segment reached through next gets the same value, recursively.
	/// </summary>
	public void SetState(bool dropBitWriter)
	{
		state = dropBitWriter;
		if (next != null)
		{
			next.SetState(dropBitWriter);
		}
	}

	public bool GetState()
	{
		bool result = state;
		return result;
	}

	public IToggle2 Clone5()
	{
		IToggle2 result = next;
		return result;
	}

	public void SetNext(IToggle2 nextBuffer)
	{
		next = nextBuffer;
	}

	/// <summary>
	/// Parsing consumes the window through the shared reader; if no reader exists yet, it is made
	/// here and saves the current window.
	/// </summary>
	private void EnsureParser()
	{
		if (parser == null)
		{
			if (reader == null)
			{
				reader = new SegmentReader(this);
			}
			parser = new TemplateParser2(reader, 0);
		}
	}

	internal sealed class SegmentWriter : StreamBase
	{
		private readonly TextSegment2 owner;

		public SegmentWriter(TextSegment2 owner)
			: base(null)
		{
			this.owner = owner;
		}

		public override void WriteByte(int value)
		{
			// Writes go to buffer[offset + length], the end of the segment.
			if (owner.offset + owner.length >= owner.buffer.Length)
			{
				// Writing stops at the array's end, so length never grows past buffer.Length minus
				// offset.
				throw new IOException();
			}
			// Only the low 8 bits are kept, e.g. 0x141 is stored as 'A' (0x41).
			owner.buffer[owner.offset + owner.length] = (char)(value & 255);
			owner.length++;
		}
	}

	internal sealed class SegmentReader : BufferedSource2
	{
		private readonly TextSegment2 owner;
		internal int savedOffset;
		internal int savedLength;

		/// <summary>
		/// Saves the window at creation; Rewind and Close return to it.
		/// </summary>
		public SegmentReader(TextSegment2 owner)
			: base((StreamBase)null, 1)
		{
			this.owner = owner;
			savedOffset = owner.offset;
			savedLength = owner.length;
		}

		public override int HasMore()
		{
			return owner.length > 0 ? 1 : 0;
		}

		public override void Close()
		{
			Rewind();
		}

		public override void Synchronize(int value)
		{
			lock (this)
			{
			}
		}

		public override bool AtEnd()
		{
			return false;
		}

		/// <summary>
		/// Returns the char's low byte only, e.g. 0x263A gives 0x3A, and moves the window forward
		/// by one.
		/// </summary>
		public override int ReadByte()
		{
			int result;
			if (owner.length > 0)
			{
				result = owner.buffer[owner.offset] & 255;
				owner.offset++;
				owner.length--;
			}
			else
			{
				result = -1;
			}
			return result;
		}

		public int ReadInto(byte[] target)
		{
			return Read(target, 0, target.Length);
		}

		/// <summary>
		/// A null target throws NullReferenceException and a bad range throws
		/// IndexOutOfRangeException; a count of 0 returns 0 even at the end.
		/// </summary>
		public override int Read(byte[] target, int start, int count)
		{
			if (target == null)
			{
				throw new NullReferenceException();
			}
			if (start < 0 || start > target.Length || count < 0 || start + count > target.Length || start + count < 0)
			{
				throw new IndexOutOfRangeException();
			}
			if (count == 0)
			{
				return 0;
			}
			for (int i = 0; i < count; i++)
			{
				int value = ReadByte();
				if (value == -1)
				{
					// Returns the bytes copied, and -1 when the first read already hits the end.
					return i == 0 ? -1 : i;
				}
				target[start + i] = (byte)value;
			}
			return count;
		}

		/// <summary>
		/// Appended chars stay in buffer but fall outside the restored window.
		/// </summary>
		public override void Rewind()
		{
			lock (this)
			{
				owner.offset = savedOffset;
				owner.length = savedLength;
			}
		}

		/// <summary>
		/// An absolute index into buffer, not relative to the saved window; setting it leaves
		/// length unchanged.
		/// </summary>
		public override long Position
		{
			get
			{
				return owner.offset;
			}
			set
			{
				owner.offset = (int)value;
			}
		}

		public override long Length
		{
			get
			{
				return owner.length;
			}
		}

		/// <summary>
		/// All or nothing: with length 3, SkipBytes(5) returns -1 and moves nothing.
		/// </summary>
		public override int SkipBytes(int count)
		{
			if (count <= owner.length)
			{
				owner.offset += count;
				owner.length -= count;
				return count;
			}
			return -1;
		}

		/// <summary>
		/// value is ignored; the window just steps back one char, possibly before the saved start,
		/// unless offset is 0.
		/// </summary>
		public override void UnreadByte(int value)
		{
			if (owner.offset > 0)
			{
				owner.offset--;
				owner.length++;
			}
		}

		public override void PushBack(byte[] data)
		{
			Unread(data, 0, data.Length);
		}

		/// <summary>
		/// The bytes of data are not written back; only the window moves back by count, and count
		/// larger than offset throws.
		/// </summary>
		public override void Unread(byte[] data, int start, int count)
		{
			if (count > owner.offset)
			{
				throw new IOException();
			}
			owner.offset -= count;
			owner.length += count;
		}

		public override bool CanRead
		{
			get
			{
				return true;
			}
		}

		public override bool CanSeek
		{
			get
			{
				return true;
			}
		}

		public override bool CanWrite
		{
			get
			{
				return false;
			}
		}
	}
}
