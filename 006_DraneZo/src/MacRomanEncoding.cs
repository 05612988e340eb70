/*
 * Builds a fixed, two-way table between characters, glyph-name strings and single-byte codes, then
 * answers lookups in all of those directions. The constructor fills four collections in one pass.
 * Characters that have a code get four writes each, and characters without a code get only two. A
 * few characters are deliberately assigned again by indexer, so the last name wins for them. Every
 * name string comes from StringDecoder2.DecodeString, and a name only round-trips if equal
 * integers decode to equal strings. After construction nothing writes to the tables again, so the
 * query overrides only read them.
 */
using System.Collections.Generic;


/// <summary>
/// Derives from GlyphNameTable2 and overrides its six lookup members. charToName and codeToName
/// each give one name per key. nameToChar and nameToCode accept several names that resolve to the
/// same character. A name's code is available only if the constructor gave that character a byte
/// position.
/// </summary>
internal sealed class MacRomanEncoding : GlyphNameTable2
{
	/// <summary>
	/// Maps a character to the one name that NameForCode(char?) returns. Most characters are
	/// inserted once with Add. For '-', '`' and '\'' the entry is later replaced through the
	/// indexer, so the stored name is the last one assigned for that character.
	/// </summary>
	private Dictionary<char?, string> charToName = new Dictionary<char?, string>();

	/// <summary>
	/// Maps every registered name back to its character. Unlike charToName, it keeps every name
	/// ever assigned. '-' ends up with three names and '`' and '\'' with two each, so this holds
	/// more entries than charToName.
	/// </summary>
	private Dictionary<string, char?> nameToChar = new Dictionary<string, char?>();

	/// <summary>
	/// Maps a name to its byte code, using nullable int values. The constructor only stores
	/// non-null numbers, which is what lets LookupCode read .Value without a null check. Names for
	/// characters that have no byte position, such as the '€' and 'Ł' entries, are absent here, so
	/// LookupCode answers -1 for them.
	/// </summary>
	private Dictionary<string, int?> nameToCode = new Dictionary<string, int?>();

	/// <summary>
	/// Indexed directly by byte code 0–255. Slots the constructor never assigns stay null. After
	/// construction, 0–31, 127 and some high positions such as 173, 176, 215 and 240 remain null.
	/// NameForCode(int) returns such a null as is.
	/// </summary>
	private string[] codeToName = new string[256];

