/*
 * Replaces character references in a string: each '&' with at least two characters after it starts
 * a candidate, which is decoded as a decimal or hexadecimal code or looked up as a named entity,
 * and anything that can't be decoded is copied back unchanged. DecodeEntities scans the text and
 * cuts out each candidate. AppendEntity picks numeric or named decoding and falls back to the raw
 * text on any exception. ResolveNamedEntity matches a name by its length and second character
 * against strings from StringTable.xjd, returning '\0' when none match. Characters outside
 * candidates pass through one by one.
 */
#pragma warning disable

using System;
using System.Text;

/// <summary>
/// Holds no fields; each call works only on its arguments and on builders it creates itself.
/// </summary>
internal sealed class EntityDecoder
{
	/// <summary>
	/// Builds a new string in one pass; text must not be null, since its Length is read first, and
	/// an empty text gives an empty result. Example: "x&amp;#65;y" copies 'x', collects "&amp;#65"
	/// up to the ';', adds the ';' and hands "&amp;#65;" to AppendEntity, which writes 'A', then
	/// copies 'y', giving "xAy".
	/// </summary>
	public static string DecodeEntities(string text)
	{
		int index;
		System.Text.StringBuilder entity;
		System.Text.StringBuilder result;
		char current;
		int length = text.Length;
		result = new System.Text.StringBuilder();
		for (index = 0; index < length; index++)
		{
			char ch = text[index];
			// An '&' in one of the last two positions fails index + 2 < length and is copied as
			// is, so "ab&#" keeps its "&#".
			if (ch == '&' && index + 2 < length)
			{
				// A fresh builder per candidate; it always starts with the '&' itself, so
				// AppendEntity can look at positions 1 and 2 for '#' and the marker.
				entity = new System.Text.StringBuilder();
				// current starts as the '&', so the first pass of the loop below appends it.
				current = ch;
				bool valid = true;
				// Collects from '&' up to ';', the next '&' or the end of the text. On exit, index
				// points at the ';' or the last character taken, and the for loop's increment then
				// moves past it.
				while (current != ';')
				{
					entity.Append(current);
					// More than eight collected characters means this is not treated as an entity:
					// all nine are copied back raw, and scanning resumes after the ninth. Example:
					// "&abcdefgh" reaches nine characters before any ';'.
					if (entity.Length > 8)
					{
						valid = false;
						break;
					}
					index++;
					// Running off the end without a ';' leaves valid true, so an unterminated tail
					// is still decoded: "&#65" at the very end of the text becomes 'A'.
					if (index >= length)
					{
						break;
					}
					current = text[index];
					// A second '&' ends the candidate as invalid and it is emitted raw; stepping
					// index back one lets the for loop land on the new '&', which starts its own
					// candidate. Example: "&a&#65;" gives "&a" followed by 'A'.
					if (current == '&')
					{
						index--;
						valid = false;
						break;
					}
				}
				if (valid)
				{
					// The loop stops before appending the ';', so it is added here; a candidate
					// cut off by the end of the text gets no ';'.
					if (current == ';')
					{
						entity.Append(';');
					}
					EntityDecoder.AppendEntity(result, entity);
				}
				else
				{
					// An invalid candidate never contains a ';', because the loop only appends
					// characters other than ';'.
					result.Append(entity);
				}
			}
			else
			{
				result.Append(ch);
			}
		}
		return result.ToString();
	}

