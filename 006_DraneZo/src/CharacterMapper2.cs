/*
 * Translates between character codes and characters through a CodeMap2 supplied by the host's
 * parser. Decoding takes the first unit mapped to a code. Encoding looks up the codes for a
 * character and, when there are none, retries with a ligature spelled out as its component
 * letters.
 */
using System.Collections.Generic;

internal class CharacterMapper2 : TextEncoding
{
	protected CodeMap2 codeMap;

	public CharacterMapper2(ChartHost host)
	{
		Table = host;
		SetCodeMap(host.BuildParser());
	}

	private void SetCodeMap(IObjectIdPool pool)
	{
		// The as-cast leaves codeMap null when the parser is not a CodeMap2.
		codeMap = pool as CodeMap2;
	}

	public ChartHost GetFont()
	{
		return (ChartHost)Table;
	}

	public CodeMap2 GetCharMap()
	{
		return codeMap;
	}

	protected override char GetCharacter(uint code)
	{
		// Only the first unit is used, and a code with no units decodes to the null character.
		List<int> list = codeMap.GetUnits(code);
		if (list.Count != 0)
		{
			return (char)list[0];
		}
		return '\0';
	}

	protected override List<uint> GetCodes(char value)
	{
		List<uint> list = codeMap.GetCodes((int)value);
		// Example: 'ﬁ' with no direct code is retried as the unit sequence 102, 105 ('f', 'i'),
		// and the codes for that pair are returned.
		if (list.Count == 0 && TryExpandLigature(value, out var units))
		{
			list = codeMap.GetCodes(units);
		}
		return list;
	}

	private bool TryExpandLigature(char value, out List<int> units)
	{
		units = null;
		if (value == 'ﬁ')
		{
			units = new List<int>
			{
				102,
				105
			};
			return true;
		}
		if (value == 'ﬀ')
		{
			units = new List<int>
			{
				102,
				102
			};
			return true;
		}
		if (value == 'ﬂ')
		{
			units = new List<int>
			{
				102,
				108
			};
			return true;
		}
		if (value == 'ﬃ')
		{
			units = new List<int>
			{
				102,
				102,
				105
			};
			return true;
		}
		if (value == 'ﬄ')
		{
			units = new List<int>
			{
				102,
				102,
				108
			};
			return true;
		}
		if (value == 'ﬅ')
		{
			units = new List<int>
			{
				383,
				116
			};
			return true;
		}
		if (value == 'ﬆ')
		{
			units = new List<int>
			{
				115,
				116
			};
			return true;
		}
		if (value == '\u1D6B')
		{
			units = new List<int>
			{
				117,
				101
			};
			return true;
		}
		return false;
	}

	public override string ToUnicode(char value)
	{
		string text = codeMap.GetText(value);
		// An empty mapping falls back to a fixed decoded string rather than returning empty.
		if (text.Length == 0)
		{
			return StringDecoder2.GetString(1580726296);
		}
		return text;
	}
}
