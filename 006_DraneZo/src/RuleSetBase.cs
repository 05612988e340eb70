/*
 * Keeps byte-range rules grouped by code length, from one to four bytes, and answers whether a
 * byte, a char sequence or a code point falls inside any of them. AddRule routes each low/high
 * pair by the low array's length into one of four lists. The matching methods send length-1 input
 * to the one-byte list and lengths 2 to 4 to cmgc. SingleByteRange stands alone, while
 * ThreeByteRange and FourByteRange derive from TwoByteRange and override the exact-length checks
 * and ReadInt. The inherited MatchesPrefix, CopyBounds and ReadByte reach the wider bounds through
 * the LowAt/HighAt type checks. ResolveMode sets Mode from which lengths have rules, and
 * subclasses supply the parser and builder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

[EditorBrowsable(EditorBrowsableState.Never)]
[Obsolete("This API is not intended for direct use by users.", false)]
internal abstract partial class RuleSetBase
{
	/// <summary>
	/// Stores three per-position bounds in RgbColor5 values, and the base helpers LowAt and HighAt
	/// read these instead of the inherited pair bounds.
	/// </summary>
	public sealed class ThreeByteRange : RuleSetBase.TwoByteRange
	{
		private RgbColor5 lowRange;

		private RgbColor5 highRange;

		public ThreeByteRange(byte low0, byte low1, byte low2, byte high0, byte high1, byte high2)
		{
			SetLowRange(new RgbColor5(low0, low1, low2));
			SetHighRange(new RgbColor5(high0, high1, high2));
		}

		internal RgbColor5 GetLowRange()
		{
			return lowRange;
		}

		internal void SetLowRange(RgbColor5 value)
		{
			lowRange = value;
		}

		internal RgbColor5 GetHighRange()
		{
			return highRange;
		}

		internal void SetHighRange(RgbColor5 value)
		{
			highRange = value;
		}

		public override int ReadInt()
		{
			return 3;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("This API is not intended for direct use by users.", false)]
		public override bool MatchesBytes(byte[] bytes, int length)
		{
			// Only exact length 3 can match, and each position is tested on its own, so the range
			// is a box rather than a numeric interval; with low 81 40 30 and high 82 7E 39, input
			// 81 7F 30 fails at position 1 although it lies between the two codes numerically.
			if (length != 3)
			{
				return false;
			}
			if (bytes[0] < GetLowRange()[0] || bytes[0] > GetHighRange()[0])
			{
				return false;
			}
			if (bytes[1] < GetLowRange()[1] || bytes[1] > GetHighRange()[1])
			{
				return false;
			}
			return bytes[2] >= GetLowRange()[2] && bytes[2] <= GetHighRange()[2];
		}

		/// <summary>
		/// Uses the same per-position box test as the byte version, but chars are compared by full
		/// value without narrowing to byte.
		/// </summary>
		public override bool MatchesChars(char[] chars, int length)
		{
			if (length != 3)
			{
				return false;
			}
			if (chars[0] < GetLowRange()[0] || chars[0] > GetHighRange()[0])
			{
				return false;
			}
			if (chars[1] < GetLowRange()[1] || chars[1] > GetHighRange()[1])
			{
				return false;
			}
			return chars[2] >= GetLowRange()[2] && chars[2] <= GetHighRange()[2];
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Obsolete("This API is not intended for direct use by users.", false)]
	public partial class TwoByteRange : IByteReader
	{
		/// <summary>
		/// Holds the bounds for positions 0 and 1 of a two-byte code, and the index selects the
		/// position.
		/// </summary>
		private PairRange lowerBound;

		private PairRange upperBound;

		public TwoByteRange(byte low0, byte low1, byte high0, byte high1)
		{
			SetLowerBound(new PairRange(low0, low1));
			SetUpperBound(new PairRange(high0, high1));
		}

		internal PairRange GetLowerBound()
		{
			return lowerBound;
		}

		internal void SetLowerBound(PairRange value)
		{
			lowerBound = value;
		}

		internal PairRange GetUpperBound()
		{
			return upperBound;
		}

		internal void SetUpperBound(PairRange value)
		{
			upperBound = value;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("This API is not intended for direct use by users.", false)]
		public bool MatchesByte(byte value)
		{
			// Only position 0 is tested, so a byte passes when it lies within the first-position
			// bounds stored in lowerBound and upperBound.
			if (value < GetLowerBound()[0])
			{
				return false;
			}
			return value <= GetUpperBound()[0];
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("This API is not intended for direct use by users.", false)]
		public virtual bool MatchesBytes(byte[] bytes, int length)
		{
			// Only exact length 2 can match, and both positions must lie inside their own bounds;
			// for example, 81 40 matches low 81 40 and high 9F FC, but 81 FD does not.
			if (length != 2)
			{
				return false;
			}
			if (bytes[0] < GetLowerBound()[0] || bytes[0] > GetUpperBound()[0])
			{
				return false;
			}
			if (bytes[1] < GetLowerBound()[1])
			{
				return false;
			}
			return bytes[1] <= GetUpperBound()[1];
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("This API is not intended for direct use by users.", false)]
		public bool MatchesPrefix(byte[] bytes, int length)
		{
			// Only the first min(length, ReadInt()) bytes are checked, so a partial code of one
			// byte passes when that byte is in range, and length 0 always returns true. In
			// subclasses ReadInt grows and their own wider bounds are used.
			int count = length > ReadInt() ? ReadInt() : length;
			for (int i = 0; i < count; i++)
			{
				if (bytes[i] < LowAt(i) || bytes[i] > HighAt(i))
				{
					return false;
				}
			}
			return true;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("This API is not intended for direct use by users.", false)]
		public virtual int ReadInt()
		{
			return 2;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("This API is not intended for direct use by users.", false)]
		public bool MatchesChar(char value)
		{
			// The cast keeps only the low 8 bits, so char 0x0181 is tested as byte 0x81 and can
			// pass.
			return MatchesByte((byte)value);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("This API is not intended for direct use by users.", false)]
		public virtual bool MatchesChars(char[] chars, int length)
		{
			// Only exact length 2 can match, and the chars are compared by full value without the
			// byte cast that MatchesChar uses.
			if (length != 2)
			{
				return false;
			}
			if (chars[0] < GetLowerBound()[0] || chars[0] > GetUpperBound()[0])
			{
				return false;
			}
			if (chars[1] < GetLowerBound()[1])
			{
				return false;
			}
			return chars[1] <= GetUpperBound()[1];
		}

		[Obsolete("This API is not intended for direct use by users.", false)]
		public void CopyBounds(ref ByteQuad2 lower, ref ByteQuad2 upper)
		{
			// Writes ReadInt positions into each quad, so for a two-byte range positions 2 and 3
			// of lower and upper keep whatever they held before.
			int count = ReadInt();
			for (int i = 0; i < count; i++)
			{
				lower[i] = LowAt(i);
				upper[i] = HighAt(i);
			}
		}

		[Obsolete("This API is not intended for direct use by users.", false)]
		public byte ReadByte()
		{
			// Goes through LowAt, so subclasses report their own first low byte.
			return LowAt(0);
		}

		private byte LowAt(int i)
		{
			// Subclasses keep their bounds in different fields, so the actual type is checked
			// (three-byte first, then four-byte), and the pair bounds are the fallback; i must
			// stay below that type's ReadInt.
			RuleSetBase.ThreeByteRange three = this as RuleSetBase.ThreeByteRange;
			if (three != null)
			{
				return (byte)three.GetLowRange()[i];
			}
			RuleSetBase.FourByteRange four = this as RuleSetBase.FourByteRange;
			if (four != null)
			{
				return (byte)four.GetLowRange()[i];
			}
			return GetLowerBound()[i];
		}

		private byte HighAt(int i)
		{
			// Mirrors LowAt for the upper bounds, with the same type order and index limit.
			RuleSetBase.ThreeByteRange three = this as RuleSetBase.ThreeByteRange;
			if (three != null)
			{
				return (byte)three.GetHighRange()[i];
			}
			RuleSetBase.FourByteRange four = this as RuleSetBase.FourByteRange;
			if (four != null)
			{
				return (byte)four.GetHighRange()[i];
			}
			return GetUpperBound()[i];
		}
	}

	/// <summary>
	/// Stores four per-position bounds in ByteQuad2 values, and LowAt/HighAt read them for the
	/// shared base methods.
	/// </summary>
	public sealed class FourByteRange : RuleSetBase.TwoByteRange
	{
		private ByteQuad2 lowRange;

		private ByteQuad2 highRange;

		public FourByteRange(byte low0, byte low1, byte low2, byte low3, byte high0, byte high1, byte high2, byte high3)
		{
			SetLowRange(new ByteQuad2(low0, low1, low2, low3));
			SetHighRange(new ByteQuad2(high0, high1, high2, high3));
		}

		internal ByteQuad2 GetLowRange()
		{
			return lowRange;
		}

		internal void SetLowRange(ByteQuad2 value)
		{
			lowRange = value;
		}

		internal ByteQuad2 GetHighRange()
		{
			return highRange;
		}

		internal void SetHighRange(ByteQuad2 value)
		{
			highRange = value;
		}

		public override int ReadInt()
		{
			return 4;
		}

		public override bool MatchesBytes(byte[] bytes, int length)
		{
			// Only exact length 4 can match, and each of the four positions must lie within its
			// own low and high bound.
			if (length != 4)
			{
				return false;
			}
			if (bytes[0] < GetLowRange()[0] || bytes[0] > GetHighRange()[0])
			{
				return false;
			}
			if (bytes[1] < GetLowRange()[1] || bytes[1] > GetHighRange()[1])
			{
				return false;
			}
			if (bytes[2] < GetLowRange()[2] || bytes[2] > GetHighRange()[2])
			{
				return false;
			}
			return bytes[3] >= GetLowRange()[3] && bytes[3] <= GetHighRange()[3];
		}

		public override bool MatchesChars(char[] chars, int length)
		{
			// Uses the same four-position box test on chars, compared by full value.
			if (length != 4)
			{
				return false;
			}
			if (chars[0] < GetLowRange()[0] || chars[0] > GetHighRange()[0])
			{
				return false;
			}
			if (chars[1] < GetLowRange()[1] || chars[1] > GetHighRange()[1])
			{
				return false;
			}
			if (chars[2] < GetLowRange()[2] || chars[2] > GetHighRange()[2])
			{
				return false;
			}
			return chars[3] >= GetLowRange()[3] && chars[3] <= GetHighRange()[3];
		}
	}

	/// <summary>
	/// Implements IByteReader directly rather than through TwoByteRange, so none of the pair-bound
	/// helpers apply here.
	/// </summary>
	public sealed class SingleByteRange : IByteReader
	{
		private byte low;

		private byte high;

		public SingleByteRange(byte low, byte high)
		{
			this.low = low;
			this.high = high;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("This API is not intended for direct use by users.", false)]
		public bool MatchesByte(byte value)
		{
			if (value < low)
			{
				return false;
			}
			return value <= high;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("This API is not intended for direct use by users.", false)]
		public bool MatchesBytes(byte[] bytes, int length)
		{
			if (length != 1)
			{
				return false;
			}
			if (bytes[0] < low)
			{
				return false;
			}
			return bytes[0] <= high;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("This API is not intended for direct use by users.", false)]
		public bool MatchesPrefix(byte[] bytes, int length)
		{
			// Unlike the TwoByteRange version, empty input returns false here.
			if (length == 0)
			{
				return false;
			}
			return MatchesByte(bytes[0]);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("This API is not intended for direct use by users.", false)]
		public int ReadInt()
		{
			return 1;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("This API is not intended for direct use by users.", false)]
		public bool MatchesChar(char value)
		{
			// The char is compared without narrowing, so 0x0181 fails a 0x81–0xFE range here even
			// though TwoByteRange.MatchesChar would cast it to 0x81.
			if (value < low)
			{
				return false;
			}
			return value <= high;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("This API is not intended for direct use by users.", false)]
		public bool MatchesChars(char[] chars, int length)
		{
			if (length != 1)
			{
				return false;
			}
			if (chars[0] < low)
			{
				return false;
			}
			return chars[0] <= high;
		}

		[Obsolete("This API is not intended for direct use by users.", false)]
		public void CopyBounds(ref ByteQuad2 lower, ref ByteQuad2 upper)
		{
			// Only position 0 is written, and the other quad slots keep their previous values.
			lower[0] = low;
			upper[0] = high;
		}

		[Obsolete("This API is not intended for direct use by users.", false)]
		public byte ReadByte()
		{
			return low;
		}
	}

	protected string Description;

	protected bool IsActive;

	protected FontDescriptor6 Source;

	protected PdfStream Layout;

	protected List<IByteReader> Ranges;

	/// <summary>
	/// Each list holds ranges of a single length and is filled by AddRule; the getters below return
	/// these live lists, so changes made through them affect matching.
	/// </summary>
	protected List<RuleSetBase.SingleByteRange> OneByteRules = new List<RuleSetBase.SingleByteRange>();

	protected List<RuleSetBase.TwoByteRange> TwoByteRules = new List<RuleSetBase.TwoByteRange>();

	protected List<RuleSetBase.ThreeByteRange> ThreeByteRules = new List<RuleSetBase.ThreeByteRange>();

	protected List<RuleSetBase.FourByteRange> FourByteRules = new List<RuleSetBase.FourByteRange>();

	/// <summary>
	/// Stays Mixed until ResolveMode or SetMode changes it.
	/// </summary>
	protected RuleSetBase.RuleMode Mode = RuleSetBase.RuleMode.Mixed;

	public abstract IObjectIdPool BuildParser();

	public abstract RuleSetBase.Builder2 CreateBuilder();

	public PdfStream GetLayout()
	{
		return Layout;
	}

	public void SetLayout(PdfStream value)
	{
		Layout = value;
	}

	public string GetDescription()
	{
		return Description;
	}

	public void SetDescription(string value)
	{
		Description = value;
	}

	public bool GetIsActive()
	{
		return IsActive;
	}

	public void SetIsActive(bool value)
	{
		IsActive = value;
	}

	public FontDescriptor6 GetSource()
	{
		return Source;
	}

	public void SetSource(FontDescriptor6 value)
	{
		Source = value;
	}

	public List<RuleSetBase.SingleByteRange> GetOneByteRules()
	{
		return OneByteRules;
	}

	public List<RuleSetBase.TwoByteRange> GetTwoByteRules()
	{
		return TwoByteRules;
	}

	public List<RuleSetBase.ThreeByteRange> GetThreeByteRules()
	{
		return ThreeByteRules;
	}

	public List<RuleSetBase.FourByteRange> GetFourByteRules()
	{
		return FourByteRules;
	}

	public RuleSetBase.RuleMode GetMode()
	{
		return Mode;
	}

	public void SetMode(RuleSetBase.RuleMode value)
	{
		Mode = value;
	}

	public virtual void AddRule(byte[] low, byte[] high)
	{
		// The length of low picks the list, and high must be at least as long; a low array of 0 or
		// more than 4 bytes is dropped silently. For example, low 81 40 with high FE 7E becomes
		// one TwoByteRange.
		switch (low.Length)
		{
		default:
			return;
		case 1:
			OneByteRules.Add(new RuleSetBase.SingleByteRange(low[0], high[0]));
			return;
		case 2:
			TwoByteRules.Add(new RuleSetBase.TwoByteRange(low[0], low[1], high[0], high[1]));
			return;
		case 3:
			ThreeByteRules.Add(new RuleSetBase.ThreeByteRange(low[0], low[1], low[2], high[0], high[1], high[2]));
			return;
		case 4:
			FourByteRules.Add(new RuleSetBase.FourByteRange(low[0], low[1], low[2], low[3], high[0], high[1], high[2], high[3]));
			return;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Obsolete("This API is not intended for direct use by users.", false)]
	public virtual bool MatchesSingleByte(char value)
	{
		// The char is narrowed to byte, so 0x0141 is tested as 0x41, and the method returns true
		// on the first one-byte rule that covers it.
		if (OneByteRules.Count == 0)
		{
			return false;
		}
		foreach (RuleSetBase.SingleByteRange item in OneByteRules)
		{
			if (item.MatchesByte((byte)value))
			{
				return true;
			}
		}
		return false;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Obsolete("This API is not intended for direct use by users.", false)]
	public virtual bool MatchesChars(char[] chars, int length)
	{
		// Length 1 goes to the one-byte rules and lengths 2 to 4 go to cmgc; length 0 or more than
		// 4 returns false.
		if (length == 1)
		{
			return MatchesSingleByte(chars[0]);
		}
		if (length >= 2 && length <= 4)
		{
			return cmgc(chars, length);
		}
		return false;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Obsolete("This API is not intended for direct use by users.", false)]
	public virtual bool MatchesCodePoint(uint code)
	{
		// CharUtilities.FitsInOneByte decides between the one-byte rule path and the multi-byte
		// path.
		if (CharUtilities.FitsInOneByte(code))
		{
			if (OneByteRules.Count == 0)
			{
				return false;
			}
			foreach (RuleSetBase.SingleByteRange item in OneByteRules)
			{
				if (item.MatchesByte((byte)code))
				{
					return true;
				}
			}
			return false;
		}
		// BitConverter.GetBytes on a uint always yields 4 bytes in machine byte order, so on
		// little-endian 0x8140 becomes 40 81 00 00 and cmgc receives length 4.
		byte[] array = BitConverter.GetBytes(code);
		return cmgc(array, array.Length);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Obsolete("This API is not intended for direct use by users.", false)]
	public bool MatchesByte(byte value)
	{
		// Widening to char and narrowing back leaves the byte unchanged, so this is the one-byte
		// rule check.
		return MatchesSingleByte((char)value);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Obsolete("This API is not intended for direct use by users.", false)]
	public virtual bool MatchesBytes(byte[] bytes, int length)
	{
		// Uses the same length dispatch as MatchesChars, applied to raw bytes.
		if (length == 1)
		{
			return MatchesByte(bytes[0]);
		}
		if (length >= 2 && length <= 4)
		{
			return cmgc(bytes, length);
		}
		return false;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Obsolete("This API is not intended for direct use by users.", false)]
	public virtual uint GetRuleLength()
	{
		// Returns the shortest length that has any rule, so two-byte and four-byte rules give 2;
		// with no rules at all the answer is still 1.
		for (int num = 1; num < 5; num++)
		{
			if (HasRulesOfLength(num))
			{
				return (uint)num;
			}
		}
		return 1u;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Obsolete("This API is not intended for direct use by users.", false)]
	public void ResolveMode()
	{
		// Only lengths 1 and 2 are tried as the shortest length. One-byte rules alone give
		// SingleByte, two-byte rules alone give DoubleByte, and any longer rule alongside gives
		// Mixed. When only three- or four-byte rules exist, or there are none, Mode becomes Mixed.
		for (int num = 1; num < 3; num++)
		{
			if (HasRulesOfLength(num))
			{
				if (HasLongerRule(num))
				{
					Mode = RuleSetBase.RuleMode.Mixed;
				}
				else if (num == 1)
				{
					Mode = RuleSetBase.RuleMode.SingleByte;
				}
				else
				{
					Mode = RuleSetBase.RuleMode.DoubleByte;
				}
				return;
			}
		}
		Mode = RuleSetBase.RuleMode.Mixed;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Obsolete("This API is not intended for direct use by users.", false)]
	protected bool MatchesAnyBytes<RangeType>(byte[] bytes, int length, IEnumerable<RangeType> ranges) where RangeType : IByteReader
	{
		foreach (RangeType item in ranges)
		{
			if (item.MatchesBytes(bytes, length))
			{
				return true;
			}
		}
		return false;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Obsolete("This API is not intended for direct use by users.", false)]
	protected bool MatchesAnyChars<RangeType>(char[] chars, int length, IEnumerable<RangeType> ranges) where RangeType : IByteReader
	{
		// Works like MatchesAnyBytes, but calls each range's char overload.
		foreach (RangeType item in ranges)
		{
			if (item.MatchesChars(chars, length))
			{
				return true;
			}
		}
		return false;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Obsolete("This API is not intended for direct use by users.", false)]
	protected bool MatchesAnyByte<RangeType>(byte value, IEnumerable<RangeType> ranges) where RangeType : IByteReader
	{
		// Tests the single byte against every range, which for TwoByteRange-based ranges checks
		// only the first position.
		foreach (RangeType item in ranges)
		{
			if (item.MatchesByte(value))
			{
				return true;
			}
		}
		return false;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Obsolete("This API is not intended for direct use by users.", false)]
	protected bool HasLongerRule(int length)
	{
		// Checks every length from length + 1 up to 4, so an argument of 4 or more always returns
		// false.
		for (int num = length + 1; num < 5; num++)
		{
			if (HasRulesOfLength(num))
			{
				return true;
			}
		}
		return false;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Obsolete("This API is not intended for direct use by users.", false)]
	protected virtual bool HasRulesOfLength(int length)
	{
		// This is virtual, so a subclass can redefine which lengths count as present; any length
		// outside 1 to 4 returns false.
		switch (length)
		{
		case 1:
			return OneByteRules.Count != 0;
		case 2:
			return TwoByteRules.Count != 0;
		case 3:
			return ThreeByteRules.Count != 0;
		case 4:
			return FourByteRules.Count != 0;
		default:
			return false;
		}
	}
}