	/// <summary>
	/// Expects entity to begin with '&amp;' and writes to result either one decoded character or
	/// the entity's raw text. Any exception inside, such as an index past the end of a short
	/// entity, an empty or non-numeric number, or a value too large for an int, is caught and the
	/// raw text is written instead.
	/// </summary>
	internal static void AppendEntity(System.Text.StringBuilder result, System.Text.StringBuilder entity)
	{
		try
		{
			if (entity[1] == '#')
			{
				// The character after "&#" chooses the base: in "&#x41;" it is 'x', giving
				// hexadecimal; in "&#65;" it is '6', giving decimal.
				char marker = entity[2];
				if (marker == 'x' || marker == 'X')
				{
					// Drops "&#x" and any trailing ';'. Example: "&#x41;" gives "41", which is 65
					// or 'A'. The cast to char keeps only the low 16 bits.
					result.Append((char)System.Convert.ToInt32(entity.ToString().TrimEnd(';').Substring(3), 16));
				}
				else
				{
					// Drops "&#" and any trailing ';'. Example: "&#65;" gives "65", which is 'A'.
					result.Append((char)int.Parse(entity.ToString().TrimEnd(';').Substring(2)));
				}
			}
			else
			{
				// The lookup receives the whole entity text, with the '&' and any ';' included, so
				// the lengths ResolveNamedEntity switches on count both.
				char resolved = EntityDecoder.ResolveNamedEntity(entity.ToString());
				// '\0' is the no-match result, so an unknown name is kept exactly as written, '&'
				// and ';' included.
				if (resolved == 0)
				{
					result.Append(entity);
				}
				else
				{
					result.Append(resolved);
				}
			}
		}
		catch
		{
			// Example: "&#;" takes the decimal path, TrimEnd and Substring(2) leave an empty
			// string, int.Parse throws, and "&#;" is written unchanged.
			result.Append(entity);
		}
	}

