/*
 * Tracks which character codes up to MaxChar belong to a font's character set and writes that set
 * out as a dictionary entry. AddCharacters or ResetRange fill a membership table indexed by code
 * and set the first and last codes of the range. WriteAttributes then builds a width list from
 * that table and wraps it in a new node. Render calls WriteAttributes before rendering that node,
 * so SetMembership and SetRanges must be called before Render.
 */
using System.Text;

internal abstract class CharacterSetBase : GlyphLayoutBase
{
	private bool[] membership;

	private char rangeStart;

	private char rangeEnd;

	private AttributeWriter2 ranges;

	private NamedNode6 unicodeSet;

	internal abstract string DescribeKind();

	internal static int MaxChar = 255;

	/// <summary>
	/// Codes above MaxChar are skipped, and the bounds only widen: with a range of 'C'..'C', adding
	/// "BD" gives 'B'..'D'.
	/// </summary>
	internal virtual void AddCharacters(string text)
	{
		for (int i = 0; i < text.Length; i++)
		{
			char ch = text[i];
			if (ch > MaxChar)
			{
				continue;
			}
			GetMembership()[ch] = true;
			if (ch < GetRangeStart())
			{
				SetRangeStart(ch);
			}
			if (ch > GetRangeEnd())
			{
				SetRangeEnd(ch);
			}
		}
	}

	public override void Render(StreamTableWriter writer)
	{
		WriteAttributes(writer);
		unicodeSet.Render(writer);
		ranges.Render(writer);
	}

	/// <summary>
	/// Marks every code from 0 to MaxChar as a member, so the membership array needs at least
	/// MaxChar + 1 entries.
	/// </summary>
	internal virtual void ResetRange()
	{
		rangeStart = '\0';
		rangeEnd = (char)MaxChar;
		for (int i = 0; i <= rangeEnd; i++)
		{
			membership[i] = true;
		}
	}

	/// <summary>
	/// For each code in the range, writes the scaled right bound from the default measurer for a
	/// member and 0 for a non-member, space-separated inside brackets: members 'A' and 'C' of range
	/// 'A'..'C' give "[wA 0 wC]".
	/// </summary>
	internal string ToPatternString()
	{
		StringBuilder builder = StringBuilderPool.Rent();
		builder.Append('[');
		for (char ch = rangeStart; ch <= rangeEnd; ch++)
		{
			if (membership[ch])
			{
				IDimensions2 bounds = MathUtil.GetDefault().GetBounds(ch);
				builder.Append(ToScaledUnits(bounds.GetRight()));
			}
			else
			{
				builder.Append('0');
			}
			if (ch < rangeEnd)
			{
				builder.Append(' ');
			}
		}
		builder.Append(']');
		string result = builder.ToString();
		StringBuilderPool.Return(builder);
		return result;
	}

	protected void WriteAttributes(StreamTableWriter writer)
	{
		writer.WriteNode(this);
		writer.WriteBeginEntry();
		writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580293411));
		writer.WriteNameValue(StringDecoder2.GetString(1580293431), DescribeKind());
		writer.WriteNameValue(StringDecoder2.GetString(1580293572), string.Format(StringDecoder2.GetString(1580293588), FontName));
		writer.WriteNameInteger(StringDecoder2.GetString(1580293949), GetRangeStart());
		writer.WriteNameInteger(StringDecoder2.GetString(1580294092), GetRangeEnd());
		SetUnicodeSet(new NamedNode6(layoutHost, ToPatternString()));
		writer.WriteNameValue(StringDecoder2.GetString(1580294108), GetUnicodeSet().GetIdentifier());
		writer.WriteNameValue(StringDecoder2.GetString(1580293514), GetRanges().GetIdentifier());
		writer.WriteNameValue(StringDecoder2.GetString(1580294098), StringDecoder2.GetString(1580294114));
		writer.WriteEndArray();
		writer.WriteEnd();
	}

	protected bool[] GetMembership()
	{
		return membership;
	}

	protected void SetMembership(bool[] value)
	{
		membership = value;
	}

	protected char GetRangeStart()
	{
		return rangeStart;
	}

	protected void SetRangeStart(char value)
	{
		rangeStart = value;
	}

	protected char GetRangeEnd()
	{
		return rangeEnd;
	}

	protected void SetRangeEnd(char value)
	{
		rangeEnd = value;
	}

	protected NamedNode6 GetUnicodeSet()
	{
		return unicodeSet;
	}

	protected void SetUnicodeSet(NamedNode6 value)
	{
		unicodeSet = value;
	}

	protected AttributeWriter2 GetRanges()
	{
		return ranges;
	}

	protected void SetRanges(AttributeWriter2 value)
	{
		ranges = value;
	}
}
