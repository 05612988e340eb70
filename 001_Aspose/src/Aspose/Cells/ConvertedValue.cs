/*
 * Represents a formatted text run. Its int flags pack a format code, a 24-bit color and a high
 * flag bit. Private subclasses hold runs backed by a char array, a single char, a string, or a
 * char array with one, two or many packed indexes. The Create overloads pick the smallest subclass
 * that fits the input, and fall back to the bare base class when there is no text. The static
 * helpers at the bottom build and read packed index values: bits 0–14 hold the index, bit 15 marks
 * an end entry, and the top 16 bits hold a character.
 */
using System;
using System.Drawing;
using System.Text;
namespace Aspose.Cells;
internal class ConvertedValue
{
	private sealed class CharArrayRun : ConvertedValue
	{
		private readonly char[] chars;

		internal CharArrayRun(char[] chars, int flags)
			: base(flags)
		{
			this.chars = chars;
		}

		internal CharArrayRun(FormatFlags format, int flags, char[] chars)
			: base(format, flags)
		{
			this.chars = chars;
		}
	}

	private sealed class IndexedCharRun : AbstractCharRun
	{
		private readonly int index;

		internal IndexedCharRun(char[] chars, int index, int flags)
			: base(chars, flags)
		{
			this.index = index;
		}

		internal IndexedCharRun(FormatFlags format, int flags, char[] chars, int index)
			: base(format, flags, chars)
		{
			this.index = index;
		}
	}

	/// <summary>
	/// Base for runs that pair a char array with packed index data. Its abstract lookup and copy
	/// members leave each subclass to define how positions map onto its indexes.
	/// </summary>
	private abstract class AbstractCharRun : ConvertedValue
	{
		protected readonly char[] chars;

		protected AbstractCharRun(char[] chars, int flags)
			: base(flags)
		{
			this.chars = chars;
		}

		protected AbstractCharRun(FormatFlags format, int flags, char[] chars)
			: base(format, flags)
		{
			this.chars = chars;
		}

		internal abstract int GetRunIndex(int position);

		internal abstract void CopyIndexes(int[] target, int offset);

		internal abstract void CopyIndexes(int start, int[] target, int offset, int count);
	}

	private sealed class IndexArrayRun : AbstractCharRun
	{
		private readonly int[] indexes;

		internal IndexArrayRun(char[] chars, int[] indexes, int flags)
			: base(chars, flags)
		{
			this.indexes = indexes;
		}

		internal IndexArrayRun(FormatFlags format, int flags, char[] chars, int[] indexes)
			: base(format, flags, chars)
		{
			this.indexes = indexes;
		}
	}

	private sealed class CharTokenRun : ConvertedValue
	{
		private readonly char character;

		internal CharTokenRun(FormatFlags format, int flags, char character)
			: base(format, flags)
		{
			this.character = character;
		}
	}

	private sealed class StringRun : ConvertedValue
	{
		private readonly string text;

		internal StringRun(string text, int flags)
			: base(flags)
		{
			this.text = text;
		}

		internal StringRun(FormatFlags format, int flags, string text)
			: base(format, flags)
		{
			this.text = text;
		}
	}

	private sealed class DoubleIndexRun : AbstractCharRun
	{
		private readonly int firstIndex;

		private readonly int secondIndex;

		internal DoubleIndexRun(char[] chars, int firstIndex, int secondIndex, int flags)
			: base(chars, flags)
		{
			this.firstIndex = firstIndex;
			this.secondIndex = secondIndex;
		}

		internal DoubleIndexRun(FormatFlags format, int flags, char[] chars, int firstIndex, int secondIndex)
			: base(format, flags, chars)
		{
			this.firstIndex = firstIndex;
			this.secondIndex = secondIndex;
		}
	}

	/// <summary>
	/// Bits 0–2 are the format read by GetFormat, bits 4–27 are the RGB color read by GetColor, and
	/// the sign bit is the flag tested by HasHighFlag.
	/// </summary>
	protected readonly int flags;

	private static readonly char[] EmptyChars = new char[0];

	protected ConvertedValue(int flags)
	{
		this.flags = flags;
	}

	/// <summary>
	/// The format is ORed into flags rather than replacing bits already there, so a format bit
	/// already set in flags stays set.
	/// </summary>
	protected ConvertedValue(FormatFlags format, int flags)
	{
		this.flags = flags | (int)format;
	}

	public static ConvertedValue Create(FormatFlags format, int flags, char character)
	{
		return new CharTokenRun(format, flags, character);
	}

	public static ConvertedValue Create(FormatFlags format, int flags)
	{
		return new ConvertedValue(format, flags);
	}