	/// <summary>
	/// Returns the character for a named entity, or '\0' when name is null, has a length outside 4
	/// to 8, or equals none of the table strings tried. The outer switch on length and the inner
	/// switch on name[1], the character right after '&amp;', narrow each lookup to at most four
	/// string comparisons. A nine-character candidate, which DecodeEntities produces from eight
	/// collected characters plus ';', always falls through to '\0'.
	/// </summary>
	internal static char ResolveNamedEntity(string name)
	{
		if (name != null)
		{
			int length = name.Length;
			// Cases appear in the order 6, 5, 4, 7, 8; the order has no effect, since each length
			// selects exactly one case.
			switch (length)
			{
				// Only names whose second character has a case below reach any comparison; every
				// other name breaks out and returns '\0'.
				case 6:
					switch (name[1])
					{
					case 'A':
						if (name == StringTable.xjd(-301224135))
						{
							return 'Ä';
						}
						break;
					case 'E':
						if (name == StringTable.xjd(-301224140))
						{
							return 'Ë';
						}
						break;
					case 'I':
						if (name == StringTable.xjd(-301224153))
						{
							return 'Ï';
						}
						break;
					case 'O':
						if (name == StringTable.xjd(-301224174))
						{
							return 'Ö';
						}
						break;
					case 'U':
						if (name == StringTable.xjd(-301224179))
						{
							return 'Ü';
						}
						break;
					case 'Y':
						if (name == StringTable.xjd(-301224111))
						{
							return 'Ÿ';
						}
						break;
					// Where a case tries several strings, they are compared in turn and the first
					// equal one decides the result.
					case 'a':
						if (name == StringTable.xjd(-301224413))
						{
							return '\'';
						}
						if (name == StringTable.xjd(-301224418))
						{
							return 'ä';
						}
						break;
					case 'b':
						if (name == StringTable.xjd(-301224769))
						{
							return '•';
						}
						break;
					case 'c':
						if (name == StringTable.xjd(-301224355))
						{
							return '¢';
						}
						if (name == StringTable.xjd(-301224376))
						{
							return '©';
						}
						if (name == StringTable.xjd(-301224005))
						{
							return 'ˆ';
						}
						break;
					case 'e':
						// Either of these two table strings gives the same returned character.
						if (name == StringTable.xjd(-301224439) || name == StringTable.xjd(-301224444))
						{
							return ' ';
						}
						if (name == StringTable.xjd(-301224329))
						{
							return 'ë';
						}
						if (name == StringTable.xjd(-301224350))
						{
							return '€';
						}
						break;
					case 'f':
						if (name == StringTable.xjd(-301224116))
						{
							return 'ƒ';
						}
						break;
					case 'i':
						if (name == StringTable.xjd(-301224072))
						{
							return 'ï';
						}
						break;
					case 'm':
						if (name == StringTable.xjd(-301223981))
						{
							return '¯';
						}
						break;
					case 'n':
						if (name == StringTable.xjd(-301351517))
						{
							return ' ';
						}
						break;
					case 'o':
						if (name == StringTable.xjd(-301223942))
						{
							return 'ª';
						}
						if (name == StringTable.xjd(-301223947))
						{
							return 'º';
						}
						if (name == StringTable.xjd(-301223968))
						{
							return 'ö';
						}
						break;
					case 'p':
						if (name == StringTable.xjd(-301223986))
						{
							return '¶';
						}
						break;
					case 'q':
						if (name == StringTable.xjd(-301353985))
						{
							return '"';
						}
						break;
					case 's':
						if (name == StringTable.xjd(-301224010))
						{
							return '§';
						}
						if (name == StringTable.xjd(-301224031))
						{
							return '²';
						}
						if (name == StringTable.xjd(-301224036))
						{
							return '³';
						}
						if (name == StringTable.xjd(-301224049))
						{
							return '¹';
						}
						break;
					case 'u':
						if (name == StringTable.xjd(-301224085))
						{
							return 'ü';
						}
						break;
					case 'y':
						if (name == StringTable.xjd(-301224090))
						{
							return 'ÿ';
						}
						break;
					}
					break;
				// Five-character names are tried under nine second characters only; as in every
				// group, a failed comparison breaks out rather than returning.
				case 5:
					switch (name[1])
					{
					case 'E':
						if (name == StringTable.xjd(-301224738))
						{
							return 'Ð';
						}
						break;
					case 'a':
						if (name == StringTable.xjd(-301382472))
						{
							return '&';
						}
						break;
					case 'd':
						if (name == StringTable.xjd(-301224734))
						{
							return '°';
						}
						break;
					case 'e':
						if (name == StringTable.xjd(-301224758))
						{
							return 'ð';
						}
						break;
					case 'n':
						if (name == StringTable.xjd(-301224790))
						{
							return ' ';
						}
						if (name == StringTable.xjd(-301224794))
						{
							return '¬';
						}
						break;
					case 'r':
						if (name == StringTable.xjd(-301224714))
						{
							return '®';
						}
						break;
					case 's':
						if (name == StringTable.xjd(-301224710))
						{
							return '\u00AD';
						}
						break;
					case 'u':
						if (name == StringTable.xjd(-301224818))
						{
							return '¨';
						}
						break;
					case 'y':
						if (name == StringTable.xjd(-301224814))
						{
							return '¥';
						}
						break;
					}
					break;
				// Four-character names are tried under 'g', 'l' and 'n' only, two strings each for
				// 'g' and 'l' and one for 'n'.
				case 4:
					switch (name[1])
					{
					case 'g':
						if (name == StringTable.xjd(-301224920))
						{
							return '>';
						}
						if (name == StringTable.xjd(-301224923))
						{
							return '≥';
						}
						break;
					case 'l':
						if (name == StringTable.xjd(-301224762))
						{
							return '<';
						}
						if (name == StringTable.xjd(-301224909))
						{
							return '≤';
						}
						break;
					case 'n':
						if (name == StringTable.xjd(-301224942))
						{
							return '≠';
						}
						break;
					}
					break;
				// Seven-character names form one of the two largest groups; each inner case tries
				// one to four strings.
				case 7:
					switch (name[1])
					{
					case 'A':
						if (name == StringTable.xjd(-301224679))
						{
							return 'Â';
						}
						if (name == StringTable.xjd(-301224693))
						{
							return 'Å';
						}
						if (name == StringTable.xjd(-301224699))
						{
							return 'Æ';
						}
						break;
					case 'E':
						if (name == StringTable.xjd(-301224585))
						{
							return 'Ê';
						}
						break;
					case 'I':
						if (name == StringTable.xjd(-301224607))
						{
							return 'Î';
						}
						break;
					case 'O':
						if (name == StringTable.xjd(-301224621))
						{
							return 'Ô';
						}
						if (name == StringTable.xjd(-301224627))
						{
							return 'Œ';
						}
						break;
					case 'T':
						if (name == StringTable.xjd(-301227279))
						{
							return 'Þ';
						}
						break;
					case 'U':
						if (name == StringTable.xjd(-301227385))
						{
							return 'Û';
						}
						break;
					case 'a':
						if (name == StringTable.xjd(-301224531))
						{
							return '´';
						}
						if (name == StringTable.xjd(-301224545))
						{
							return 'â';
						}
						if (name == StringTable.xjd(-301224567))
						{
							return 'å';
						}
						if (name == StringTable.xjd(-301224453))
						{
							return 'æ';
						}
						break;
					case 'b':
						if (name == StringTable.xjd(-301227497))
						{
							return '„';
						}
						break;
					case 'c':
						if (name == StringTable.xjd(-301224495))
						{
							return '¸';
						}
						break;
					case 'e':
						if (name == StringTable.xjd(-301227313))
						{
							return 'ê';
						}
						break;
					case 'i':
						if (name == StringTable.xjd(-301224945))
						{
							return '¡';
						}
						if (name == StringTable.xjd(-301224839))
						{
							return 'î';
						}
						if (name == StringTable.xjd(-301224853))
						{
							return '∞';
						}
						break;
					case 'l':
						if (name == StringTable.xjd(-301224873))
						{
							return '«';
						}
						if (name == StringTable.xjd(-301224895))
						{
							return '‘';
						}
						if (name == StringTable.xjd(-301224525))
						{
							return '“';
						}
						break;
					case 'm':
						if (name == StringTable.xjd(-301224459))
						{
							return 'µ';
						}
						if (name == StringTable.xjd(-301224473))
						{
							return '—';
						}
						break;
					case 'n':
						if (name == StringTable.xjd(-301227519))
						{
							return '–';
						}
						break;
					case 'o':
						if (name == StringTable.xjd(-301227463))
						{
							return 'ô';
						}
						if (name == StringTable.xjd(-301227477))
						{
							return 'œ';
						}
						break;
					case 'p':
						if (name == StringTable.xjd(-301224859))
						{
							return '£';
						}
						break;
					case 'r':
						if (name == StringTable.xjd(-301224509))
						{
							return '»';
						}
						if (name == StringTable.xjd(-301224643))
						{
							return '’';
						}
						if (name == StringTable.xjd(-301224657))
						{
							return '”';
						}
						break;
					case 's':
						if (name == StringTable.xjd(-301227293))
						{
							return 'ß';
						}
						if (name == StringTable.xjd(-301227299))
						{
							return '‚';
						}
						break;
					case 't':
						if (name == StringTable.xjd(-301227329))
						{
							return '×';
						}
						if (name == StringTable.xjd(-301227351))
						{
							return 'þ';
						}
						if (name == StringTable.xjd(-301227365))
						{
							return '˜';
						}
						if (name == StringTable.xjd(-301227371))
						{
							return '™';
						}
						break;
					case 'u':
						if (name == StringTable.xjd(-301227483))
						{
							return 'û';
						}
						break;
					}
					break;
				// Eight-character names are the longest handled here; each inner case again tries
				// one to four strings.
				case 8:
					switch (name[1])
					{
					case 'A':
						if (name == StringTable.xjd(-301227065))
						{
							return 'À';
						}
						if (name == StringTable.xjd(-301227216))
						{
							return 'Á';
						}
						if (name == StringTable.xjd(-301227231))
						{
							return 'Ã';
						}
						break;
					case 'C':
						if (name == StringTable.xjd(-301227246))
						{
							return 'Ç';
						}
						break;
					case 'D':
						if (name == StringTable.xjd(-301227583))
						{
							return '‡';
						}
						break;
					case 'E':
						if (name == StringTable.xjd(-301227261))
						{
							return 'È';
						}
						if (name == StringTable.xjd(-301227140))
						{
							return 'É';
						}
						break;
					case 'I':
						if (name == StringTable.xjd(-301227155))
						{
							return 'Ì';
						}
						if (name == StringTable.xjd(-301227170))
						{
							return 'Í';
						}
						break;
					case 'N':
						if (name == StringTable.xjd(-301227185))
						{
							return 'Ñ';
						}
						break;
					case 'O':
						if (name == StringTable.xjd(-301227848))
						{
							return 'Ò';
						}
						if (name == StringTable.xjd(-301227863))
						{
							return 'Ó';
						}
						if (name == StringTable.xjd(-301227878))
						{
							return 'Õ';
						}
						if (name == StringTable.xjd(-301227893))
						{
							return 'Ø';
						}
						break;
					case 'S':
						if (name == StringTable.xjd(-301227726))
						{
							return 'Š';
						}
						break;
					case 'U':
						if (name == StringTable.xjd(-301227900))
						{
							return 'Ù';
						}
						if (name == StringTable.xjd(-301227787))
						{
							return 'Ú';
						}
						break;
					case 'Y':
						if (name == StringTable.xjd(-301227802))
						{
							return 'Ý';
						}
						break;
					case 'a':
						if (name == StringTable.xjd(-301227817))
						{
							return 'à';
						}
						if (name == StringTable.xjd(-301227840))
						{
							return 'á';
						}
						if (name == StringTable.xjd(-301227983))
						{
							return 'ã';
						}
						break;
					case 'b':
						if (name == StringTable.xjd(-301227427))
						{
							return '¦';
						}
						break;
					case 'c':
						if (name == StringTable.xjd(-301227405))
						{
							return '¤';
						}
						if (name == StringTable.xjd(-301227412))
						{
							return 'ç';
						}
						break;
					case 'd':
						if (name == StringTable.xjd(-301227591))
						{
							return '÷';
						}
						if (name == StringTable.xjd(-301227606))
						{
							return '†';
						}
						break;
					case 'e':
						if (name == StringTable.xjd(-301227998))
						{
							return 'è';
						}
						if (name == StringTable.xjd(-301228013))
						{
							return 'é';
						}
						break;
					case 'f':
						if (name == StringTable.xjd(-301227111))
						{
							return '¼';
						}
						if (name == StringTable.xjd(-301227126))
						{
							return '½';
						}
						if (name == StringTable.xjd(-301227013))
						{
							return '¾';
						}
						break;
					case 'h':
						if (name == StringTable.xjd(-301227530))
						{
							return '…';
						}
						break;
					case 'i':
						if (name == StringTable.xjd(-301227020))
						{
							return '¿';
						}
						if (name == StringTable.xjd(-301227035))
						{
							return 'ì';
						}
						if (name == StringTable.xjd(-301227050))
						{
							return 'í';
						}
						break;
					case 'l':
						if (name == StringTable.xjd(-301227545))
						{
							return '‹';
						}
						break;
					case 'm':
						if (name == StringTable.xjd(-301227096))
						{
							return '·';
						}
						break;
					case 'n':
						if (name == StringTable.xjd(-301228020))
						{
							return 'ñ';
						}
						break;
					case 'o':
						if (name == StringTable.xjd(-301227907))
						{
							return 'ò';
						}
						if (name == StringTable.xjd(-301227922))
						{
							return 'ó';
						}
						if (name == StringTable.xjd(-301227937))
						{
							return 'õ';
						}
						if (name == StringTable.xjd(-301227960))
						{
							return 'ø';
						}
						break;
					case 'p':
						if (name == StringTable.xjd(-301227442))
						{
							return '±';
						}
						if (name == StringTable.xjd(-301227073))
						{
							return '‰';
						}
						break;
					case 'r':
						if (name == StringTable.xjd(-301227568))
						{
							return '›';
						}
						break;
					case 's':
						if (name == StringTable.xjd(-301227741))
						{
							return 'š';
						}
						break;
					case 'u':
						if (name == StringTable.xjd(-301227621))
						{
							return 'ù';
						}
						if (name == StringTable.xjd(-301227628))
						{
							return 'ú';
						}
						break;
					case 'y':
						if (name == StringTable.xjd(-301227643))
						{
							return 'ý';
						}
						break;
					}
					break;
			}
		}
		// Reached for null, for any unhandled length or second character, and after any failed
		// comparison, since every inner case breaks out instead of returning.
		return '\0';
	}
}
