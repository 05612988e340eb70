/*
 * Holds three unrelated internal helpers: a shape that paints a geometry on a 21600-unit square,
 * taking its six adjust values from frame properties; a three-field value that checks two optional
 * indices and encodes itself as a DER sequence; and a password-keyed byte codec. In TextWarpShape,
 * Paint reads the frame properties, builds the geometry, and draws it and then the text inside a
 * saved graphics state that it restores at the end. RangeReference4 is reached through its static
 * factories, which return existing instances unchanged and wrap any other input. KeyCodec builds a
 * 16-byte key once from the password and its CRC, and Scramble and Unscramble then apply that key
 * as inverses of each other.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class TextWarpShape : ShapeBase
{
	private static readonly Point[] vertices = new Point[10]
	{
		new Point(0, 0),
		new Point(21600, 0),
		new Point(21600, 21600),
		new Point(0, 21600),
		new Point(0, 0),
		new Point(int.MinValue, -2147483647),
		new Point(-2147483646, -2147483645),
		new Point(-2147483644, -2147483643),
		new Point(-2147483644, 0),
		new Point(-2147483644, 21600)
	};

	private static readonly ushort[] segmentInfo = new ushort[9] { 4, 24576, 32768, 2, 43520, 32768, 1, 43520, 32803 };

	private static readonly Point[] connectionSites = new Point[5]
	{
		new Point(10800, 0),
		new Point(0, 10800),
		new Point(10800, 21600),
		new Point(21600, 10800),
		new Point(int.MinValue, -2147483647)
	};

	private static readonly PathCommand3[] formulas = new PathCommand3[8]
	{
		new PathCommand3(8192, 327, 0, 0),
		new PathCommand3(8192, 328, 0, 0),
		new PathCommand3(8192, 329, 0, 0),
		new PathCommand3(8192, 330, 0, 0),
		new PathCommand3(8192, 331, 0, 0),
		new PathCommand3(8192, 332, 0, 0),
		new PathCommand3(8192, 333, 0, 0),
		new PathCommand3(8192, 334, 0, 0)
	};

	private static readonly PointPair[] textRectangles = new PointPair[1]
	{
		new PointPair(0, 0, 21600, 21600)
	};

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int[] adjustValues = new int[6] { -10080, 24300, -3600, 4050, -1800, 4050 };

	internal TextWarpShape(RenderContext context, float x, float y, ShapeRenderer2 shape)
		: base(context, x, y, shape)
	{
	}

	internal override void Paint()
	{
		int left = (int)RenderContext2.GetLeft();
		int top = (int)RenderContext2.GetTop();
		int width = (int)RenderContext2.GetWidth();
		int height = (int)RenderContext2.GetHeight();
		RectangleF targetRect = new RectangleF(left, top, width, height);
		// The state saved here is restored as the last step, so the anti-aliasing set below does
		// not carry over into later drawing on the same canvas.
		GraphicsState gs = GraphicsCanvas.Save();
		GraphicsCanvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
		ArrayList properties = RenderContext2.GetFrame().Properties;
		int adjust1 = -10080;
		int adjust2 = 24300;
		int adjust3 = -3600;
		int adjust4 = 4050;
		int adjust5 = -1800;
		int adjust6 = 4050;
		if (RenderContext2.GetFrame().Properties.Count > 0)
		{
			// Each property is checked against every id, so when an id appears twice the later
			// entry wins. Ids other than 327 to 332 are ignored.
			foreach (IndexPair2 item in properties)
			{
				if (item.GetColumn() == 327)
				{
					adjust1 = Convert.ToInt32(item.GetRow());
				}
				if (item.GetColumn() == 328)
				{
					adjust2 = Convert.ToInt32(item.GetRow());
				}
				if (item.GetColumn() == 329)
				{
					adjust3 = Convert.ToInt32(item.GetRow());
				}
				if (item.GetColumn() == 330)
				{
					adjust4 = Convert.ToInt32(item.GetRow());
				}
				if (item.GetColumn() == 331)
				{
					adjust5 = Convert.ToInt32(item.GetRow());
				}
				if (item.GetColumn() == 332)
				{
					adjust6 = Convert.ToInt32(item.GetRow());
				}
			}
			// The field is replaced whenever any property exists, so a frame whose properties
			// match none of the ids resets it to the defaults above.
			adjustValues = new int[6] { adjust1, adjust2, adjust3, adjust4, adjust5, adjust6 };
		}
		ShapeGeometry2 geometry = new ShapeGeometry2(vertices, segmentInfo, formulas, adjustValues, textRectangles, 21600, 21600, int.MinValue, int.MinValue, connectionSites);
		// An empty left handle is set to white before the renderer below reads its color.
		if (RenderContext2.GetLeftHandle().IsEmpty())
		{
			RenderContext2.GetLeftHandle().SetColor(Color.White);
		}
		ShapeRenderer3 renderer = new ShapeRenderer3(ShapeKind4.AccentBorderCallout2, left, top, width, height, RenderContext2.GetRightHandle().GetColor(), RenderContext2.GetRightHandle().GetWeight(), RenderContext2.GetLeftHandle().GetColor(), geometry);
		renderer.SetRotation(RenderContext2.GetRotation());
		renderer.Draw(GraphicsCanvas, RenderContext2, targetRect);
		// Text is painted after the geometry, so it is drawn on top of it.
		base.PaintText();
		GraphicsCanvas.RestoreState(gs);
	}
}
internal sealed partial class RangeReference4 : WritableContent
{
	private readonly Asn1Integer source;

	private readonly Asn1Integer startIndex;

	private readonly Asn1Integer endIndex;

	/// <summary>
	/// Validation runs in the constructor, so an out-of-range index throws before any instance
	/// exists.
	/// </summary>
	public RangeReference4(Asn1Integer source, Asn1Integer startIndex, Asn1Integer endIndex)
	{
		this.source = source;
		this.startIndex = startIndex;
		this.endIndex = endIndex;
		Validate();
	}

	/// <summary>
	/// Null yields null and an existing instance is returned as is. Any other object is converted
	/// through Asn1Collection.FromObject.
	/// </summary>
	public static RangeReference4 FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		RangeReference4 reference = obj as RangeReference4;
		if (reference != null)
		{
			return reference;
		}
		return new RangeReference4(Asn1Collection.FromObject(obj));
	}

	public static RangeReference4 FromRange(CellRangeExpression expression, bool isExplicit)
	{
		return new RangeReference4(Asn1Collection.FromStream(expression, isExplicit));
	}

	/// <summary>
	/// Unlike FromObject, this throws on a null node, while a node that cannot be converted to a
	/// collection yields null.
	/// </summary>
	public static RangeReference4 FromNode(WritableContent node)
	{
		if (node == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301754891));
		}
		RangeReference4 reference = node as RangeReference4;
		if (reference != null)
		{
			return reference;
		}
		Asn1Collection collection = Asn1Collection.FromItem(node);
		if (collection != null)
		{
			return new RangeReference4(collection);
		}
		return null;
	}

	public static RangeReference4 FromRangeAbsolute(CellRangeExpression expression, bool isExplicit)
	{
		return new RangeReference4(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public Asn1Integer GetSource()
	{
		return source;
	}

	public Asn1Integer GetStartIndex()
	{
		return startIndex;
	}

	public Asn1Integer GetEndIndex()
	{
		return endIndex;
	}

	/// <summary>
	/// Builds a three-element sequence: the source value first, then the start and end indices
	/// under context tags 0 and 1, in that order.
	/// </summary>
	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(3);
		vector.Add(source);
		vector.AddTagged(false, 0, startIndex);
		vector.AddTagged(false, 1, endIndex);
		return new DerSequence(vector);
	}

	/// <summary>
	/// Either index may be null, in which case it is skipped. A present index must lie in 1 to 999
	/// inclusive, so 0 or 1000 throws.
	/// </summary>
	private void Validate()
	{
		if (startIndex != null)
		{
			int start = startIndex.GetIntValue();
			if (start < 1 || start > 999)
			{
				throw new ArgumentException(StringTable.GetString(-301754910));
			}
		}
		if (endIndex != null)
		{
			int end = endIndex.GetIntValue();
			if (end < 1 || end > 999)
			{
				throw new ArgumentException(StringTable.GetString(-301755075));
			}
		}
	}
}
internal sealed class KeyCodec
{
	private byte[] key;

	public KeyCodec(string password)
	{
		// These limits keep the password plus padding within the 16-byte key; a 15-character
		// password leaves one pad byte.
		if (password == null || password.Length == 0)
		{
			throw new ArgumentException(StringTable.GetString(-301428545));
		}
		if (password.Length > 15)
		{
			throw new ArgumentException(StringTable.GetString(-301428600));
		}
		key = BuildKey(password, ComputeCrc16(password));
	}

	/// <summary>
	/// Each byte is XORed with the key and then rotated right by three bits. The key position
	/// starts at (offset + length) mod 16, so offset 10 and length 7 start at key byte 1 and wrap
	/// to 0 after byte 15.
	/// </summary>
	public byte[] Scramble(byte[] data, int offset, short length)
	{
		byte keyIndex = (byte)((offset + length) & 0xF);
		byte[] result = new byte[length];
		for (int i = 0; i < length; i++)
		{
			byte value = (byte)(data[i] ^ key[keyIndex]);
			byte wrapped = (byte)(value << 5);
			value = (byte)(value >> 3);
			value = (byte)(value | wrapped);
			result[i] = value;
			keyIndex = (byte)((keyIndex + 1) & 0xF);
		}
		return result;
	}

	/// <summary>
	/// Undoes Scramble by rotating left by three and then XORing. The same offset and length must
	/// be passed so decoding starts at the same key byte.
	/// </summary>
	public byte[] Unscramble(byte[] data, int offset, short length)
	{
		byte keyIndex = (byte)((offset + length) & 0xF);
		byte[] result = new byte[length];
		for (int i = 0; i < length; i++)
		{
			byte value = data[i];
			byte wrapped = (byte)(value >> 5);
			value = (byte)(value << 3);
			value = (byte)(value | wrapped);
			result[i] = (byte)(value ^ key[keyIndex]);
			keyIndex = (byte)((keyIndex + 1) & 0xF);
		}
		return result;
	}

	public static bool Verify(string password, ushort checksum, ushort crc)
	{
		if (ComputeChecksum(password) != checksum || ComputeCrc16(password) != crc)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Each character keeps its top bit while its low 15 bits are rotated left by (i + 1) mod 15;
	/// as the first character, 'A' (0x41) becomes 0x82. The results are XORed together and then
	/// with the length and a constant.
	/// </summary>
	public static ushort ComputeChecksum(string password)
	{
		ushort checksum = 0;
		for (int i = 0; i < password.Length; i++)
		{
			ushort ch = password[i];
			ushort highBit = (ushort)(ch & 0x8000u);
			int shift = (i + 1) % 15;
			ch &= 0x7FFF;
			ushort wrapped = (ushort)(ch >> 15 - shift);
			ch = (ushort)((ch << shift) | wrapped);
			ch &= 0x7FFF;
			ch |= highBit;
			checksum = (ushort)(checksum ^ ch);
		}
		return (ushort)(checksum ^ (uint)password.Length ^ 0xCE4B);
	}

	/// <summary>
	/// Characters are read from last to first, and only their low seven bits count. Two registers
	/// each rotate left once per bit, XORing in 0x1020 whenever a set bit wraps around. Each set
	/// character bit XORs the current register into the result, and the final seed is XORed in at
	/// the end. An empty password returns 0xFFFF.
	/// </summary>
	public static ushort ComputeCrc16(string password)
	{
		ushort crc = 0;
		ushort register = 32768;
		ushort seed = ushort.MaxValue;
		for (int position = 0; position < password.Length; position++)
		{
			ushort ch = password[password.Length - 1 - position];
			ch = (ushort)(ch & 0x7Fu);
			for (int i = 0; i < 8; i++)
			{
				ushort carry = (ushort)(register >> 15);
				register = (ushort)(register << 1);
				register = (ushort)(register | carry);
				if (carry != 0)
				{
					register = (ushort)(register ^ 0x1020u);
				}
				carry = (ushort)(seed >> 15);
				seed = (ushort)(seed << 1);
				seed = (ushort)(seed | carry);
				if (carry != 0)
				{
					seed = (ushort)(seed ^ 0x1020u);
				}
				if ((ch & (1 << i)) != 0)
				{
					crc = (ushort)(crc ^ register);
				}
			}
		}
		return (ushort)(crc ^ seed);
	}

	private static byte[] BuildKey(string password, ushort crc)
	{
		int length = password.Length;
		byte[] result = new byte[16];
		// Each password character is truncated to its low byte.
		for (int i = 0; i < length; i++)
		{
			result[i] = (byte)password[i];
		}
		byte[] pad = new byte[15]
		{
			187, 255, 255, 186, 255, 255, 185, 128, 0, 190,
			15, 0, 191, 15, 0
		};
		// The remaining positions are filled from the pad table, so a password of length n uses
		// pad entries 0 to 15 - n.
		for (int j = length; j < 16; j++)
		{
			result[j] = pad[j - length];
		}
		byte low = (byte)crc;
		byte high = (byte)(crc >> 8);
		// Even positions are XORed with the CRC low byte and odd positions with the high byte.
		for (int k = 0; k < 16; k += 2)
		{
			result[k] ^= low;
			result[k + 1] ^= high;
		}
		// Every byte is rotated left by two bits; for example, 0x81 becomes 0x06.
		for (int i = 0; i < result.Length; i++)
		{
			byte wrapped = (byte)(result[i] >> 6);
			result[i] = (byte)(result[i] << 2);
			result[i] = (byte)(result[i] | wrapped);
		}
		return result;
	}
}