	/// <summary>
	/// A null or empty array yields a plain ConvertedValue that carries only the flags.
	/// </summary>
	public static ConvertedValue Create(FormatFlags format, int flags, char[] chars)
	{
		if (chars == null || chars.Length < 1)
		{
			return new ConvertedValue(format, flags);
		}
		return new CharArrayRun(format, flags, chars);
	}

	public static ConvertedValue Create(FormatFlags format, int flags, string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return new ConvertedValue(format, flags);
		}
		return new StringRun(format, flags, text);
	}

	/// <summary>
	/// Unlike the overloads above, a null or empty array still gives an indexed run, with the
	/// shared empty array in place of the text.
	/// </summary>
	public static ConvertedValue Create(FormatFlags format, int flags, char[] chars, int index)
	{
		if (chars == null || chars.Length < 1)
		{
			chars = EmptyChars;
		}
		return new IndexedCharRun(format, flags, chars, index);
	}

	/// <summary>
	/// Chooses the run type by the number of indexes and how many of them carry the end flag (bit
	/// 15). A null list falls back to the char-array overload, and one index gives an
	/// IndexedCharRun. With two indexes that both carry the end flag, only the second is kept.
	/// </summary>
	public static ConvertedValue Create(FormatFlags format, int flags, char[] chars, int[] indexes)
	{
		if (indexes == null)
		{
			return Create(format, flags, chars);
		}
		if (indexes.Length == 1)
		{
			if (chars == null || chars.Length < 1)
			{
				chars = EmptyChars;
			}
			return new IndexedCharRun(format, flags, chars, indexes[0]);
		}
		if (indexes.Length == 2)
		{
			if (IsEndFlag(indexes[0]) && IsEndFlag(indexes[1]))
			{
				if (chars == null || chars.Length < 1)
				{
					chars = EmptyChars;
				}
				return new IndexedCharRun(format, flags, chars, indexes[1]);
			}
			if (chars == null || chars.Length < 1)
			{
				chars = EmptyChars;
			}
			return new DoubleIndexRun(format, flags, chars, indexes[0], indexes[1]);
		}
		// Counts the end-flagged entries to decide whether the list can be shortened.
		int num = 0;
		foreach (int value in indexes)
		{
			if (IsEndFlag(value))
			{
				num++;
			}
		}
		// When every entry is end-flagged, only the last one is kept.
		if (indexes.Length == num && num > 0)
		{
			if (chars == null || chars.Length < 1)
			{
				chars = EmptyChars;
			}
			return new IndexedCharRun(format, flags, chars, indexes[indexes.Length - 1]);
		}
		// With at most one end-flagged entry, the list is kept whole.
		if (num < 2)
		{
			if (chars == null || chars.Length < 1)
			{
				chars = EmptyChars;
			}
			return new IndexArrayRun(format, flags, chars, indexes);
		}
		// Two or more end entries collapse to the last one while scanning backwards. For example,
		// [a, E1, b, E2] gives a length of 4 - 2 + 1 = 3: E2 is kept, E1 is skipped, and the
		// result is [a, b, E2]. For [E1, a, E2] the result [a, E2] has length 2 and becomes a
		// DoubleIndexRun.
		int[] array = new int[indexes.Length - num + 1];
		int num2 = array.Length - 1;
		bool flag = false;
		for (int num3 = indexes.Length - 1; num3 > -1; num3--)
		{
			if (IsEndFlag(indexes[num3]))
			{
				if (flag)
				{
					continue;
				}
				flag = true;
			}
			array[num2--] = indexes[num3];
		}
		if (array.Length == 2)
		{
			if (chars == null || chars.Length < 1)
			{
				chars = EmptyChars;
			}
			return new DoubleIndexRun(format, flags, chars, array[0], array[1]);
		}
		if (chars == null || chars.Length < 1)
		{
			chars = EmptyChars;
		}
		return new IndexArrayRun(format, flags, chars, array);
	}

	public FormatFlags GetFormat()
	{
		return (FormatFlags)(flags & 7);
	}

	public bool HasHighFlag()
	{
		return (flags & int.MinValue) != 0;
	}

	/// <summary>
	/// Shifts bits 4–27 down to RGB and forces full alpha, so flags of 0x0FF00000 give 0xFFFF0000,
	/// which is opaque red.
	/// </summary>
	public Color GetColor()
	{
		return Color.FromArgb(-16777216 | ((flags & 0xFFFFFF0) >> 4));
	}

	public virtual bool IsBold()
	{
		return true;
	}

	public virtual bool IsItalic()
	{
		return true;
	}

	public virtual int GetLength()
	{
		return 0;
	}

	public virtual char[] GetChars()
	{
		return EmptyChars;
	}

	public virtual string GetText()
	{
		return string.Empty;
	}

	/// <summary>
	/// With no runs, the plain text is returned. Otherwise the characters from GetChars(start,
	/// keepEnd) become the string, and an empty result gives string.Empty.
	/// </summary>
	public string GetText(int start, bool keepEnd)
	{
		if (GetRunCount() < 1)
		{
			return GetText();
		}
		char[] array = GetChars(start, keepEnd);
		if (array.Length < 1)
		{
			return string.Empty;
		}
		return new string(array);
	}

	public virtual char[] GetChars(int start, bool keepEnd)
	{
		return EmptyChars;
	}

	public virtual int GetStartIndex()
	{
		return -1;
	}

	public virtual int GetRunCount()
	{
		return 0;
	}

	public virtual bool HasIndexAt(int position)
	{
		return false;
	}

	public virtual int GetIndexAt(int position)
	{
		return 0;
	}

	public virtual char GetCharAt(int position)
	{
		return '\0';
	}

	protected virtual void CopyTo(char[] target, int offset)
	{
	}

	internal virtual bool TryCopyTo(char[] target, int offset, bool keepEnd)
	{
		return false;
	}

	internal virtual void AppendTo(StringBuilder builder)
	{
	}

	internal virtual void AppendTo(StringBuilder builder, int start, int count)
	{
	}

	internal virtual ConvertedValue ReplaceText(string text)
	{
		return new StringRun(text, flags);
	}

	internal virtual ConvertedValue InsertText(string text)
	{
		return new StringRun(text, flags);
	}

	/// <summary>
	/// Returns other when it already carries the requested format. When other holds no characters
	/// and no runs, the result is this if its format matches, or else a new base value with the
	/// format applied to this value's flags. Any other case passes to other.CombineReverse with the
	/// two roles swapped.
	/// </summary>
	internal virtual ConvertedValue Combine(ConvertedValue other, FormatFlags format)
	{
		if (other.GetFormat() == format)
		{
			return other;
		}
		if (other.GetLength() == 0 && other.GetRunCount() == 0)
		{
			if (this.GetFormat() == format)
			{
				return this;
			}
			return new ConvertedValue(ApplyFormat(flags, format));
		}
		return other.CombineReverse(this, format);
	}

	/// <summary>
	/// Makes the same checks as Combine with the roles reversed, and passes any remaining case back
	/// to other.Combine.
	/// </summary>
	internal virtual ConvertedValue CombineReverse(ConvertedValue other, FormatFlags format)
	{
		if (other.GetFormat() == format)
		{
			return other;
		}
		if (other.GetLength() == 0 && other.GetRunCount() == 0)
		{
			if (this.GetFormat() == format)
			{
				return this;
			}
			return new ConvertedValue(ApplyFormat(flags, format));
		}
		return other.Combine(this, format);
	}

	/// <summary>
	/// Clears the low four bits before ORing in the format, so 0x123 with format 2 becomes 0x122.
	/// The color and the high flag are kept.
	/// </summary>
	internal static int ApplyFormat(int value, FormatFlags format)
	{
		return (value & -16) | (int)format;
	}

	internal static bool IsEndFlag(int value)
	{
		return (value & 0x8000) != 0;
	}

	internal static char GetCharPart(int value)
	{
		return (char)(value >> 16);
	}

	internal static int GetIndexValue(int value)
	{
		return value & 0x7FFF;
	}

	internal static int AddOffset(int value, int offset)
	{
		return value + offset;
	}

	/// <summary>
	/// Replaces bits 0–14 and keeps the end flag and the character. The index must fit in 15 bits,
	/// because a larger value reaches the end flag and character bits.
	/// </summary>
	internal static int SetIndexValue(int value, int index)
	{
		return (value & -32768) | index;
	}

	internal static int SetCharPart(int value, char character)
	{
		return (value & 0xFFFF) | (character << 16);
	}

	/// <summary>
	/// With isEnd true, index 5 and character 'A' (0x41), the result is 0x00418005.
	/// </summary>
	internal static int PackIndex(bool isEnd, int index, char character)
	{
		int num = character << 16;
		if (isEnd)
		{
			num |= 32768;
		}
		return num | index;
	}

	/// <summary>
	/// The result holds chars followed by the value's own characters, which CopyTo writes starting
	/// right after them.
	/// </summary>
	internal static char[] Concat(char[] chars, ConvertedValue value)
	{
		char[] array = new char[chars.Length + value.GetLength()];
		Array.Copy(chars, 0, array, 0, chars.Length);
		value.CopyTo(array, chars.Length);
		return array;
	}
}
