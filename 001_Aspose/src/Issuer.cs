/*
 * A tagged choice that pairs a tag number with one content value. Parse returns an existing Issuer
 * unchanged. Otherwise it reads a CellRangeExpression whose Columns() value serves both as the tag
 * and as the selector of the inner parser, and it returns null when nothing fits. Open re-wraps
 * the tag and value in a TaggedObject.
 */
using System;

internal sealed class Issuer : WritableContent, IAsn1Choice
{
	private readonly int tag;

	private readonly WritableContent value;

	private Issuer(int tagNumber, WritableContent content)
	{
		tag = tagNumber;
		value = content ?? throw new ArgumentNullException(StringTable.xjd(-301983068));
	}

	public Issuer()
		: this(0, ByteBufferFactory.Instance)
	{
	}

	public Issuer(AgreementParameters content)
		: this(1, content)
	{
	}

	public Issuer(int tagNumber, ReferenceWrapper reference)
		: this(tagNumber, (WritableContent)reference)
	{
	}

	public static Issuer Parse(WritableContent content)
	{
		if (content == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301983087));
		}
		if (content is Issuer result)
		{
			return result;
		}
		if (CellRangeExpression.FromSourceStrict(content) is CellRangeExpression expression)
		{
			WritableContent inner = ParseContent(expression);
			if (inner != null)
			{
				return new Issuer(expression.Columns(), inner);
			}
		}
		return null;
	}

	/// <summary>
	/// This only applies when IsAllRows() is true: 0 and 1 each use their own parser, and 2 and 3
	/// share one. Any other value, or a false IsAllRows(), gives null.
	/// </summary>
	private static WritableContent ParseContent(CellRangeExpression expression)
	{
		if (expression.IsAllRows())
		{
			switch (expression.Columns())
			{
			case 0:
				return JvfSource.bvgp(expression, false);
			case 1:
				return AgreementParameters.FromAlternateSource(expression, false);
			case 2:
			case 3:
				return ReferenceWrapper.ywe(expression, true);
			}
		}
		return null;
	}

	public int TagNumber()
	{
		return tag;
	}

	public WritableContent GetValue()
	{
		return value;
	}

	public override BinaryObject Open()
	{
		return new TaggedObject(false, tag, value);
	}
}
