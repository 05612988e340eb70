/*
 * Groups several independent helpers: logging shortcuts over LogSinkBase, a four-slot table that
 * packs a flag and a value into longs, a start/end pair on a ResolutionException, a
 * delegate-backed subscribe call, text option defaults, a one-component gray color, a glyph
 * substitution step driven by joining position, and height measurement from glyph outlines. The
 * types do not call one another here. Inside ArabicJoiningShaper, the small joining predicates
 * feed the form tests used by Apply. GlyphMetrics4's two methods share one path: they use a style
 * value if it is non-zero, and otherwise measure a glyph outline.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Each method makes one LogSinkBase call at a fixed level, using a ValueTable3 entry and text from
/// StringDecoder2. The caller's argument, if any, goes in the args array. NoInlining stops the JIT
/// from inlining these wrappers, so each stays its own call frame.
/// </summary>
internal static class LoggerExtensions
{
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static void LogMessage(this LogSinkBase logger, string message)
	{
		// The message is passed as the single format argument, not as the text, and is logged at
		// Warning level.
		logger.Warning(ValueTable3.Entry11, StringDecoder2.GetString(1580451572), new object[1]
		{
			message
		});
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static void LogException(this LogSinkBase logger, Exception exception)
	{
		// Logged at Info, with the exception object as the only format argument.
		logger.Info(ValueTable3.Entry12, StringDecoder2.GetString(1580451494), new object[1]
		{
			exception
		});
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static void LogStart(this LogSinkBase logger)
	{
		logger.Info(ValueTable3.Entry16, StringDecoder2.GetString(1580450140), new object[0]);
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static void LogStop(this LogSinkBase logger)
	{
		logger.Info(ValueTable3.Entry15, StringDecoder2.GetString(1580450162), new object[0]);
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static void LogMessageDetail(this LogSinkBase logger, string message)
	{
		logger.Warning(ValueTable3.Entry13, StringDecoder2.GetString(1580450087), new object[1]
		{
			message
		});
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static void LogExceptionDetail(this LogSinkBase logger, Exception exception)
	{
		logger.Info(ValueTable3.Entry14, StringDecoder2.GetString(1580450263), new object[1]
		{
			exception
		});
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static void LogBegin(this LogSinkBase logger)
	{
		// LogBegin and LogEnd both log at Warning, with separate entries Entry100 and Entry101.
		logger.Warning(ValueTable3.Entry100, StringDecoder2.GetString(1580450200), new object[0]);
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static void LogEnd(this LogSinkBase logger)
	{
		logger.Warning(ValueTable3.Entry101, StringDecoder2.GetString(1580450232), new object[0]);
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static void LogReset(this LogSinkBase logger)
	{
		logger.Info(ValueTable3.Entry104, StringDecoder2.GetString(1580449901), new object[0]);
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static void LogFailure(this LogSinkBase logger, Exception exception)
	{
		logger.Info(ValueTable3.Entry102, StringDecoder2.GetString(1580449798), new object[1]
		{
			exception
		});
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static void LogFailure(this LogSinkBase logger, string message)
	{
		// Unlike the other overloads, the caller's string is the text itself. No decoded text is
		// added, and the args array is empty.
		logger.Info(ValueTable3.Entry102, message, new object[0]);
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static void LogFailureWithDetail(this LogSinkBase logger, Exception exception)
	{
		// Here the exception goes in its own parameter ahead of the text rather than inside the
		// args array.
		logger.Info(ValueTable3.Entry103, exception, StringDecoder2.GetString(1580449825), new object[0]);
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static void LogErrorDetail(this LogSinkBase logger, Exception exception)
	{
		logger.Info(ValueTable3.Entry201A, StringDecoder2.GetString(1580450008), new object[1]
		{
			exception
		});
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static void LogDebug(this LogSinkBase logger)
	{
		// LogDebug and LogTrace share Entry202 and the Fatal level; only the decoded text tells
		// them apart.
		logger.Fatal(ValueTable3.Entry202, StringDecoder2.GetString(1580450045), new object[0]);
	}

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static void LogTrace(this LogSinkBase logger)
	{
		logger.Fatal(ValueTable3.Entry202, StringDecoder2.GetString(1580449944), new object[0]);
	}
}
/// <summary>
/// Holds four ColorStop entries and four packed longs. In both, bit 32 (HighFlag, 2^32) acts as a
/// flag and the low 32 bits (LowMask) hold the value that reads return. Valid indices are 0 to 3;
/// any other index throws IndexOutOfRangeException from the array.
/// </summary>
internal sealed class ColorTable
{
	private ColorStop[] entries;

	private long[] packed;

	private static readonly long HighFlag = 4294967296L;

	private static readonly long LowMask = 4294967295L;

	public ColorTable()
	{
		entries = new ColorStop[4];
		packed = new long[4];
	}

	public int ReadEntryAt0(bool checkFlag)
	{
		return ReadEntry(0, checkFlag);
	}

	public int ReadEntryAt3(bool checkFlag)
	{
		return ReadEntry(3, checkFlag);
	}

	public int ReadEntryAt1(bool checkFlag)
	{
		return ReadEntry(1, checkFlag);
	}

	private int ReadEntry(int index, bool checkFlag)
	{
		// A slot never written reads as 0. With checkFlag set, an entry whose bit 32 is clear also
		// reads as 0. Example: cpab 4294967301 (flag plus 5) returns 5 either way, while cpab 5
		// returns 5 only when checkFlag is false.
		if (entries[index] == null || (checkFlag && (entries[index].cpab & HighFlag) == 0L))
		{
			return 0;
		}
		return (int)(entries[index].cpab & LowMask);
	}

	public static long WidenToLong(int value)
	{
		return value;
	}

	public int ReadPackedAt2(bool checkFlag)
	{
		return ReadPacked(2, checkFlag);
	}

	private int ReadPacked(int index, bool checkFlag)
	{
		// Returns the low 32 bits whatever checkFlag or bit 32 holds. Unwritten slots read 0 from
		// the array's initial state.
		return (int)(packed[index] & LowMask);
	}

	public int ReadPackedAt3(bool checkFlag)
	{
		return ReadPacked(3, checkFlag);
	}

	public int ReadPackedAt1(bool checkFlag)
	{
		return ReadPacked(1, checkFlag);
	}

	public int ReadPackedAt0(bool checkFlag)
	{
		return ReadPacked(0, checkFlag);
	}

	public int ReadEntryAt2(bool checkFlag)
	{
		return ReadEntry(2, checkFlag);
	}

	public void WriteEntry(int index, int first, int second, Color color)
	{
		entries[index] = new ColorStop(first, second, color);
	}

	public void WritePacked(int index, int value)
	{
		// ToPacked returns the int unchanged, so for a non-negative value the widened long has bit
		// 32 clear and the slot loses any earlier flag.
		packed[index] = ToPacked(value);
	}

	public void WritePackedHigh(int index, int value)
	{
		// Keeps the slot's existing bit 32 and puts value in the low bits. For example, packed
		// 4294967296 plus value 7 gives 4294967303, which ReadPacked returns as 7.
		packed[index] = value + (packed[index] & HighFlag);
	}

	public void WriteEntryValue(int index, int value)
	{
		// Applies the same flag-keeping update to the ColorStop's cpab. The slot must already hold
		// a ColorStop from WriteEntry; an unwritten slot is null and throws
		// NullReferenceException.
		entries[index].cpab = value + (entries[index].cpab & HighFlag);
	}

	private static int ToPacked(int value)
	{
		return value;
	}
}
/// <summary>
/// Carries a mutable start and end alongside the state passed to ResolutionException.
/// </summary>
internal sealed class IntRange3 : ResolutionException
{
	private int start;

	private int end;

	public IntRange3(int start, int end, ICounterState state)
		: base(state)
	{
		this.start = start;
		this.end = end;
	}

	public int GetStart()
	{
		return start;
	}

	public void SetStart(int value)
	{
		start = value;
	}

	public int GetEnd()
	{
		return end;
	}

	public void SetEnd(int value)
	{
		end = value;
	}

	public override string ToString()
	{
		// Builds the text from the ComputeResultCode value, start and end, placed between decoded
		// literal pieces. Values are read at call time, so changes made through the setters
		// appear.
		int code = ComputeResultCode();
		return StringDecoder2.GetString(1580708178) + code.ToString() + StringDecoder2.GetString(1580708100) + start.ToString() + StringDecoder2.GetString(1580709144) + end.ToString() + StringDecoder2.GetString(1580708116);
	}
}
internal static class SubscribeHelper
{
	/// <summary>
	/// Gets a delegate of the matching Func type from TypeRegistry7 with the int type argument,
	/// calls it once with the triple, and returns the IDisposable it produces.
	/// </summary>
	public static IDisposable Subscribe(Triple2<Node4, NodeFlagSource, Func<Node4, NodeFlagSource, INodeIterator2>> projectDelayedMessagesInto)
	{
		Func<Triple2<Node4, NodeFlagSource, Func<Node4, NodeFlagSource, INodeIterator2>>, IDisposable> subscriber = TypeRegistry7<Func<Triple2<Node4, NodeFlagSource, Func<Node4, NodeFlagSource, INodeIterator2>>, IDisposable>>.Get<int>();
		return subscriber(projectDelayedMessagesInto);
	}
}
/// <summary>
/// Plain option holder; only ThirdFlag and MaxWidth get non-default values, and the rest start as
/// false or 0.
/// </summary>
internal sealed class TextOptions
{
	public bool FirstFlag;

	public bool SecondFlag;

	public bool ThirdFlag;

	public bool FourthFlag;

	public int MaxWidth;

	public int ExtraValue;

	public TextOptions()
	{
		ThirdFlag = true;
		MaxWidth = 250;
	}
}
/// <summary>
/// One-component color value limited to 0..1 whose root space is DeviceGray.
/// </summary>
internal class GrayColor : ValueMapBase
{
	private static readonly double[] GrayLimits = new double[] { 0d, 1d };

	/// <summary>
	/// Shared instance created with gray 0.
	/// </summary>
	internal static GrayColor Default = new GrayColor(0d);

	public GrayColor()
	{
		SetValues(new double[1]);
	}

	public GrayColor(double d)
		: this()
	{
		SetGray(d);
	}

	public double GetGray()
	{
		return GetValues()[0];
	}

	public void SetGray(double d)
	{
		SetValueAt(d, 0);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	protected override double[] GetLimits()
	{
		return GrayLimits;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override ColorSpaceKind GetRoot()
	{
		return ColorSpaceKind.DeviceGray;
	}
}
/// <summary>
/// Replaces a glyph with a value from the sequence when the glyph's joining position matches the
/// form named by the render style: initial, medial, final or isolated.
/// </summary>
internal sealed class ArabicJoiningShaper : IBoundsCheck
{
	private readonly ValueSequence sequence;

	internal ArabicJoiningShaper(ValueSequence sequence, MessageBase message)
	{
		this.sequence = sequence;
	}

	public bool TryMatch(GlyphRunBuilder2 builder, ref int position)
	{
		// The glyph's depth is mapped through the owner's fzao. A result of -1 means no match, and
		// nothing changes.
		int num = sequence.GetOwner().fzao(builder.GetGlyph(position).GetDepth());
		if (num == -1)
		{
			return false;
		}
		return Apply(builder, ref position, num);
	}

	private static bool IsRightJoining(JoiningType type)
	{
		if (type != JoiningType.DUAL_JOINING)
		{
			return type == JoiningType.RIGHT_JOINING;
		}
		return true;
	}

	private static bool IsLeftJoining(JoiningType type)
	{
		if (type != JoiningType.DUAL_JOINING)
		{
			return type == JoiningType.LEFT_JOINING;
		}
		return true;
	}

	private static bool IsTransparent(JoiningType type)
	{
		return type == JoiningType.TRANSPARENT;
	}

	private static bool IsJoinCausing(JoiningType type)
	{
		return type == JoiningType.JOIN_CAUSING;
	}

	private static int FindPrevious(IList<ChunkHeader> glyphs, int index, out bool joinCausing)
	{
		joinCausing = false;
		// Walks backward past transparent glyphs. A join-causing glyph is not transparent, so the
		// flag is set only when the returned neighbour is itself join-causing.
		for (int num = index - 1; num >= 0; num--)
		{
			JoiningType type = glyphs[num].GetFormat();
			if (IsJoinCausing(type))
			{
				joinCausing = true;
			}
			if (!IsTransparent(type))
			{
				return num;
			}
		}
		return -1;
	}

	private static int FindNext(IList<ChunkHeader> glyphs, int index, out bool joinCausing)
	{
		joinCausing = false;
		int i = index + 1;
		for (int count = glyphs.Count; i < count; i++)
		{
			JoiningType type = glyphs[i].GetFormat();
			if (IsJoinCausing(type))
			{
				joinCausing = true;
			}
			if (!IsTransparent(type))
			{
				return i;
			}
		}
		return -1;
	}

	private static bool JoinsNext(IList<ChunkHeader> list, int index)
	{
		// In this code, left-joining means able to join the following glyph; DUAL_JOINING counts
		// as both sides.
		if (!IsLeftJoining(list[index].GetFormat()))
		{
			return false;
		}
		int num = FindNext(list, index, out bool joinCausing);
		if (num < 0)
		{
			return false;
		}
		// Example: with types DUAL, TRANSPARENT and RIGHT at indices 0 to 2, the search from index
		// 0 skips 1 and returns 2, and RIGHT joins, so the result is true. A JOIN_CAUSING
		// neighbour joins through the flag instead.
		if (IsRightJoining(list[num].GetFormat()))
		{
			return true;
		}
		if (joinCausing)
		{
			return true;
		}
		return false;
	}

	private static bool JoinsPrevious(IList<ChunkHeader> list, int index)
	{
		// Mirror of JoinsNext: the glyph must be right-joining, and the nearest non-transparent
		// glyph before it must be left-joining or join-causing.
		if (!IsRightJoining(list[index].GetFormat()))
		{
			return false;
		}
		int num = FindPrevious(list, index, out bool joinCausing);
		if (num < 0)
		{
			return false;
		}
		if (IsLeftJoining(list[num].GetFormat()))
		{
			return true;
		}
		if (joinCausing)
		{
			return true;
		}
		return false;
	}

	private static bool IsInitialForm(IList<ChunkHeader> glyphs, int index)
	{
		// The four form tests split the two join results: initial joins only the next glyph,
		// medial joins both, final joins only the previous, and isolated joins neither.
		bool flag = JoinsPrevious(glyphs, index);
		bool flag2 = JoinsNext(glyphs, index);
		return !flag && flag2;
	}

	private static bool IsMedialForm(IList<ChunkHeader> glyphs, int index)
	{
		bool flag = JoinsPrevious(glyphs, index);
		bool flag2 = JoinsNext(glyphs, index);
		return flag && flag2;
	}

	private static bool IsFinalForm(IList<ChunkHeader> glyphs, int index)
	{
		bool flag = JoinsPrevious(glyphs, index);
		bool flag2 = JoinsNext(glyphs, index);
		return flag && !flag2;
	}

	private static bool IsIsolatedForm(IList<ChunkHeader> glyphs, int index)
	{
		bool flag = JoinsPrevious(glyphs, index);
		bool flag2 = JoinsNext(glyphs, index);
		return !flag && !flag2;
	}

	private bool Apply(GlyphRunBuilder2 builder, ref int position, int index)
	{
		// Guards the GetValues lookup below. The exception text is a decoded format filled with
		// the sequence's kind name.
		if (index > sequence.GetValueCount() - 1)
		{
			throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1580480079), sequence.GetKindName()));
		}
		IList<ChunkHeader> list = builder.GetGlyphs();
		string style = builder.GetRenderStyle().bimt();
		bool matched = false;
		// Each decoded style name selects one form test. Any other style leaves both the glyph and
		// the position unchanged.
		if (style == StringDecoder2.GetString(1580479747))
		{
			matched = IsInitialForm(list, position);
		}
		else if (style == StringDecoder2.GetString(1580479758))
		{
			matched = IsMedialForm(list, position);
		}
		else if (style == StringDecoder2.GetString(1580479861))
		{
			matched = IsFinalForm(list, position);
		}
		else if (style == StringDecoder2.GetString(1580479840))
		{
			matched = IsIsolatedForm(list, position);
		}
		else
		{
			return false;
		}
		if (!matched)
		{
			return false;
		}
		ChunkHeader header = list[position];
		// The new header takes its first value from the sequence at index. It keeps format,
		// marker, tag, index and count from the old header and passes null for the node list.
		list[position] = new ChunkHeader((int)sequence.GetValues()[index], header.GetFormat(), header.GetMarker(), header.GetTag(), (List<ILayoutNode>)null, header.GetIndex(), header.GetCount());
		// Moving position forward by one lets the caller continue with the next glyph after a
		// substitution.
		position = position + 1;
		return true;
	}
}
internal sealed class GlyphMetrics4
{
	/// <summary>
	/// Returns the style's stem value when it is non-zero; otherwise it measures the outline of the
	/// glyph mapped from 'X' in a kerning table.
	/// </summary>
	public static int MeasureCapHeight(IDocumentStyle style)
	{
		int result = style.GetStemH();
		if (result != 0)
		{
			return result;
		}
		// The style must also implement IFontMetrics, or this cast throws InvalidCastException.
		ICodeTable table = ((IFontMetrics)style).CreateKerning(false);
		int num = table.__nf8a7b7892941c085d3cdadf4('X');
		if (num == -1)
		{
			return 0;
		}
		// The map entry must be a ScaledPathRenderer for this cast to succeed.
		ScaledPathRenderer renderer = (ScaledPathRenderer)table.GetMap()[num];
		int num2 = 0;
		int num3 = 0;
		using System.Collections.Generic.IEnumerator<RangeInfo> enumerator = renderer.GetPoints().GetEnumerator();
		int num4;
		// Tracks the smallest and largest GetMaxValue across the points. With no points, both stay
		// 0 and the result is 0.
		if (enumerator.MoveNext())
		{
			num4 = enumerator.Current.GetMaxValue();
			num2 = num4;
			num3 = num4;
			while (enumerator.MoveNext())
			{
				num4 = enumerator.Current.GetMaxValue();
				if (num4 > num3)
				{
					num3 = num4;
				}
				if (num4 < num2)
				{
					num2 = num4;
				}
			}
		}
		// Integer division truncates: values 0, 350 and 700 give (700 - 0) / 10 = 70.
		result = (num3 - num2) / 10;
		return result;
	}

	/// <summary>
	/// Follows the same path as MeasureCapHeight, but checks the style's flags value first and
	/// measures the glyph for 'x'.
	/// </summary>
	public static int MeasureXHeight(IDocumentStyle style)
	{
		int result = style.GetFlags();
		if (result != 0)
		{
			return result;
		}
		ICodeTable table = ((IFontMetrics)style).CreateKerning(false);
		int num = table.__nf8a7b7892941c085d3cdadf4('x');
		if (num == -1)
		{
			return 0;
		}
		ScaledPathRenderer renderer = (ScaledPathRenderer)table.GetMap()[num];
		int num2 = 0;
		int num3 = 0;
		using System.Collections.Generic.IEnumerator<RangeInfo> enumerator = renderer.GetPoints().GetEnumerator();
		int num4;
		if (enumerator.MoveNext())
		{
			num4 = enumerator.Current.GetMaxValue();
			num2 = num4;
			num3 = num4;
			while (enumerator.MoveNext())
			{
				num4 = enumerator.Current.GetMaxValue();
				if (num4 > num3)
				{
					num3 = num4;
				}
				if (num4 < num2)
				{
					num2 = num4;
				}
			}
		}
		// A single point makes the largest and smallest values equal, so the result is 0.
		result = (num3 - num2) / 10;
		return result;
	}
}
