/*
 * ASN.1 structure of three keys that encodes as a DER sequence and prints as an indented text
 * dump. It is built either directly from the three values or by the static factories from parsed
 * ASN.1 input. FromObject returns null for null input and returns an existing RuleContext
 * unchanged.
 */
using System.Text;

internal sealed partial class RuleContext : WritableContent
{
	private readonly TaggedValue3 primaryKey;

	private readonly FormatWrapper secondaryKey;

	private readonly ElementCollection3 tertiaryKey;

	public RuleContext(TaggedValue3 c, FormatWrapper e, ElementCollection3 g)
	{
		primaryKey = c;
		secondaryKey = e;
		tertiaryKey = g;
	}

	public static RuleContext FromObject(object c)
	{
		if (c == null)
		{
			return null;
		}
		if (c is RuleContext result)
		{
			return result;
		}
		return new RuleContext(Asn1Collection.FromObject(c));
	}

	public static RuleContext FromEncoded(CellRangeExpression c, bool e)
	{
		return new RuleContext(Asn1Collection.FromStream(c, e));
	}

	public static RuleContext FromEncodedStrict(CellRangeExpression c, bool e)
	{
		return new RuleContext(Asn1Collection.FromStreamOptional(c, e));
	}

	public TaggedValue3 GetPrimaryKey()
	{
		return primaryKey;
	}

	public FormatWrapper GetSecondaryKey()
	{
		return secondaryKey;
	}

	public ElementCollection3 GetTertiaryKey()
	{
		return tertiaryKey;
	}

	public override BinaryObject Open()
	{
		// Room for the three elements; each is added with its index 0, 1 or 2, the first call
		// passing true and the other two false.
		Asn1Vector vector = new Asn1Vector(3);
		vector.aguv(true, 0, primaryKey);
		vector.aguv(false, 1, secondaryKey);
		vector.aguv(false, 2, tertiaryKey);
		return new DerSequence(vector);
	}

	public override string ToString()
	{
		// Output is a header line, then one two-line block per non-null key in primary, secondary,
		// tertiary order, then a closing line.
		StringBuilder stringBuilder = new StringBuilder(StringTable.xjd(-301731233));
		stringBuilder.AppendLine();
		if (primaryKey != null)
		{
			this.AppendField(stringBuilder, StringTable.xjd(-301731260), primaryKey.ToString());
		}
		if (secondaryKey != null)
		{
			this.AppendField(stringBuilder, StringTable.xjd(-301730900), secondaryKey.ToString());
		}
		if (tertiaryKey != null)
		{
			this.AppendField(stringBuilder, StringTable.xjd(-301730914), tertiaryKey.ToString());
		}
		stringBuilder.AppendLine(StringTable.xjd(-301353972));
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Writes the indent, the label and a suffix on one line, then the value on the next line
	/// indented twice.
	/// </summary>
	private void AppendField(StringBuilder c, string e, string g)
	{
		string text = StringTable.xjd(-301354186);
		c.Append(text);
		c.Append(e);
		c.AppendLine(StringTable.xjd(-301351153));
		c.Append(text);
		c.Append(text);
		c.Append(g);
		c.AppendLine();
	}
}