	/// <summary>
	/// Every insertion into charToName, nameToChar and nameToCode uses Add unless it is a
	/// deliberate replacement, and Add throws ArgumentException on a repeated key. Adding a new
	/// character therefore needs an unused char and an unused name, or the constructor fails
	/// partway and no instance is produced. codeToName is a plain array, so a repeated code would
	/// silently overwrite the earlier name rather than throw.
	/// </summary>
	public MacRomanEncoding()
	{
		// A typical four-step group: character → name, name → character, name → code, code → name,
		// all with one decoded string. Traced: after these lines NameForCode('A') and
		// NameForCode(65) both give that string, LookupChar(it) gives 'A', and LookupCode(it)
		// gives 65. For letters, digits and ASCII punctuation the code equals the character's
		// numeric value.
		this.charToName.Add('A', StringDecoder2.DecodeString(1580727373));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580727373), 'A');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580727373), 65);
		this.codeToName[65] = StringDecoder2.DecodeString(1580727373);
		// Codes above 127 do not follow the char value. 'Æ' is char 198 in .NET but is stored at
		// byte code 174. So the byte position and the UTF-16 value of a character must not be
		// assumed equal outside the ASCII range; only the table gives the byte.
		this.charToName.Add('Æ', StringDecoder2.DecodeString(1580564823));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564823), 'Æ');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580564823), 174);
		this.codeToName[174] = StringDecoder2.DecodeString(1580564823);
		this.charToName.Add('Á', StringDecoder2.DecodeString(1580564651));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564651), 'Á');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580564651), 231);
		this.codeToName[231] = StringDecoder2.DecodeString(1580564651);
		this.charToName.Add('Â', StringDecoder2.DecodeString(1580564670));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564670), 'Â');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580564670), 229);
		this.codeToName[229] = StringDecoder2.DecodeString(1580564670);
		// 'Ä' takes code 128, the lowest high position used. The accented capitals and lowercase
		// letters that follow fill most of 128–159 and several slots in 203–244, each through the
		// same four-statement pattern.
		this.charToName.Add('Ä', StringDecoder2.DecodeString(1580565320));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565320), 'Ä');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565320), 128);
		this.codeToName[128] = StringDecoder2.DecodeString(1580565320);
		this.charToName.Add('À', StringDecoder2.DecodeString(1580565336));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565336), 'À');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565336), 203);
		this.codeToName[203] = StringDecoder2.DecodeString(1580565336);
		this.charToName.Add('Å', StringDecoder2.DecodeString(1580565359));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565359), 'Å');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565359), 129);
		this.codeToName[129] = StringDecoder2.DecodeString(1580565359);
		this.charToName.Add('Ã', StringDecoder2.DecodeString(1580565347));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565347), 'Ã');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565347), 204);
		this.codeToName[204] = StringDecoder2.DecodeString(1580565347);
		this.charToName.Add('B', StringDecoder2.DecodeString(1580727562));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580727562), 'B');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580727562), 66);
		this.codeToName[66] = StringDecoder2.DecodeString(1580727562);
		this.charToName.Add('C', StringDecoder2.DecodeString(1580565778));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565778), 'C');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565778), 67);
		this.codeToName[67] = StringDecoder2.DecodeString(1580565778);
		this.charToName.Add('Ç', StringDecoder2.DecodeString(1580565366));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565366), 'Ç');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565366), 130);
		this.codeToName[130] = StringDecoder2.DecodeString(1580565366);
		// Capital letters are registered in alphabetical order with their accented forms between
		// them. The order only matters for the replacement entries further down, which must come
		// after the Add they overwrite.
		this.charToName.Add('D', StringDecoder2.DecodeString(1580717241));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580717241), 'D');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580717241), 68);
		this.codeToName[68] = StringDecoder2.DecodeString(1580717241);
		this.charToName.Add('E', StringDecoder2.DecodeString(1580565802));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565802), 'E');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565802), 69);
		this.codeToName[69] = StringDecoder2.DecodeString(1580565802);
		this.charToName.Add('É', StringDecoder2.DecodeString(1580565255));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565255), 'É');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565255), 131);
		this.codeToName[131] = StringDecoder2.DecodeString(1580565255);
		this.charToName.Add('Ê', StringDecoder2.DecodeString(1580565274));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565274), 'Ê');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565274), 230);
		this.codeToName[230] = StringDecoder2.DecodeString(1580565274);
		this.charToName.Add('Ë', StringDecoder2.DecodeString(1580565284));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565284), 'Ë');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565284), 232);
		this.codeToName[232] = StringDecoder2.DecodeString(1580565284);
		this.charToName.Add('È', StringDecoder2.DecodeString(1580565300));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565300), 'È');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565300), 233);
		this.codeToName[233] = StringDecoder2.DecodeString(1580565300);
		// Only the two name tables get 'Ð'. With no nameToCode or codeToName write, LookupChar
		// resolves its name but LookupCode returns -1, and no byte code leads to it through
		// NameForCode(int).
		this.charToName.Add('Ð', StringDecoder2.DecodeString(1580564903));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564903), 'Ð');
		// '€' follows the same two-table pattern as 'Ð'. NameForCode('€') works, but the character
		// cannot be reached from or turned into a byte code through this table.
		this.charToName.Add('€', StringDecoder2.DecodeString(1580583361));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580583361), '€');
		this.charToName.Add('F', StringDecoder2.DecodeString(1580565794));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565794), 'F');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565794), 70);
		this.codeToName[70] = StringDecoder2.DecodeString(1580565794);
		this.charToName.Add('G', StringDecoder2.DecodeString(1580565818));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565818), 'G');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565818), 71);
		this.codeToName[71] = StringDecoder2.DecodeString(1580565818);
		this.charToName.Add('H', StringDecoder2.DecodeString(1580565810));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565810), 'H');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565810), 72);
		this.codeToName[72] = StringDecoder2.DecodeString(1580565810);
		this.charToName.Add('I', StringDecoder2.DecodeString(1580727643));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580727643), 'I');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580727643), 73);
		this.codeToName[73] = StringDecoder2.DecodeString(1580727643);
		this.charToName.Add('Í', StringDecoder2.DecodeString(1580565451));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565451), 'Í');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565451), 234);
		this.codeToName[234] = StringDecoder2.DecodeString(1580565451);
		this.charToName.Add('Î', StringDecoder2.DecodeString(1580565470));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565470), 'Î');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565470), 235);
		this.codeToName[235] = StringDecoder2.DecodeString(1580565470);
		this.charToName.Add('Ï', StringDecoder2.DecodeString(1580565480));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565480), 'Ï');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565480), 236);
		this.codeToName[236] = StringDecoder2.DecodeString(1580565480);
		this.charToName.Add('Ì', StringDecoder2.DecodeString(1580565496));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565496), 'Ì');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565496), 237);
		this.codeToName[237] = StringDecoder2.DecodeString(1580565496);
		this.charToName.Add('J', StringDecoder2.DecodeString(1580565962));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565962), 'J');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565962), 74);
		this.codeToName[74] = StringDecoder2.DecodeString(1580565962);
		this.charToName.Add('K', StringDecoder2.DecodeString(1580565954));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565954), 'K');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565954), 75);
		this.codeToName[75] = StringDecoder2.DecodeString(1580565954);
		this.charToName.Add('L', StringDecoder2.DecodeString(1580565978));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565978), 'L');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565978), 76);
		this.codeToName[76] = StringDecoder2.DecodeString(1580565978);
		// 'Ł' is another name-only entry: reachable by character and by name, with no code slot.
		this.charToName.Add('Ł', StringDecoder2.DecodeString(1580564856));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564856), 'Ł');
		this.charToName.Add('M', StringDecoder2.DecodeString(1580565970));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565970), 'M');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565970), 77);
		this.codeToName[77] = StringDecoder2.DecodeString(1580565970);
		this.charToName.Add('N', StringDecoder2.DecodeString(1580565994));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565994), 'N');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565994), 78);
		this.codeToName[78] = StringDecoder2.DecodeString(1580565994);
		this.charToName.Add('Ñ', StringDecoder2.DecodeString(1580565391));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565391), 'Ñ');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565391), 132);
		this.codeToName[132] = StringDecoder2.DecodeString(1580565391);
		this.charToName.Add('O', StringDecoder2.DecodeString(1580565986));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565986), 'O');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565986), 79);
		this.codeToName[79] = StringDecoder2.DecodeString(1580565986);
		// 'Œ' gets code 206 and, further down, 'œ' gets 207. This shows that ligature letters sit
		// in the 200s rather than next to the plain 'O' and 'o' codes.
		this.charToName.Add('Œ', StringDecoder2.DecodeString(1580564738));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564738), 'Œ');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580564738), 206);
		this.codeToName[206] = StringDecoder2.DecodeString(1580564738);
		this.charToName.Add('Ò', StringDecoder2.DecodeString(1580565378));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565378), 'Ò');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565378), 238);
		this.codeToName[238] = StringDecoder2.DecodeString(1580565378);
		this.charToName.Add('Ô', StringDecoder2.DecodeString(1580565393));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565393), 'Ô');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565393), 239);
		this.codeToName[239] = StringDecoder2.DecodeString(1580565393);
		this.charToName.Add('Ö', StringDecoder2.DecodeString(1580565411));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565411), 'Ö');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565411), 133);
		this.codeToName[133] = StringDecoder2.DecodeString(1580565411);
		this.charToName.Add('Ó', StringDecoder2.DecodeString(1580565427));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565427), 'Ó');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565427), 241);
		this.codeToName[241] = StringDecoder2.DecodeString(1580565427);
		// 'Ø' at 175 and 'ø' at 191 are coded, while the capital-and-lowercase pairs 'Ł'/'ł' and
		// 'Š'/'š' are registered without codes. Whether a character has a code depends only on
		// whether its group has the nameToCode and codeToName lines.
		this.charToName.Add('Ø', StringDecoder2.DecodeString(1580564751));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564751), 'Ø');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580564751), 175);
		this.codeToName[175] = StringDecoder2.DecodeString(1580564751);
		this.charToName.Add('Õ', StringDecoder2.DecodeString(1580565062));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565062), 'Õ');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565062), 205);
		this.codeToName[205] = StringDecoder2.DecodeString(1580565062);
		this.charToName.Add('P', StringDecoder2.DecodeString(1580727666));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580727666), 'P');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580727666), 80);
		this.codeToName[80] = StringDecoder2.DecodeString(1580727666);
		this.charToName.Add('Q', StringDecoder2.DecodeString(1580566010));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566010), 'Q');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566010), 81);
		this.codeToName[81] = StringDecoder2.DecodeString(1580566010);
		this.charToName.Add('R', StringDecoder2.DecodeString(1580666656));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580666656), 'R');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580666656), 82);
		this.codeToName[82] = StringDecoder2.DecodeString(1580666656);
		this.charToName.Add('S', StringDecoder2.DecodeString(1580566002));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566002), 'S');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566002), 83);
		this.codeToName[83] = StringDecoder2.DecodeString(1580566002);
		// 'Š', 'Þ', 'Ý' and 'Ž' in this stretch are name-only. In contrast, 'Ÿ' just below
		// receives code 217, so neighbouring characters in the alphabetical order can differ in
		// coverage.
		this.charToName.Add('Š', StringDecoder2.DecodeString(1580565077));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565077), 'Š');
		this.charToName.Add('T', StringDecoder2.DecodeString(1580565898));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565898), 'T');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565898), 84);
		this.codeToName[84] = StringDecoder2.DecodeString(1580565898);
		this.charToName.Add('Þ', StringDecoder2.DecodeString(1580564574));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564574), 'Þ');
		this.charToName.Add('U', StringDecoder2.DecodeString(1580565890));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565890), 'U');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565890), 85);
		this.codeToName[85] = StringDecoder2.DecodeString(1580565890);
		this.charToName.Add('Ú', StringDecoder2.DecodeString(1580565096));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565096), 'Ú');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565096), 242);
		this.codeToName[242] = StringDecoder2.DecodeString(1580565096);
		this.charToName.Add('Û', StringDecoder2.DecodeString(1580565119));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565119), 'Û');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565119), 243);
		this.codeToName[243] = StringDecoder2.DecodeString(1580565119);
		this.charToName.Add('Ü', StringDecoder2.DecodeString(1580565001));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565001), 'Ü');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565001), 134);
		this.codeToName[134] = StringDecoder2.DecodeString(1580565001);
		this.charToName.Add('Ù', StringDecoder2.DecodeString(1580565017));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565017), 'Ù');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565017), 244);
		this.codeToName[244] = StringDecoder2.DecodeString(1580565017);
		this.charToName.Add('V', StringDecoder2.DecodeString(1580565914));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565914), 'V');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565914), 86);
		this.codeToName[86] = StringDecoder2.DecodeString(1580565914);
		this.charToName.Add('W', StringDecoder2.DecodeString(1580565906));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565906), 'W');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565906), 87);
		this.codeToName[87] = StringDecoder2.DecodeString(1580565906);
		this.charToName.Add('X', StringDecoder2.DecodeString(1580565930));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565930), 'X');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565930), 88);
		this.codeToName[88] = StringDecoder2.DecodeString(1580565930);
		this.charToName.Add('Y', StringDecoder2.DecodeString(1580565922));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565922), 'Y');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565922), 89);
		this.codeToName[89] = StringDecoder2.DecodeString(1580565922);
		this.charToName.Add('Ý', StringDecoder2.DecodeString(1580565036));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565036), 'Ý');
		// 'Ÿ' is the capital with a code here. LookupCode on its name yields 217, and
		// NameForCode(217) returns that same name.
		this.charToName.Add('Ÿ', StringDecoder2.DecodeString(1580565027));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565027), 'Ÿ');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565027), 217);
		this.codeToName[217] = StringDecoder2.DecodeString(1580565027);
		this.charToName.Add('Z', StringDecoder2.DecodeString(1580565946));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565946), 'Z');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565946), 90);
		this.codeToName[90] = StringDecoder2.DecodeString(1580565946);
		this.charToName.Add('Ž', StringDecoder2.DecodeString(1580565043));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565043), 'Ž');
		this.charToName.Add('a', StringDecoder2.DecodeString(1580565531));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565531), 'a');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565531), 97);
		this.codeToName[97] = StringDecoder2.DecodeString(1580565531);
		this.charToName.Add('á', StringDecoder2.DecodeString(1580565190));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565190), 'á');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565190), 135);
		this.codeToName[135] = StringDecoder2.DecodeString(1580565190);
		this.charToName.Add('â', StringDecoder2.DecodeString(1580565205));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565205), 'â');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565205), 137);
		this.codeToName[137] = StringDecoder2.DecodeString(1580565205);
		// '´' is placed among the lowercase 'a' entries but receives code 171. Spacing accent
		// marks are scattered through 171–172 and 246–255 rather than grouped with their letters.
		this.charToName.Add('´', StringDecoder2.DecodeString(1580566058));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566058), '´');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566058), 171);
		this.codeToName[171] = StringDecoder2.DecodeString(1580566058);
		this.charToName.Add('ä', StringDecoder2.DecodeString(1580565223));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565223), 'ä');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565223), 138);
		this.codeToName[138] = StringDecoder2.DecodeString(1580565223);
		this.charToName.Add('æ', StringDecoder2.DecodeString(1580605739));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580605739), 'æ');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580605739), 190);
		this.codeToName[190] = StringDecoder2.DecodeString(1580605739);
		this.charToName.Add('à', StringDecoder2.DecodeString(1580565239));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565239), 'à');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565239), 136);
		this.codeToName[136] = StringDecoder2.DecodeString(1580565239);
		// '&' keeps its ASCII value 38 as its code. Every ASCII punctuation entry below does the
		// same, except the second names for '-', '`' and '\''.
		this.charToName.Add('&', StringDecoder2.DecodeString(1580579418));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579418), '&');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579418), 38);
		this.codeToName[38] = StringDecoder2.DecodeString(1580579418);
		this.charToName.Add('å', StringDecoder2.DecodeString(1580565130));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565130), 'å');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565130), 140);
		this.codeToName[140] = StringDecoder2.DecodeString(1580565130);
		this.charToName.Add('^', StringDecoder2.DecodeString(1580565625));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565625), '^');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565625), 94);
		this.codeToName[94] = StringDecoder2.DecodeString(1580565625);
		this.charToName.Add('~', StringDecoder2.DecodeString(1580565754));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565754), '~');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565754), 126);
		this.codeToName[126] = StringDecoder2.DecodeString(1580565754);
		this.charToName.Add('*', StringDecoder2.DecodeString(1580579348));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579348), '*');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579348), 42);
		this.codeToName[42] = StringDecoder2.DecodeString(1580579348);
		this.charToName.Add('@', StringDecoder2.DecodeString(1580565787));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565787), '@');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565787), 64);
		this.codeToName[64] = StringDecoder2.DecodeString(1580565787);
		this.charToName.Add('ã', StringDecoder2.DecodeString(1580565150));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565150), 'ã');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565150), 139);
		this.codeToName[139] = StringDecoder2.DecodeString(1580565150);
		this.charToName.Add('b', StringDecoder2.DecodeString(1580711592));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580711592), 'b');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580711592), 98);
		this.codeToName[98] = StringDecoder2.DecodeString(1580711592);
		// The backslash must be written as the escape '\\' in a char literal. Its code is 92, its
		// ASCII value.
		this.charToName.Add('\\', StringDecoder2.DecodeString(1580565596));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565596), '\\');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565596), 92);
		this.codeToName[92] = StringDecoder2.DecodeString(1580565596);
		this.charToName.Add('|', StringDecoder2.DecodeString(1580672223));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580672223), '|');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580672223), 124);
		this.codeToName[124] = StringDecoder2.DecodeString(1580672223);
		this.charToName.Add('{', StringDecoder2.DecodeString(1580565723));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565723), '{');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565723), 123);
		this.codeToName[123] = StringDecoder2.DecodeString(1580565723);
		this.charToName.Add('}', StringDecoder2.DecodeString(1580565739));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565739), '}');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565739), 125);
		this.codeToName[125] = StringDecoder2.DecodeString(1580565739);
		this.charToName.Add('[', StringDecoder2.DecodeString(1580565938));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565938), '[');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565938), 91);
		this.codeToName[91] = StringDecoder2.DecodeString(1580565938);
		this.charToName.Add(']', StringDecoder2.DecodeString(1580565612));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565612), ']');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565612), 93);
		this.codeToName[93] = StringDecoder2.DecodeString(1580565612);
		// '˘' at 249 belongs to the run of spacing diacritics that the table places in 246–255.
		// The others are 'ˆ' 246, '˜' 247, '¯' 248, '˙' 250, '˚' 251, '¸' 252, 'ʺ' 253, '˛' 254
		// and 'ˇ' 255.
		this.charToName.Add('˘', StringDecoder2.DecodeString(1580566224));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566224), '˘');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566224), 249);
		this.codeToName[249] = StringDecoder2.DecodeString(1580566224);
		// '¦' is name-only. There is no byte code for it, so LookupCode on its name returns -1.
		this.charToName.Add('¦', StringDecoder2.DecodeString(1580564592));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564592), '¦');
		this.charToName.Add('•', StringDecoder2.DecodeString(1580566404));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566404), '•');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566404), 165);
		this.codeToName[165] = StringDecoder2.DecodeString(1580566404);
		this.charToName.Add('c', StringDecoder2.DecodeString(1580665465));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580665465), 'c');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580665465), 99);
		this.codeToName[99] = StringDecoder2.DecodeString(1580665465);
		this.charToName.Add('ˇ', StringDecoder2.DecodeString(1580564812));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564812), 'ˇ');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580564812), 255);
		this.codeToName[255] = StringDecoder2.DecodeString(1580564812);
		this.charToName.Add('ç', StringDecoder2.DecodeString(1580565165));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565165), 'ç');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565165), 141);
		this.codeToName[141] = StringDecoder2.DecodeString(1580565165);
		this.charToName.Add('¸', StringDecoder2.DecodeString(1580566174));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566174), '¸');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566174), 252);
		this.codeToName[252] = StringDecoder2.DecodeString(1580566174);
		this.charToName.Add('¢', StringDecoder2.DecodeString(1580565652));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565652), '¢');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565652), 162);
		this.codeToName[162] = StringDecoder2.DecodeString(1580565652);
		// 'ˆ' (the modifier circumflex) is a different char from '^', which was entered earlier
		// with code 94. Both have their own names and codes, and neither entry touches the other.
		this.charToName.Add('ˆ', StringDecoder2.DecodeString(1580566078));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566078), 'ˆ');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566078), 246);
		this.codeToName[246] = StringDecoder2.DecodeString(1580566078);
		this.charToName.Add(':', StringDecoder2.DecodeString(1580565835));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565835), ':');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565835), 58);
		this.codeToName[58] = StringDecoder2.DecodeString(1580565835);
		this.charToName.Add(',', StringDecoder2.DecodeString(1580579390));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579390), ',');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579390), 44);
		this.codeToName[44] = StringDecoder2.DecodeString(1580579390);
		this.charToName.Add('©', StringDecoder2.DecodeString(1580564635));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564635), '©');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580564635), 169);
		this.codeToName[169] = StringDecoder2.DecodeString(1580564635);
		this.charToName.Add('¤', StringDecoder2.DecodeString(1580566356));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566356), '¤');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566356), 219);
		this.codeToName[219] = StringDecoder2.DecodeString(1580566356);
		this.charToName.Add('d', StringDecoder2.DecodeString(1580565523));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565523), 'd');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565523), 100);
		this.codeToName[100] = StringDecoder2.DecodeString(1580565523);
		this.charToName.Add('†', StringDecoder2.DecodeString(1580566490));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566490), '†');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566490), 160);
		this.codeToName[160] = StringDecoder2.DecodeString(1580566490);
		this.charToName.Add('‡', StringDecoder2.DecodeString(1580566505));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566505), '‡');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566505), 224);
		this.codeToName[224] = StringDecoder2.DecodeString(1580566505);
		this.charToName.Add('°', StringDecoder2.DecodeString(1580564480));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564480), '°');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580564480), 161);
		this.codeToName[161] = StringDecoder2.DecodeString(1580564480);
		this.charToName.Add('¨', StringDecoder2.DecodeString(1580566260));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566260), '¨');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566260), 172);
		this.codeToName[172] = StringDecoder2.DecodeString(1580566260);
		this.charToName.Add('÷', StringDecoder2.DecodeString(1580564605));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564605), '÷');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580564605), 214);
		this.codeToName[214] = StringDecoder2.DecodeString(1580564605);
		this.charToName.Add('$', StringDecoder2.DecodeString(1580579761));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579761), '$');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579761), 36);
		this.codeToName[36] = StringDecoder2.DecodeString(1580579761);
		this.charToName.Add('˙', StringDecoder2.DecodeString(1580566244));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566244), '˙');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566244), 250);
		this.codeToName[250] = StringDecoder2.DecodeString(1580566244);
		this.charToName.Add('ı', StringDecoder2.DecodeString(1580564774));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564774), 'ı');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580564774), 245);
		this.codeToName[245] = StringDecoder2.DecodeString(1580564774);
		this.charToName.Add('e', StringDecoder2.DecodeString(1580565547));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565547), 'e');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565547), 101);
		this.codeToName[101] = StringDecoder2.DecodeString(1580565547);
		this.charToName.Add('é', StringDecoder2.DecodeString(1580565154));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565154), 'é');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565154), 142);
		this.codeToName[142] = StringDecoder2.DecodeString(1580565154);
		this.charToName.Add('ê', StringDecoder2.DecodeString(1580565169));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565169), 'ê');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565169), 144);
		this.codeToName[144] = StringDecoder2.DecodeString(1580565169);
		this.charToName.Add('ë', StringDecoder2.DecodeString(1580567875));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580567875), 'ë');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580567875), 145);
		this.codeToName[145] = StringDecoder2.DecodeString(1580567875);
		this.charToName.Add('è', StringDecoder2.DecodeString(1580567891));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580567891), 'è');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580567891), 143);
		this.codeToName[143] = StringDecoder2.DecodeString(1580567891);
		this.charToName.Add('8', StringDecoder2.DecodeString(1580579490));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579490), '8');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579490), 56);
		this.codeToName[56] = StringDecoder2.DecodeString(1580579490);
		this.charToName.Add('…', StringDecoder2.DecodeString(1580566122));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566122), '…');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566122), 201);
		this.codeToName[201] = StringDecoder2.DecodeString(1580566122);
		// First of three names registered for '-'. This Add creates charToName['-'] and links the
		// name to code 209. The next two '-' groups must use the indexer on charToName; Add there
		// would throw because the key already exists.
		this.charToName.Add('-', StringDecoder2.DecodeString(1580564800));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564800), '-');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580564800), 209);
		this.codeToName[209] = StringDecoder2.DecodeString(1580564800);
		// Indexer assignment replaces the name stored for '-'. The name from the Add above stays
		// in nameToChar and nameToCode, so LookupChar still turns it into '-' and NameForCode(209)
		// still returns it. This second name is linked to code 208.
		this.charToName['-'] = StringDecoder2.DecodeString(1580566471);
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566471), '-');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566471), 208);
		this.codeToName[208] = StringDecoder2.DecodeString(1580566471);
		this.charToName.Add('=', StringDecoder2.DecodeString(1580565856));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565856), '=');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565856), 61);
		this.codeToName[61] = StringDecoder2.DecodeString(1580565856);
		// 'ð' is name-only, like its capital 'Ð' added earlier.
		this.charToName.Add('ð', StringDecoder2.DecodeString(1580564708));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564708), 'ð');
		this.charToName.Add('!', StringDecoder2.DecodeString(1580579714));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579714), '!');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579714), 33);
		this.codeToName[33] = StringDecoder2.DecodeString(1580579714);
		this.charToName.Add('¡', StringDecoder2.DecodeString(1580565637));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565637), '¡');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565637), 193);
		this.codeToName[193] = StringDecoder2.DecodeString(1580565637);
		this.charToName.Add('f', StringDecoder2.DecodeString(1580565539));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565539), 'f');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565539), 102);
		this.codeToName[102] = StringDecoder2.DecodeString(1580565539);
		// The 'ﬁ' and 'ﬂ' ligature characters are single chars with codes 222 and 223. LookupChar
		// on their names returns one char, not two letters.
		this.charToName.Add('ﬁ', StringDecoder2.DecodeString(1580711544));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580711544), 'ﬁ');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580711544), 222);
		this.codeToName[222] = StringDecoder2.DecodeString(1580711544);
		this.charToName.Add('5', StringDecoder2.DecodeString(1580579459));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579459), '5');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579459), 53);
		this.codeToName[53] = StringDecoder2.DecodeString(1580579459);
		this.charToName.Add('ﬂ', StringDecoder2.DecodeString(1580711447));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580711447), 'ﬂ');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580711447), 223);
		this.codeToName[223] = StringDecoder2.DecodeString(1580711447);
		this.charToName.Add('ƒ', StringDecoder2.DecodeString(1580566337));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566337), 'ƒ');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566337), 196);
		this.codeToName[196] = StringDecoder2.DecodeString(1580566337);
		this.charToName.Add('4', StringDecoder2.DecodeString(1580579470));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579470), '4');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579470), 52);
		this.codeToName[52] = StringDecoder2.DecodeString(1580579470);
		// '⁄' is a separate character from '/' (code 47) and is stored at code 218.
		this.charToName.Add('⁄', StringDecoder2.DecodeString(1580565694));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565694), '⁄');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565694), 218);
		this.codeToName[218] = StringDecoder2.DecodeString(1580565694);
		this.charToName.Add('g', StringDecoder2.DecodeString(1580707625));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580707625), 'g');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580707625), 103);
		this.codeToName[103] = StringDecoder2.DecodeString(1580707625);
		this.charToName.Add('ß', StringDecoder2.DecodeString(1580564944));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564944), 'ß');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580564944), 167);
		this.codeToName[167] = StringDecoder2.DecodeString(1580564944);
		// '`' is first added with code 96. A later group replaces charToName['`'] and links
		// another name to 212, so this first name stays reachable only through NameForCode(96),
		// LookupCode and LookupChar.
		this.charToName.Add('`', StringDecoder2.DecodeString(1580566038));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566038), '`');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566038), 96);
		this.codeToName[96] = StringDecoder2.DecodeString(1580566038);
		this.charToName.Add('>', StringDecoder2.DecodeString(1580565876));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565876), '>');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565876), 62);
		this.codeToName[62] = StringDecoder2.DecodeString(1580565876);
		this.charToName.Add('«', StringDecoder2.DecodeString(1580566272));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566272), '«');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566272), 199);
		this.codeToName[199] = StringDecoder2.DecodeString(1580566272);
		this.charToName.Add('»', StringDecoder2.DecodeString(1580566111));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566111), '»');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566111), 200);
		this.codeToName[200] = StringDecoder2.DecodeString(1580566111);
		this.charToName.Add('‹', StringDecoder2.DecodeString(1580566316));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566316), '‹');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566316), 220);
		this.codeToName[220] = StringDecoder2.DecodeString(1580566316);
		this.charToName.Add('›', StringDecoder2.DecodeString(1580566328));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566328), '›');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566328), 221);
		this.codeToName[221] = StringDecoder2.DecodeString(1580566328);
		this.charToName.Add('h', StringDecoder2.DecodeString(1580719636));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580719636), 'h');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580719636), 104);
		this.codeToName[104] = StringDecoder2.DecodeString(1580719636);
		// 'ʺ' is stored at 253, inside the spacing-diacritic run.
		this.charToName.Add('ʺ', StringDecoder2.DecodeString(1580566188));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566188), 'ʺ');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566188), 253);
		this.codeToName[253] = StringDecoder2.DecodeString(1580566188);
		// Third and final name for '-'. Because this indexer write comes last, NameForCode('-')
		// returns this name, and LookupCode on it returns 45. Traced: NameForCode('-') then
		// LookupCode gives 45, not 209 or 208, even though all three names still map back to '-'
		// through LookupChar.
		this.charToName['-'] = StringDecoder2.DecodeString(1580671622);
		this.nameToChar.Add(StringDecoder2.DecodeString(1580671622), '-');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580671622), 45);
		this.codeToName[45] = StringDecoder2.DecodeString(1580671622);
		this.charToName.Add('i', StringDecoder2.DecodeString(1580674416));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580674416), 'i');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580674416), 105);
		this.codeToName[105] = StringDecoder2.DecodeString(1580674416);
		this.charToName.Add('í', StringDecoder2.DecodeString(1580567910));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580567910), 'í');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580567910), 146);
		this.codeToName[146] = StringDecoder2.DecodeString(1580567910);
		this.charToName.Add('î', StringDecoder2.DecodeString(1580567925));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580567925), 'î');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580567925), 148);
		this.codeToName[148] = StringDecoder2.DecodeString(1580567925);
		this.charToName.Add('ï', StringDecoder2.DecodeString(1580567815));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580567815), 'ï');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580567815), 149);
		this.codeToName[149] = StringDecoder2.DecodeString(1580567815);
		this.charToName.Add('ì', StringDecoder2.DecodeString(1580567831));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580567831), 'ì');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580567831), 147);
		this.codeToName[147] = StringDecoder2.DecodeString(1580567831);
		this.charToName.Add('j', StringDecoder2.DecodeString(1580565563));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565563), 'j');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565563), 106);
		this.codeToName[106] = StringDecoder2.DecodeString(1580565563);
		this.charToName.Add('k', StringDecoder2.DecodeString(1580711327));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580711327), 'k');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580711327), 107);
		this.codeToName[107] = StringDecoder2.DecodeString(1580711327);
		this.charToName.Add('l', StringDecoder2.DecodeString(1580665441));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580665441), 'l');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580665441), 108);
		this.codeToName[108] = StringDecoder2.DecodeString(1580665441);
		this.charToName.Add('<', StringDecoder2.DecodeString(1580565871));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565871), '<');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565871), 60);
		this.codeToName[60] = StringDecoder2.DecodeString(1580565871);
		this.charToName.Add('¬', StringDecoder2.DecodeString(1580564877));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564877), '¬');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580564877), 194);
		this.codeToName[194] = StringDecoder2.DecodeString(1580564877);
		// 'ł' is name-only. LookupChar finds it and LookupCode returns -1.
		this.charToName.Add('ł', StringDecoder2.DecodeString(1580564791));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564791), 'ł');
		this.charToName.Add('m', StringDecoder2.DecodeString(1580711584));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580711584), 'm');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580711584), 109);
		this.codeToName[109] = StringDecoder2.DecodeString(1580711584);
		this.charToName.Add('¯', StringDecoder2.DecodeString(1580566237));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566237), '¯');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566237), 248);
		this.codeToName[248] = StringDecoder2.DecodeString(1580566237);
		// '−' is a different char from the hyphen '-'. It has its own name-only entry, so none of
		// the three '-' names resolve to it.
		this.charToName.Add('−', StringDecoder2.DecodeString(1580564688));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564688), '−');
		this.charToName.Add('μ', StringDecoder2.DecodeString(1580564892));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564892), 'μ');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580564892), 181);
		this.codeToName[181] = StringDecoder2.DecodeString(1580564892);
		// '×' is name-only, so no byte code maps to it.
		this.charToName.Add('×', StringDecoder2.DecodeString(1580564734));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564734), '×');
		this.charToName.Add('n', StringDecoder2.DecodeString(1580711603));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580711603), 'n');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580711603), 110);
		this.codeToName[110] = StringDecoder2.DecodeString(1580711603);
		this.charToName.Add('9', StringDecoder2.DecodeString(1580579510));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579510), '9');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579510), 57);
		this.codeToName[57] = StringDecoder2.DecodeString(1580579510);
		this.charToName.Add('ñ', StringDecoder2.DecodeString(1580567850));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580567850), 'ñ');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580567850), 150);
		this.codeToName[150] = StringDecoder2.DecodeString(1580567850);
		this.charToName.Add('#', StringDecoder2.DecodeString(1580579750));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579750), '#');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579750), 35);
		this.codeToName[35] = StringDecoder2.DecodeString(1580579750);
		this.charToName.Add('o', StringDecoder2.DecodeString(1580717662));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580717662), 'o');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580717662), 111);
		this.codeToName[111] = StringDecoder2.DecodeString(1580717662);
		this.charToName.Add('ó', StringDecoder2.DecodeString(1580567865));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580567865), 'ó');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580567865), 151);
		this.codeToName[151] = StringDecoder2.DecodeString(1580567865);
		this.charToName.Add('ô', StringDecoder2.DecodeString(1580568012));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580568012), 'ô');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580568012), 153);
		this.codeToName[153] = StringDecoder2.DecodeString(1580568012);
		this.charToName.Add('ö', StringDecoder2.DecodeString(1580568030));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580568030), 'ö');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580568030), 154);
		this.codeToName[154] = StringDecoder2.DecodeString(1580568030);
		this.charToName.Add('œ', StringDecoder2.DecodeString(1580564953));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564953), 'œ');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580564953), 207);
		this.codeToName[207] = StringDecoder2.DecodeString(1580564953);
		this.charToName.Add('˛', StringDecoder2.DecodeString(1580566201));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566201), '˛');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566201), 254);
		this.codeToName[254] = StringDecoder2.DecodeString(1580566201);
		this.charToName.Add('ò', StringDecoder2.DecodeString(1580568046));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580568046), 'ò');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580568046), 152);
		this.codeToName[152] = StringDecoder2.DecodeString(1580568046);
		this.charToName.Add('1', StringDecoder2.DecodeString(1580579566));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579566), '1');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579566), 49);
		this.codeToName[49] = StringDecoder2.DecodeString(1580579566);
		// The fractions '½' and '¼' and the superscript '¹' are all name-only. The ordinals 'ª'
		// and 'º' that follow do get codes, 187 and 188.
		this.charToName.Add('½', StringDecoder2.DecodeString(1580564921));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564921), '½');
		this.charToName.Add('¼', StringDecoder2.DecodeString(1580564562));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564562), '¼');
		this.charToName.Add('¹', StringDecoder2.DecodeString(1580564963));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564963), '¹');
		this.charToName.Add('ª', StringDecoder2.DecodeString(1580564846));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564846), 'ª');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580564846), 187);
		this.codeToName[187] = StringDecoder2.DecodeString(1580564846);
		this.charToName.Add('º', StringDecoder2.DecodeString(1580564757));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564757), 'º');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580564757), 188);
		this.codeToName[188] = StringDecoder2.DecodeString(1580564757);
		this.charToName.Add('ø', StringDecoder2.DecodeString(1580564938));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564938), 'ø');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580564938), 191);
		this.codeToName[191] = StringDecoder2.DecodeString(1580564938);
		this.charToName.Add('õ', StringDecoder2.DecodeString(1580568061));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580568061), 'õ');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580568061), 155);
		this.codeToName[155] = StringDecoder2.DecodeString(1580568061);
		this.charToName.Add('p', StringDecoder2.DecodeString(1580716535));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580716535), 'p');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580716535), 112);
		this.codeToName[112] = StringDecoder2.DecodeString(1580716535);
		this.charToName.Add('¶', StringDecoder2.DecodeString(1580689217));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580689217), '¶');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580689217), 166);
		this.codeToName[166] = StringDecoder2.DecodeString(1580689217);
		this.charToName.Add('(', StringDecoder2.DecodeString(1580579445));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579445), '(');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579445), 40);
		this.codeToName[40] = StringDecoder2.DecodeString(1580579445);
		this.charToName.Add(')', StringDecoder2.DecodeString(1580579333));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579333), ')');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579333), 41);
		this.codeToName[41] = StringDecoder2.DecodeString(1580579333);
		this.charToName.Add('%', StringDecoder2.DecodeString(1580579396));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579396), '%');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579396), 37);
		this.codeToName[37] = StringDecoder2.DecodeString(1580579396);
		this.charToName.Add('.', StringDecoder2.DecodeString(1580579378));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579378), '.');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579378), 46);
		this.codeToName[46] = StringDecoder2.DecodeString(1580579378);
		this.charToName.Add('·', StringDecoder2.DecodeString(1580566521));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566521), '·');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566521), 225);
		this.codeToName[225] = StringDecoder2.DecodeString(1580566521);
		this.charToName.Add('‰', StringDecoder2.DecodeString(1580566139));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566139), '‰');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566139), 228);
		this.codeToName[228] = StringDecoder2.DecodeString(1580566139);
		this.charToName.Add('+', StringDecoder2.DecodeString(1580579365));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579365), '+');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579365), 43);
		this.codeToName[43] = StringDecoder2.DecodeString(1580579365);
		this.charToName.Add('±', StringDecoder2.DecodeString(1580596277));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580596277), '±');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580596277), 177);
		this.codeToName[177] = StringDecoder2.DecodeString(1580596277);
		this.charToName.Add('q', StringDecoder2.DecodeString(1580565555));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565555), 'q');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565555), 113);
		this.codeToName[113] = StringDecoder2.DecodeString(1580565555);
		this.charToName.Add('?', StringDecoder2.DecodeString(1580565770));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565770), '?');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565770), 63);
		this.codeToName[63] = StringDecoder2.DecodeString(1580565770);
		this.charToName.Add('¿', StringDecoder2.DecodeString(1580566021));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566021), '¿');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566021), 192);
		this.codeToName[192] = StringDecoder2.DecodeString(1580566021);
		// The double quote needs the escape '\"' in a char literal. Its code is 34.
		this.charToName.Add('\"', StringDecoder2.DecodeString(1580579729));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579729), '\"');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579729), 34);
		this.codeToName[34] = StringDecoder2.DecodeString(1580579729);
		this.charToName.Add('„', StringDecoder2.DecodeString(1580566438));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566438), '„');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566438), 227);
		this.codeToName[227] = StringDecoder2.DecodeString(1580566438);
		// The curly quotes '“' at 210 and '”' at 211 have their own chars and codes. The two
		// following groups instead reuse '`' and '\'' for codes 212 and 213.
		this.charToName.Add('“', StringDecoder2.DecodeString(1580566391));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566391), '“');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566391), 210);
		this.codeToName[210] = StringDecoder2.DecodeString(1580566391);
		this.charToName.Add('”', StringDecoder2.DecodeString(1580566451));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566451), '”');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566451), 211);
		this.codeToName[211] = StringDecoder2.DecodeString(1580566451);
		// Replaces the name stored for '`' with a second one tied to code 212. Afterwards
		// NameForCode('`') returns this newer name, so LookupCode(NameForCode('`')) gives 212, not
		// 96. The name added earlier for '`' still maps to 96 and back to '`'.
		this.charToName['`'] = StringDecoder2.DecodeString(1580565515);
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565515), '`');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565515), 212);
		this.codeToName[212] = StringDecoder2.DecodeString(1580565515);
		// This Add creates charToName['\''] with a name for code 213. It works only because '\''
		// has not been added before. The indexer write below then replaces it.
		this.charToName.Add('\'', StringDecoder2.DecodeString(1580579434));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579434), '\'');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579434), 213);
		this.codeToName[213] = StringDecoder2.DecodeString(1580579434);
		this.charToName.Add('‚', StringDecoder2.DecodeString(1580566427));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566427), '‚');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566427), 226);
		this.codeToName[226] = StringDecoder2.DecodeString(1580566427);
		// Overwrites charToName['\''] with the name for code 39. The net effect is that
		// NameForCode('\'') returns the code-39 name, while NameForCode(213) still returns the
		// name added just above, and both names map back to '\''.
		this.charToName['\''] = StringDecoder2.DecodeString(1580566373);
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566373), '\'');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566373), 39);
		this.codeToName[39] = StringDecoder2.DecodeString(1580566373);
		this.charToName.Add('r', StringDecoder2.DecodeString(1580717644));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580717644), 'r');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580717644), 114);
		this.codeToName[114] = StringDecoder2.DecodeString(1580717644);
		this.charToName.Add('®', StringDecoder2.DecodeString(1580564673));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564673), '®');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580564673), 168);
		this.codeToName[168] = StringDecoder2.DecodeString(1580564673);
		this.charToName.Add('˚', StringDecoder2.DecodeString(1580566149));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566149), '˚');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566149), 251);
		this.codeToName[251] = StringDecoder2.DecodeString(1580566149);
		this.charToName.Add('s', StringDecoder2.DecodeString(1580565707));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565707), 's');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565707), 115);
		this.codeToName[115] = StringDecoder2.DecodeString(1580565707);
		// 'š' is name-only, matching 'Š'.
		this.charToName.Add('š', StringDecoder2.DecodeString(1580568048));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580568048), 'š');
		this.charToName.Add('§', StringDecoder2.DecodeString(1580716436));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580716436), '§');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580716436), 164);
		this.codeToName[164] = StringDecoder2.DecodeString(1580716436);
		this.charToName.Add(';', StringDecoder2.DecodeString(1580565855));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565855), ';');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565855), 59);
		this.codeToName[59] = StringDecoder2.DecodeString(1580565855);
		this.charToName.Add('7', StringDecoder2.DecodeString(1580579502));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579502), '7');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579502), 55);
		this.codeToName[55] = StringDecoder2.DecodeString(1580579502);
		this.charToName.Add('6', StringDecoder2.DecodeString(1580579476));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579476), '6');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579476), 54);
		this.codeToName[54] = StringDecoder2.DecodeString(1580579476);
		this.charToName.Add('/', StringDecoder2.DecodeString(1580579521));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579521), '/');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579521), 47);
		this.codeToName[47] = StringDecoder2.DecodeString(1580579521);
		// The space character gets code 32 and a name like any other entry, so NameForCode(' ')
		// returns a name rather than null.
		this.charToName.Add(' ', StringDecoder2.DecodeString(1580719199));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580719199), ' ');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580719199), 32);
		this.codeToName[32] = StringDecoder2.DecodeString(1580719199);
		this.charToName.Add('£', StringDecoder2.DecodeString(1580565673));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565673), '£');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565673), 163);
		this.codeToName[163] = StringDecoder2.DecodeString(1580565673);
		this.charToName.Add('t', StringDecoder2.DecodeString(1580719090));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580719090), 't');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580719090), 116);
		this.codeToName[116] = StringDecoder2.DecodeString(1580719090);
		// 'þ', and below '¾', '³', '²', 'ý' and 'ž', are all name-only. None of them can be
		// produced from a byte code.
		this.charToName.Add('þ', StringDecoder2.DecodeString(1580564503));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564503), 'þ');
		this.charToName.Add('3', StringDecoder2.DecodeString(1580579578));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579578), '3');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579578), 51);
		this.codeToName[51] = StringDecoder2.DecodeString(1580579578);
		this.charToName.Add('¾', StringDecoder2.DecodeString(1580564523));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564523), '¾');
		this.charToName.Add('³', StringDecoder2.DecodeString(1580564623));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564623), '³');
		this.charToName.Add('˜', StringDecoder2.DecodeString(1580566217));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566217), '˜');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566217), 247);
		this.codeToName[247] = StringDecoder2.DecodeString(1580566217);
		this.charToName.Add('™', StringDecoder2.DecodeString(1580564887));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564887), '™');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580564887), 170);
		this.codeToName[170] = StringDecoder2.DecodeString(1580564887);
		this.charToName.Add('2', StringDecoder2.DecodeString(1580579552));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579552), '2');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579552), 50);
		this.codeToName[50] = StringDecoder2.DecodeString(1580579552);
		this.charToName.Add('²', StringDecoder2.DecodeString(1580564535));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580564535), '²');
		this.charToName.Add('u', StringDecoder2.DecodeString(1580674482));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580674482), 'u');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580674482), 117);
		this.codeToName[117] = StringDecoder2.DecodeString(1580674482);
		this.charToName.Add('ú', StringDecoder2.DecodeString(1580567943));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580567943), 'ú');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580567943), 156);
		this.codeToName[156] = StringDecoder2.DecodeString(1580567943);
		this.charToName.Add('û', StringDecoder2.DecodeString(1580567962));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580567962), 'û');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580567962), 158);
		this.codeToName[158] = StringDecoder2.DecodeString(1580567962);
		this.charToName.Add('ü', StringDecoder2.DecodeString(1580567972));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580567972), 'ü');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580567972), 159);
		this.codeToName[159] = StringDecoder2.DecodeString(1580567972);
		this.charToName.Add('ù', StringDecoder2.DecodeString(1580567988));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580567988), 'ù');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580567988), 157);
		this.codeToName[157] = StringDecoder2.DecodeString(1580567988);
		this.charToName.Add('_', StringDecoder2.DecodeString(1580671735));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580671735), '_');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580671735), 95);
		this.codeToName[95] = StringDecoder2.DecodeString(1580671735);
		this.charToName.Add('v', StringDecoder2.DecodeString(1580717684));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580717684), 'v');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580717684), 118);
		this.codeToName[118] = StringDecoder2.DecodeString(1580717684);
		this.charToName.Add('w', StringDecoder2.DecodeString(1580719115));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580719115), 'w');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580719115), 119);
		this.codeToName[119] = StringDecoder2.DecodeString(1580719115);
		this.charToName.Add('x', StringDecoder2.DecodeString(1580719855));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580719855), 'x');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580719855), 120);
		this.codeToName[120] = StringDecoder2.DecodeString(1580719855);
		this.charToName.Add('y', StringDecoder2.DecodeString(1580719866));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580719866), 'y');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580719866), 121);
		this.codeToName[121] = StringDecoder2.DecodeString(1580719866);
		this.charToName.Add('ý', StringDecoder2.DecodeString(1580567627));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580567627), 'ý');
		// 'ÿ' has code 216 while 'ý' just above has none.
		this.charToName.Add('ÿ', StringDecoder2.DecodeString(1580567646));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580567646), 'ÿ');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580567646), 216);
		this.codeToName[216] = StringDecoder2.DecodeString(1580567646);
		this.charToName.Add('¥', StringDecoder2.DecodeString(1580566351));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580566351), '¥');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580566351), 180);
		this.codeToName[180] = StringDecoder2.DecodeString(1580566351);
		this.charToName.Add('z', StringDecoder2.DecodeString(1580565699));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580565699), 'z');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580565699), 122);
		this.codeToName[122] = StringDecoder2.DecodeString(1580565699);
		this.charToName.Add('ž', StringDecoder2.DecodeString(1580567662));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580567662), 'ž');
		// The last entry, '0' at 48, completes the ASCII block. From here on, every code from 32
		// to 126 has a name. The high slots listed at codeToName, along with 0–31 and 127, stay
		// null.
		this.charToName.Add('0', StringDecoder2.DecodeString(1580579541));
		this.nameToChar.Add(StringDecoder2.DecodeString(1580579541), '0');
		this.nameToCode.Add(StringDecoder2.DecodeString(1580579541), 48);
		this.codeToName[48] = StringDecoder2.DecodeString(1580579541);
	}

	/// <summary>
	/// Returns the single name kept for a character, so for '-', '`' and '\'' it gives the last
	/// name assigned. The Dictionary indexer throws KeyNotFoundException for a character the
	/// constructor never registered. A char? with no value is rejected by Dictionary with
	/// ArgumentNullException.
	/// </summary>
	public override string NameForCode(char? ch)
	{
		// Unlike LookupCode and LookupChar, this lookup has no presence check, so callers that
		// pass unregistered characters must catch the exception or check beforehand.
		string result = this.charToName[ch];
		return result;
	}

	/// <summary>
	/// Turns a byte code into its name. The answer is null for 0 and for any in-range code with no
	/// entry, such as 127 or 240. Values below 0 or above 255 fall outside the 256-slot array and
	/// throw IndexOutOfRangeException.
	/// </summary>
	public override string NameForCode(int charid)
	{
		// Code 0 is answered with null before indexing. The array slot for 0 is never filled
		// either, so both paths give null for it.
		string result = (charid == 0) ? null : this.codeToName[charid];
		return result;
	}

	/// <summary>
	/// Turns a name into its byte code, with -1 meaning "no code". -1 comes back for an unknown
	/// name and also for a name-only character such as the '€' entry. A null name is rejected by
	/// ContainsKey with ArgumentNullException.
	/// </summary>
	public override int LookupCode(string charname)
	{
		// Checking ContainsKey first avoids the KeyNotFoundException the indexer would throw for
		// an unknown name. The price is two hash lookups for a known name.
		bool flag = !this.nameToCode.ContainsKey(charname);
		int result;
		if (flag)
		{
			result = -1;
		}
		else
		{
			// .Value is safe because the constructor stores only concrete numbers. Example: the
			// name that NameForCode(65) returns yields 65 here.
			result = this.nameToCode[charname].Value;
		}
		return result;
	}

	/// <summary>
	/// Turns a name into its character. Every registered name resolves, including the older names
	/// for '-', '`' and '\'', and the name-only characters that have no code. A null name throws
	/// ArgumentNullException from ContainsKey.
	/// </summary>
	public override char LookupChar(string charname)
	{
		bool flag = !this.nameToChar.ContainsKey(charname);
		char result;
		if (flag)
		{
			result = '\uffff';
		}
		else
		{
			// Values are non-null chars set by the constructor, so .Value succeeds for every key
			// that passed the ContainsKey test above.
			result = this.nameToChar[charname].Value;
		}
		return result;
	}

	/// <summary>
	/// Returns a fixed string from StringDecoder2.DecodeString. Nothing in these tables reads it.
	/// Each call decodes it again, so callers get an equal string each time only if the decoder is
	/// deterministic.
	/// </summary>
	public override string GetGlyphPrefix()
	{
		return StringDecoder2.DecodeString(1580631092);
	}

	/// <summary>
	/// Returns another fixed decoded string identifying this table to GlyphNameTable2 callers. Like
	/// the prefix, it is decoded on every call rather than stored in a field.
	/// </summary>
	public override string GetEncodingName()
	{
		return StringDecoder2.DecodeString(1580643558);
	}
}
