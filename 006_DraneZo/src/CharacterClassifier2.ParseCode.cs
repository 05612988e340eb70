internal sealed partial class CharacterClassifier2 : INumberCodec
{
	/// <summary>
	/// Looks up the code at position index in a fixed sequence bound to name. The lookup is keyed
	/// first on name.Length, then on one character at a position chosen per length, then on full
	/// equality with a decoded string. A name that matches no entry goes to the single-argument
	/// ParseCode overload, so index only affects names found in the table.
	/// </summary>
	public uint ParseCode(string name, int index)
	{
		// result stays 0 unless an inner index switch hits a case. A matched name with an index
		// outside its listed positions therefore returns 0 rather than falling back; for example,
		// a negative index, or 2 for a two-code entry. Each matched block returns at once, so
		// result is assigned at most once per call.
		uint result = 0u;
		// A null name skips the whole lookup and reaches the final ParseCode(name) call with null.
		if (name != null)
		{
			// Switching on length first keeps every character read below in range, because each
			// tested position is smaller than the length in its case: name[4] for length 8,
			// name[9] for length 13, name[10] for length 21.
			switch (name.Length)
			{
			// Lengths 12, 18 and 23 share the default label, so they and any other unlisted length
			// return the overload's result directly and ignore index.
			case 12:
			case 18:
			case 23:
			default:
				return ParseCode(name);
			case 20:
				// For length 20 the selector is the tenth character (zero-based 9). A name whose
				// selector matches no case label costs no decode at all before it reaches the
				// fallback.
				switch (name[9])
				{
				case 'i':
					// String == is ordinal and case-sensitive, so a name that differs only in
					// letter case misses here, breaks out and is resolved by the fallback at the
					// end. StringDecoder2.GetString is called again on every call that reaches
					// this comparison.
					if (name == StringDecoder2.GetString(1580583697))
					{
						// Worked example for this entry: index 0 yields 65255, index 1 yields
						// 65260, and any other index yields 0 through the untouched initial value.
						switch (index)
						{
						case 0:
							result = 65255u;
							break;
						case 1:
							result = 65260u;
							break;
						}
						return result;
					}
					// Reached when the selector character matched but the full name did not. The
					// outer break then leads past the length switch to the fallback call, not to a
					// 0 result.
					break;
				case 's':
					if (name == StringDecoder2.GetString(1580541157))
					{
						// Trace: a 20-character name with 's' at position 9 that equals this
						// decoded string returns 1512 for index 0 and 1457 for index 1.
						switch (index)
						{
						case 0:
							result = 1512u;
							break;
						case 1:
							result = 1457u;
							break;
						}
						return result;
					}
					break;
				case 'a':
					if (name == StringDecoder2.GetString(1580540618))
					{
						switch (index)
						{
						case 0:
							result = 1498u;
							break;
						case 1:
							result = 1464u;
							break;
						}
						return result;
					}
					break;
				case 'h':
					if (name == StringDecoder2.GetString(1580588104))
					{
						switch (index)
						{
						case 0:
							result = 1617u;
							break;
						case 1:
							result = 1611u;
							break;
						}
						return result;
					}
					break;
				case 'p':
					if (name == StringDecoder2.GetString(1580540981))
					{
						// This pair, 1512 then 1458, is also returned by another 14-character
						// entry. Sequences are not unique per name, so a code sequence cannot be
						// mapped back to a single name.
						switch (index)
						{
						case 0:
							result = 1512u;
							break;
						case 1:
							result = 1458u;
							break;
						}
						return result;
					}
					break;
				}
				break;
			case 15:
				// For length 15 the selector is name[5], the sixth character. A new 15-character
				// entry is reachable only if its case label equals that character of its decoded
				// string, and its codes go in an index switch like the others.
				switch (name[5])
				{
				case 's':
					if (name == StringDecoder2.GetString(1580541887))
					{
						switch (index)
						{
						case 0:
							result = 1512u;
							break;
						case 1:
							result = 1461u;
							break;
						}
						return result;
					}
					break;
				case 'o':
					if (name == StringDecoder2.GetString(1580541767))
					{
						switch (index)
						{
						case 0:
							result = 1512u;
							break;
						case 1:
							result = 1465u;
							break;
						}
						return result;
					}
					break;
				case 'e':
					if (name == StringDecoder2.GetString(1580541931))
					{
						switch (index)
						{
						case 0:
							result = 1512u;
							break;
						case 1:
							result = 1462u;
							break;
						}
						return result;
					}
					break;
				case 'h':
					// Three candidates share 'h' at this position and are tried in order through
					// if/else if. The first equal one returns, and the strings after it are not
					// decoded. An unmatched name is compared against all three before the
					// fallback.
					if (name == StringDecoder2.GetString(1580543386))
					{
						switch (index)
						{
						case 0:
							result = 1491u;
							break;
						case 1:
							result = 1458u;
							break;
						}
						return result;
					}
					else if (name == StringDecoder2.GetString(1580541825))
					{
						switch (index)
						{
						case 0:
							result = 1512u;
							break;
						case 1:
							result = 1456u;
							break;
						}
						return result;
					}
					else if (name == StringDecoder2.GetString(1580543044))
					{
						switch (index)
						{
						case 0:
							result = 1491u;
							break;
						case 1:
							result = 1457u;
							break;
						}
						return result;
					}
					break;
				case 'i':
					if (name == StringDecoder2.GetString(1580541097))
					{
						switch (index)
						{
						case 0:
							result = 1512u;
							break;
						case 1:
							result = 1460u;
							break;
						}
						return result;
					}
					break;
				case 'b':
					if (name == StringDecoder2.GetString(1580540285))
					{
						switch (index)
						{
						case 0:
							result = 1511u;
							break;
						case 1:
							result = 1467u;
							break;
						}
						return result;
					}
					break;
				case 'a':
					if (name == StringDecoder2.GetString(1580541821))
					{
						switch (index)
						{
						case 0:
							result = 1512u;
							break;
						case 1:
							result = 1463u;
							break;
						}
						return result;
					}
					break;
				case 'm':
					if (name == StringDecoder2.GetString(1580540231))
					{
						switch (index)
						{
						case 0:
							result = 1511u;
							break;
						case 1:
							result = 1464u;
							break;
						}
						return result;
					}
					break;
				}
				break;
			case 14:
				// For length 14 the selector moves to name[4], the fifth character. The selector
				// position is chosen per length, so the same letter label in different length
				// blocks refers to different positions.
				switch (name[4])
				{
				case 's':
					if (name == StringDecoder2.GetString(1580540368))
					{
						switch (index)
						{
						case 0:
							result = 1511u;
							break;
						case 1:
							result = 1461u;
							break;
						}
						return result;
					}
					break;
				case 'o':
					if (name == StringDecoder2.GetString(1580541580))
					{
						switch (index)
						{
						case 0:
							result = 1511u;
							break;
						case 1:
							result = 1465u;
							break;
						}
						return result;
					}
					break;
				case 'e':
					if (name == StringDecoder2.GetString(1580540184))
					{
						switch (index)
						{
						case 0:
							result = 1511u;
							break;
						case 1:
							result = 1462u;
							break;
						}
						return result;
					}
					break;
				case 'i':
					if (name == StringDecoder2.GetString(1580541648))
					{
						switch (index)
						{
						case 0:
							result = 1511u;
							break;
						case 1:
							result = 1460u;
							break;
						}
						return result;
					}
					break;
				case 'a':
					if (name == StringDecoder2.GetString(1580541608))
					{
						switch (index)
						{
						case 0:
							result = 1511u;
							break;
						case 1:
							result = 1463u;
							break;
						}
						return result;
					}
					break;
				case 'l':
					// In this block most first codes are 1511, but this entry starts with 1498.
					// The second code alone therefore doesn't identify which first code
					// accompanies it.
					if (name == StringDecoder2.GetString(1580540479))
					{
						switch (index)
						{
						case 0:
							result = 1498u;
							break;
						case 1:
							result = 1464u;
							break;
						}
						return result;
					}
					break;
				case 'h':
					// Another three-way 'h' group. The first candidate yields 1511/1456, and the
					// other two yield 1512/1458 and 1512/1457, so which string matches decides the
					// first code as well as the second.
					if (name == StringDecoder2.GetString(1580540212))
					{
						switch (index)
						{
						case 0:
							result = 1511u;
							break;
						case 1:
							result = 1456u;
							break;
						}
						return result;
					}
					else if (name == StringDecoder2.GetString(1580540974))
					{
						switch (index)
						{
						case 0:
							result = 1512u;
							break;
						case 1:
							result = 1458u;
							break;
						}
						return result;
					}
					else if (name == StringDecoder2.GetString(1580541150))
					{
						switch (index)
						{
						case 0:
							result = 1512u;
							break;
						case 1:
							result = 1457u;
							break;
						}
						return result;
					}
					break;
				}
				break;
			case 16:
				// For length 16 the selector is name[6], the seventh character. This block has the
				// most multi-candidate groups, under 'o' and 'a'.
				switch (name[6])
				{
				case 'b':
					if (name == StringDecoder2.GetString(1580541746))
					{
						switch (index)
						{
						case 0:
							result = 1512u;
							break;
						case 1:
							result = 1467u;
							break;
						}
						return result;
					}
					break;
				case 'e':
					if (name == StringDecoder2.GetString(1580543847))
					{
						switch (index)
						{
						case 0:
							result = 1491u;
							break;
						case 1:
							result = 1462u;
							break;
						}
						return result;
					}
					break;
				case 's':
					if (name == StringDecoder2.GetString(1580543799))
					{
						switch (index)
						{
						case 0:
							result = 1491u;
							break;
						case 1:
							result = 1461u;
							break;
						}
						return result;
					}
					break;
				case 'o':
					// The first and third candidates under 'o' both yield 1500 and 1465 for
					// indices 0 and 1. They differ only at index 2, where the third gives 1468 and
					// the first gives 0.
					if (name == StringDecoder2.GetString(1580540848))
					{
						switch (index)
						{
						case 0:
							result = 1500u;
							break;
						case 1:
							result = 1465u;
							break;
						}
						return result;
					}
					else if (name == StringDecoder2.GetString(1580543179))
					{
						switch (index)
						{
						case 0:
							result = 1491u;
							break;
						case 1:
							result = 1465u;
							break;
						}
						return result;
					}
					else if (name == StringDecoder2.GetString(1580540804))
					{
						switch (index)
						{
						case 0:
							result = 1500u;
							break;
						case 1:
							result = 1465u;
							break;
						// Only some entries list index 2. Callers must know how many codes a name
						// carries, because an index past the end yields 0 instead of an error or a
						// fallback.
						case 2:
							result = 1468u;
							break;
						}
						return result;
					}
					break;
				case 'a':
					if (name == StringDecoder2.GetString(1580588204))
					{
						switch (index)
						{
						case 0:
							result = 1569u;
							break;
						case 1:
							result = 1614u;
							break;
						}
						return result;
					}
					else if (name == StringDecoder2.GetString(1580588254))
					{
						switch (index)
						{
						case 0:
							result = 1569u;
							break;
						case 1:
							result = 1615u;
							break;
						}
						return result;
					}
					else if (name == StringDecoder2.GetString(1580543203))
					{
						switch (index)
						{
						case 0:
							result = 1491u;
							break;
						case 1:
							result = 1463u;
							break;
						}
						return result;
					}
					break;
				case 'h':
					if (name == StringDecoder2.GetString(1580543775))
					{
						switch (index)
						{
						case 0:
							result = 1491u;
							break;
						case 1:
							result = 1456u;
							break;
						}
						return result;
					}
					break;
				case 'u':
					if (name == StringDecoder2.GetString(1580588532))
					{
						switch (index)
						{
						case 0:
							result = 1569u;
							break;
						case 1:
							result = 1618u;
							break;
						}
						return result;
					}
					break;
				case 'm':
					if (name == StringDecoder2.GetString(1580541722))
					{
						switch (index)
						{
						case 0:
							result = 1512u;
							break;
						case 1:
							result = 1464u;
							break;
						}
						return result;
					}
					break;
				case 'i':
					if (name == StringDecoder2.GetString(1580542995))
					{
						switch (index)
						{
						case 0:
							result = 1491u;
							break;
						case 1:
							result = 1460u;
							break;
						}
						return result;
					}
					break;
				}
				break;
			case 9:
				// Length 9 uses name[5] as its selector. A 9-character name has positions 0 to 8,
				// so this read is in range.
				switch (name[5])
				{
				case 'o':
					if (name == StringDecoder2.GetString(1580541111))
					{
						switch (index)
						{
						case 0:
							result = 1512u;
							break;
						case 1:
							result = 1465u;
							break;
						}
						return result;
					}
					break;
				case 'i':
					if (name == StringDecoder2.GetString(1580541081))
					{
						switch (index)
						{
						case 0:
							result = 1512u;
							break;
						case 1:
							result = 1460u;
							break;
						}
						return result;
					}
					break;
				case 'h':
					if (name == StringDecoder2.GetString(1580541937))
					{
						switch (index)
						{
						case 0:
							result = 1512u;
							break;
						case 1:
							result = 1456u;
							break;
						}
						return result;
					}
					break;
				case 'e':
					if (name == StringDecoder2.GetString(1580541915))
					{
						switch (index)
						{
						case 0:
							result = 1512u;
							break;
						case 1:
							result = 1462u;
							break;
						}
						return result;
					}
					break;
				case 'b':
					if (name == StringDecoder2.GetString(1580540269))
					{
						switch (index)
						{
						case 0:
							result = 1511u;
							break;
						case 1:
							result = 1467u;
							break;
						}
						return result;
					}
					break;
				case 'm':
					if (name == StringDecoder2.GetString(1580541623))
					{
						switch (index)
						{
						case 0:
							result = 1511u;
							break;
						case 1:
							result = 1464u;
							break;
						}
						return result;
					}
					break;
				case 'a':
					if (name == StringDecoder2.GetString(1580541805))
					{
						switch (index)
						{
						case 0:
							result = 1512u;
							break;
						case 1:
							result = 1463u;
							break;
						}
						return result;
					}
					break;
				case 's':
					if (name == StringDecoder2.GetString(1580541871))
					{
						switch (index)
						{
						case 0:
							result = 1512u;
							break;
						case 1:
							result = 1461u;
							break;
						}
						return result;
					}
					break;
				}
				break;
			case 19:
				// Length 19 also selects on name[5]. Under 't' two candidates are tried in order,
				// giving second codes 1458 and 1457 respectively, both with first code 1511.
				switch (name[5])
				{
				case 't':
					if (name == StringDecoder2.GetString(1580541563))
					{
						switch (index)
						{
						case 0:
							result = 1511u;
							break;
						case 1:
							result = 1458u;
							break;
						}
						return result;
					}
					else if (name == StringDecoder2.GetString(1580541481))
					{
						switch (index)
						{
						case 0:
							result = 1511u;
							break;
						case 1:
							result = 1457u;
							break;
						}
						return result;
					}
					break;
				case 'd':
					if (name == StringDecoder2.GetString(1580588855))
					{
						switch (index)
						{
						case 0:
							result = 1569u;
							break;
						case 1:
							result = 1612u;
							break;
						}
						return result;
					}
					break;
				case 'l':
					if (name == StringDecoder2.GetString(1580588157))
					{
						switch (index)
						{
						case 0:
							result = 1569u;
							break;
						case 1:
							result = 1616u;
							break;
						}
						return result;
					}
					break;
				case 'k':
					if (name == StringDecoder2.GetString(1580540667))
					{
						switch (index)
						{
						case 0:
							result = 1498u;
							break;
						case 1:
							result = 1456u;
							break;
						}
						return result;
					}
					break;
				case 'f':
					if (name == StringDecoder2.GetString(1580589044))
					{
						switch (index)
						{
						case 0:
							result = 1569u;
							break;
						case 1:
							result = 1611u;
							break;
						}
						return result;
					}
					break;
				case 'h':
					// This entry carries four codes, at indices 0 to 3. Index 3 returns 1604, and
					// index 4 or higher returns 0.
					if (name == StringDecoder2.GetString(1580583768))
					{
						switch (index)
						{
						case 0:
							result = 1585u;
							break;
						case 1:
							result = 65267u;
							break;
						case 2:
							result = 65166u;
							break;
						case 3:
							result = 1604u;
							break;
						}
						return result;
					}
					break;
				}
				break;
			case 8:
				// For length 8 the selector is name[4]. Every entry in this block returns 1511 for
				// index 0, so only index 1 distinguishes them.
				switch (name[4])
				{
				case 's':
					if (name == StringDecoder2.GetString(1580540355))
					{
						switch (index)
						{
						case 0:
							result = 1511u;
							break;
						case 1:
							result = 1461u;
							break;
						}
						return result;
					}
					break;
				case 'i':
					if (name == StringDecoder2.GetString(1580541635))
					{
						switch (index)
						{
						case 0:
							result = 1511u;
							break;
						case 1:
							result = 1460u;
							break;
						}
						return result;
					}
					break;
				case 'a':
					if (name == StringDecoder2.GetString(1580541595))
					{
						switch (index)
						{
						case 0:
							result = 1511u;
							break;
						case 1:
							result = 1463u;
							break;
						}
						return result;
					}
					break;
				case 'h':
					if (name == StringDecoder2.GetString(1580540199))
					{
						switch (index)
						{
						case 0:
							result = 1511u;
							break;
						case 1:
							result = 1456u;
							break;
						}
						return result;
					}
					break;
				case 'e':
					if (name == StringDecoder2.GetString(1580540171))
					{
						switch (index)
						{
						case 0:
							result = 1511u;
							break;
						case 1:
							result = 1462u;
							break;
						}
						return result;
					}
					break;
				case 'o':
					if (name == StringDecoder2.GetString(1580541695))
					{
						switch (index)
						{
						case 0:
							result = 1511u;
							break;
						case 1:
							result = 1465u;
							break;
						}
						return result;
					}
					break;
				}
				break;
			case 22:
				// Length 22 selects on the first character, name[0]. This is the only block keyed
				// on the start of the string.
				switch (name[0])
				{
				case 't':
					if (name == StringDecoder2.GetString(1580583513))
					{
						switch (index)
						{
						case 0:
							result = 64380u;
							break;
						case 1:
							result = 65252u;
							break;
						}
						return result;
					}
					break;
				case 'h':
					if (name == StringDecoder2.GetString(1580588869))
					{
						switch (index)
						{
						case 0:
							result = 1569u;
							break;
						case 1:
							result = 1613u;
							break;
						}
						return result;
					}
					break;
				case 'l':
					// Like the three-code 16-character entry, this returns 1500, 1465, 1468 for
					// indices 0, 1, 2, and 0 beyond that.
					if (name == StringDecoder2.GetString(1580540845))
					{
						switch (index)
						{
						case 0:
							result = 1500u;
							break;
						case 1:
							result = 1465u;
							break;
						case 2:
							result = 1468u;
							break;
						}
						return result;
					}
					break;
				}
				break;
			case 17:
				// Length 17 has only two entries, selected on name[6]. Any other character there
				// goes straight to the fallback without a decode.
				switch (name[6])
				{
				case 'u':
					if (name == StringDecoder2.GetString(1580543820))
					{
						switch (index)
						{
						case 0:
							result = 1491u;
							break;
						case 1:
							result = 1467u;
							break;
						}
						return result;
					}
					break;
				case 'a':
					if (name == StringDecoder2.GetString(1580543130))
					{
						switch (index)
						{
						case 0:
							result = 1491u;
							break;
						case 1:
							result = 1464u;
							break;
						}
						return result;
					}
					break;
				}
				break;
			case 10:
				// Length 10 selects on name[6]. Under 'o' two candidates share second code 1465
				// and differ in the first (1491 vs 1500).
				switch (name[6])
				{
				case 'e':
					if (name == StringDecoder2.GetString(1580543828))
					{
						switch (index)
						{
						case 0:
							result = 1491u;
							break;
						case 1:
							result = 1462u;
							break;
						}
						return result;
					}
					break;
				case 's':
					if (name == StringDecoder2.GetString(1580543780))
					{
						switch (index)
						{
						case 0:
							result = 1491u;
							break;
						case 1:
							result = 1461u;
							break;
						}
						return result;
					}
					break;
				case 'o':
					if (name == StringDecoder2.GetString(1580543032))
					{
						switch (index)
						{
						case 0:
							result = 1491u;
							break;
						case 1:
							result = 1465u;
							break;
						}
						return result;
					}
					else if (name == StringDecoder2.GetString(1580540917))
					{
						switch (index)
						{
						case 0:
							result = 1500u;
							break;
						case 1:
							result = 1465u;
							break;
						}
						return result;
					}
					break;
				case 'b':
					if (name == StringDecoder2.GetString(1580541731))
					{
						switch (index)
						{
						case 0:
							result = 1512u;
							break;
						case 1:
							result = 1467u;
							break;
						}
						return result;
					}
					break;
				case 'h':
					if (name == StringDecoder2.GetString(1580543756))
					{
						switch (index)
						{
						case 0:
							result = 1491u;
							break;
						case 1:
							result = 1456u;
							break;
						}
						return result;
					}
					break;
				case 'i':
					if (name == StringDecoder2.GetString(1580542976))
					{
						switch (index)
						{
						case 0:
							result = 1491u;
							break;
						case 1:
							result = 1460u;
							break;
						}
						return result;
					}
					break;
				case 'm':
					if (name == StringDecoder2.GetString(1580541707))
					{
						switch (index)
						{
						case 0:
							result = 1512u;
							break;
						case 1:
							result = 1464u;
							break;
						}
						return result;
					}
					break;
				case 'a':
					if (name == StringDecoder2.GetString(1580543184))
					{
						switch (index)
						{
						case 0:
							result = 1491u;
							break;
						case 1:
							result = 1463u;
							break;
						}
						return result;
					}
					break;
				}
				break;
			case 13:
				// Length 13 selects on name[9], so for these names the decision rests on a
				// character near the end.
				switch (name[9])
				{
				case 'a':
					if (name == StringDecoder2.GetString(1580541551))
					{
						switch (index)
						{
						case 0:
							result = 1511u;
							break;
						case 1:
							result = 1458u;
							break;
						}
						return result;
					}
					break;
				case 'e':
					if (name == StringDecoder2.GetString(1580541469))
					{
						switch (index)
						{
						case 0:
							result = 1511u;
							break;
						case 1:
							result = 1457u;
							break;
						}
						return result;
					}
					break;
				case 'h':
					if (name == StringDecoder2.GetString(1580540655))
					{
						switch (index)
						{
						case 0:
							result = 1498u;
							break;
						case 1:
							result = 1456u;
							break;
						}
						return result;
					}
					break;
				}
				break;
			case 11:
				// Length 11 selects on name[6] and has two entries, both starting with 1491.
				switch (name[6])
				{
				case 'a':
					if (name == StringDecoder2.GetString(1580543112))
					{
						switch (index)
						{
						case 0:
							result = 1491u;
							break;
						case 1:
							result = 1464u;
							break;
						}
						return result;
					}
					break;
				case 'u':
					if (name == StringDecoder2.GetString(1580543138))
					{
						switch (index)
						{
						case 0:
							result = 1491u;
							break;
						case 1:
							result = 1467u;
							break;
						}
						return result;
					}
					break;
				}
				break;
			case 21:
				// Length 21 selects on name[10], the eleventh character. A 21-character name
				// always has that position, since it is at most 20.
				switch (name[10])
				{
				case 'p':
					if (name == StringDecoder2.GetString(1580543392))
					{
						switch (index)
						{
						case 0:
							result = 1491u;
							break;
						case 1:
							result = 1458u;
							break;
						}
						return result;
					}
					break;
				case 's':
					if (name == StringDecoder2.GetString(1580543058))
					{
						switch (index)
						{
						case 0:
							result = 1491u;
							break;
						case 1:
							result = 1457u;
							break;
						}
						return result;
					}
					break;
				}
				break;
			case 24:
				// Length 24 selects on name[7]. Both entries return 65247 then 65252 for indices 0
				// and 1.
				switch (name[7])
				{
				case 'k':
					// The 'k' and 'j' entries differ only at index 2: 65192 here against 65184
					// below.
					if (name == StringDecoder2.GetString(1580583827))
					{
						switch (index)
						{
						case 0:
							result = 65247u;
							break;
						case 1:
							result = 65252u;
							break;
						case 2:
							result = 65192u;
							break;
						}
						return result;
					}
					break;
				case 'j':
					if (name == StringDecoder2.GetString(1580583922))
					{
						switch (index)
						{
						case 0:
							result = 65247u;
							break;
						case 1:
							result = 65252u;
							break;
						case 2:
							result = 65184u;
							break;
						}
						return result;
					}
					break;
				}
				break;
			}
		}
		// Reached for null names, for lengths with entries whose selector character or full text
		// did not match, and after the unlisted-length cases above. index is not passed on, so the
		// result here never depends on it.
		return ParseCode(name);
	}
}
