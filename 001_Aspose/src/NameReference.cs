/*
 * Wraps text in one of four INameProvider types chosen by a numeric kind. Wrap converts other
 * content by trying each type in turn.
 */
using System;
internal sealed class NameReference : WritableContent, IAsn1Choice
{
	internal readonly int FormatKind;

	internal readonly INameProvider Source;

	public NameReference(int kind, string text)
	{
		// Text longer than 200 characters is cut to its first 200. Null text throws when Length is
		// read.
		if (text.Length > 200)
		{
			text = text.Substring(0, 200);
		}
		FormatKind = kind;
		switch (kind)
		{
		// Kinds 0, 1 and 3 pick their own types; kind 2 and any other value use ByteString.
		case 0:
			Source = new GroupInfo(text);
			break;
		case 2:
			Source = new ByteString(text);
			break;
		case 3:
			Source = new cqq(text);
			break;
		case 1:
			Source = new jkt(text);
			break;
		default:
			Source = new ByteString(text);
			break;
		}
	}

	public NameReference(string text)
	{
		if (text.Length > 200)
		{
			text = text.Substring(0, 200);
		}
		FormatKind = 2;
		Source = new ByteString(text);
	}

	public NameReference(INameProvider source)
	{
		// FormatKind stays 0 here, whatever the provider's type.
		Source = source;
	}

	public static NameReference Wrap(WritableContent c)
	{
		if (c == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301731208));
		}
		if (c is NameReference)
		{
			return (NameReference)c;
		}
		// Tries GroupInfo, cqq, jkt and then ByteString, and the first non-null result wins.
		// Returns null if none match.
		StringValueBase value = FindValue(c);
		if (value != null)
		{
			return new NameReference((INameProvider)value);
		}
		return null;
	}

	private static StringValueBase FindValue(WritableContent c)
	{
		StringValueBase value = GroupInfo.GetOptional(c);
		if (value == null)
		{
			value = cqq.ahak(c);
			if (value == null)
			{
				value = jkt.btob(c);
				if (value == null)
				{
					value = ByteString.AsByteString(c);
				}
			}
		}
		return value;
	}

	public override BinaryObject Open()
	{
		// Throws InvalidCastException if the provider is not a BinaryObject.
		return (BinaryObject)Source;
	}

	public string GetDescription()
	{
		return Source.Name();
	}
}
