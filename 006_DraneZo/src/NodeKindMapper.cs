/// <summary>
/// Converts between sixteen text names and IConfiguration values 0 to 15. ParseKind and
/// KindToString use the same decoded string for each value, so each value and its name map to each
/// other in both directions. ParseKind narrows the candidates by length and one character before it
/// compares the whole text.
/// </summary>
internal sealed class NodeKindMapper
{
	public static IConfiguration ParseKind(string text)
	{
		if (text != null)
		{
			// Length selects the group. Seven characters are split by the last character, '1' to
			// '6', into values 4 to 9. Three characters are split by the first character into
			// pairs: d gives 0 or 2, l gives 1 or 3, t gives 12 or 13, and b gives 14 or 15. Eight
			// characters give 11 and five give 10. For example, a seven-character text ending in
			// '3' is compared only with the string for 6.
			switch (text.Length)
			{
			case 7:
				switch (text[6])
				{
				case '1':
					if (text == StringDecoder2.GetString(1580867459))
					{
						return (IConfiguration)4;
					}
					break;
				case '2':
					if (text == StringDecoder2.GetString(1580867473))
					{
						return (IConfiguration)5;
					}
					break;
				case '3':
					if (text == StringDecoder2.GetString(1580867495))
					{
						return (IConfiguration)6;
					}
					break;
				case '4':
					if (text == StringDecoder2.GetString(1580867509))
					{
						return (IConfiguration)7;
					}
					break;
				case '5':
					if (text == StringDecoder2.GetString(1580867147))
					{
						return (IConfiguration)8;
					}
					break;
				case '6':
					if (text == StringDecoder2.GetString(1580867161))
					{
						return (IConfiguration)9;
					}
					break;
				}
				break;
			case 3:
				switch (text[0])
				{
				case 'd':
					if (text == StringDecoder2.GetString(1580867183))
					{
						return (IConfiguration)0;
					}
					if (text == StringDecoder2.GetString(1580867169))
					{
						return (IConfiguration)2;
					}
					break;
				case 'l':
					if (text == StringDecoder2.GetString(1580867195))
					{
						return (IConfiguration)1;
					}
					if (text == StringDecoder2.GetString(1580867085))
					{
						return (IConfiguration)3;
					}
					break;
				case 't':
					if (text == StringDecoder2.GetString(1580867079))
					{
						return (IConfiguration)12;
					}
					if (text == StringDecoder2.GetString(1580867097))
					{
						return (IConfiguration)13;
					}
					break;
				case 'b':
					if (text == StringDecoder2.GetString(1580867091))
					{
						return (IConfiguration)14;
					}
					if (text == StringDecoder2.GetString(1580867109))
					{
						return (IConfiguration)15;
					}
					break;
				}
				break;
			case 8:
				if (text == StringDecoder2.GetString(1580867135))
				{
					return (IConfiguration)11;
				}
				break;
			case 5:
				if (text == StringDecoder2.GetString(1580867276))
				{
					return (IConfiguration)10;
				}
				break;
			}
		}
		// Null, an unlisted length and any failed comparison all end here, so an unknown name
		// yields the same value 0 as the first 'd' name.
		return (IConfiguration)0;
	}

	public static string KindToString(IConfiguration kind)
	{
		switch (kind)
		{
		case (IConfiguration)4:
			return StringDecoder2.GetString(1580867459);
		case (IConfiguration)5:
			return StringDecoder2.GetString(1580867473);
		case (IConfiguration)6:
			return StringDecoder2.GetString(1580867495);
		case (IConfiguration)7:
			return StringDecoder2.GetString(1580867509);
		case (IConfiguration)8:
			return StringDecoder2.GetString(1580867147);
		case (IConfiguration)9:
			return StringDecoder2.GetString(1580867161);
		case (IConfiguration)0:
			return StringDecoder2.GetString(1580867183);
		case (IConfiguration)2:
			return StringDecoder2.GetString(1580867169);
		case (IConfiguration)11:
			return StringDecoder2.GetString(1580867135);
		case (IConfiguration)10:
			return StringDecoder2.GetString(1580867276);
		case (IConfiguration)1:
			return StringDecoder2.GetString(1580867195);
		case (IConfiguration)3:
			return StringDecoder2.GetString(1580867085);
		case (IConfiguration)12:
			return StringDecoder2.GetString(1580867079);
		case (IConfiguration)13:
			return StringDecoder2.GetString(1580867097);
		case (IConfiguration)14:
			return StringDecoder2.GetString(1580867091);
		case (IConfiguration)15:
			return StringDecoder2.GetString(1580867109);
		// A value outside 0 to 15 has no name and raises ArgumentOutOfRangeException rather than
		// falling back to a default.
		default:
			throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1580867264));
		}
	}
}
