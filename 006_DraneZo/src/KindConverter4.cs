using System;

internal static class KindConverter4
{
	public static string KindToText(EntryKind2 kind)
	{
		return kind switch
		{
			EntryKind2.None => StringDecoder2.GetString(1580410519), 
			EntryKind2.Square => StringDecoder2.GetString(1580410535), 
			EntryKind2.ZeroSquare => StringDecoder2.GetString(1580454837), 
			EntryKind2.Sphere => StringDecoder2.GetString(1580410549), 
			EntryKind2.Anchor => StringDecoder2.GetString(1580409162), 
			EntryKind2.RectangleX => StringDecoder2.GetString(1580409179), 
			EntryKind2.Object => StringDecoder2.GetString(1580429502), 
			_ => throw new ArgumentException(StringDecoder2.GetString(1580446610)), 
		};
	}

	/// <summary>
	/// The switch on length only pre-filters the candidates; each match still compares the full
	/// string, and 11 or 12 always fail.
	/// </summary>
	public static bool TryParseKind(string text, out EntryKind2 kind)
	{
		if (text != null)
		{
			switch (text.Length)
			{
			case 9:
				if (text == StringDecoder2.GetString(1580410519))
				{
					kind = EntryKind2.None;
					return true;
				}
				break;
			case 7:
				if (text == StringDecoder2.GetString(1580410535))
				{
					kind = EntryKind2.Square;
					return true;
				}
				break;
			case 10:
				if (text == StringDecoder2.GetString(1580454837))
				{
					kind = EntryKind2.ZeroSquare;
					return true;
				}
				break;
			case 8:
			{
				// Three keys share length 8 and are told apart by their first character before the
				// full compare.
				char c = text[0];
				if (c == 'a')
				{
					if (text == StringDecoder2.GetString(1580409162))
					{
						kind = EntryKind2.Anchor;
						return true;
					}
					break;
				}
				if (c != 'o')
				{
					if (c == 's')
					{
						if (text == StringDecoder2.GetString(1580410549))
						{
							kind = EntryKind2.Sphere;
							return true;
						}
						break;
					}
				}
				else if (text == StringDecoder2.GetString(1580429502))
				{
					kind = EntryKind2.Object;
					return true;
				}
				break;
			}
			case 13:
				if (text == StringDecoder2.GetString(1580409179))
				{
					kind = EntryKind2.RectangleX;
					return true;
				}
				break;
			case 11:
			case 12:
				break;
			}
		}
		kind = EntryKind2.None;
		return false;
	}

	/// <summary>
	/// Lowers the text and reuses the exact parser, so its keys must be lower case; a null text
	/// throws.
	/// </summary>
	public static bool TryParseKindIgnoreCase(string text, out EntryKind2 kind)
	{
		return TryParseKind(text.ToLower(), out kind);
	}
}
