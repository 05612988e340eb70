using System.Collections.Generic;
using System.Text;

/// <summary>
/// Sealed, so the lookup behaviour of each override below is final for this table. All instance
/// state lives in the four collections declared next. Only the constructor writes to them; the six
/// override methods only read. A maintainer changing one direction of the mapping has to change the
/// matching entries in the other three collections as well.
/// </summary>
internal sealed class StandardEncodingTable : GlyphNameTable2
{
    /// <summary>
    /// Character-to-name direction, read by NameForCode(char?). It is keyed by char? so that it
    /// matches that override's parameter type. It holds one name per character. A character
    /// registered more than once in the constructor ('-', '`' and '\'' are) keeps only the name
    /// from its last registration, because the dictionary indexer replaces an existing key instead
    /// of throwing.
    /// </summary>
    private Dictionary<char?, string> nameByChar = new Dictionary<char?, string>();
    /// <summary>
    /// Name-to-character direction, read by LookupChar. Several names may map to the same
    /// character. The three names registered for '-' all map here to '-', and the two names each
    /// for '`' and '\'' do the same, so the mapping can't be inverted through nameByChar without
    /// losing names.
    /// </summary>
    private Dictionary<string, char?> charByName = new Dictionary<string, char?>();
    /// <summary>
    /// Name-to-code direction, read by LookupCode. The values are int?, but every value the
    /// constructor stores is a plain non-null integer literal, so LookupCode can read .Value
    /// without a null check. A new entry added with a null code would break that assumption and
    /// make LookupCode throw.
    /// </summary>
    private Dictionary<string, int?> codeByName = new Dictionary<string, int?>();
    /// <summary>
    /// Code-to-name direction, indexed directly by the code, so it holds exactly one slot for each
    /// value 0 to 255. Slots the constructor never assigns keep the array default of null: codes 0
    /// to 23, 127, 159 and 173. Every other code from 24 to 255 is assigned exactly once.
    /// NameForCode(int) returns the null in an empty slot as its 'no name' result.
    /// </summary>
    private string[] nameByCode = new string[256];
    /// <summary>
    /// Registers 229 entries, and every entry follows the same four-line pattern with one decoder
    /// id, one character and one code. StringDecoder2.GetString is called separately on each of the
    /// four lines of an entry with the same id, so every entry triggers four decoding calls. The
    /// order of entries has no effect on the results, except where a key repeats; there the later
    /// line wins, as described at the repeated '-', '`' and '\'' entries further down.
    /// </summary>
    public StandardEncodingTable()
    {
        // Traced for this first entry: the decoded name is stored under 'A', 'A' is stored under
        // that name, 65 is stored under that name, and slot 65 receives the name. Afterwards
        // NameForCode('A') and NameForCode(65) return the same string, LookupCode of that string
        // returns 65 and LookupChar of it returns 'A'. Any new entry needs all four lines with the
        // same id, character and code, or the four directions stop agreeing.
        this.nameByChar['A'] = StringDecoder2.GetString(1580727373);
        this.charByName[StringDecoder2.GetString(1580727373)] = 'A';
        this.codeByName[StringDecoder2.GetString(1580727373)] = 65;
        this.nameByCode[65] = StringDecoder2.GetString(1580727373);
        // Accented capitals sit at codes 192 to 222, interleaved with the plain capitals next to
        // their base letter rather than in code order. For this group the code equals the
        // character's UTF-16 value, as for 'Æ', which is U+00C6, or 198. That equality isn't a
        // rule of the table, and later entries break it, so a code must always be read from the
        // table, never computed from the character.
        this.nameByChar['Æ'] = StringDecoder2.GetString(1580564823);
        this.charByName[StringDecoder2.GetString(1580564823)] = 'Æ';
        this.codeByName[StringDecoder2.GetString(1580564823)] = 198;
        this.nameByCode[198] = StringDecoder2.GetString(1580564823);
        this.nameByChar['Á'] = StringDecoder2.GetString(1580564651);
        this.charByName[StringDecoder2.GetString(1580564651)] = 'Á';
        this.codeByName[StringDecoder2.GetString(1580564651)] = 193;
        this.nameByCode[193] = StringDecoder2.GetString(1580564651);
        this.nameByChar['Â'] = StringDecoder2.GetString(1580564670);
        this.charByName[StringDecoder2.GetString(1580564670)] = 'Â';
        this.codeByName[StringDecoder2.GetString(1580564670)] = 194;
        this.nameByCode[194] = StringDecoder2.GetString(1580564670);
        this.nameByChar['Ä'] = StringDecoder2.GetString(1580565320);
        this.charByName[StringDecoder2.GetString(1580565320)] = 'Ä';
        this.codeByName[StringDecoder2.GetString(1580565320)] = 196;
        this.nameByCode[196] = StringDecoder2.GetString(1580565320);
        this.nameByChar['À'] = StringDecoder2.GetString(1580565336);
        this.charByName[StringDecoder2.GetString(1580565336)] = 'À';
        this.codeByName[StringDecoder2.GetString(1580565336)] = 192;
        this.nameByCode[192] = StringDecoder2.GetString(1580565336);
        this.nameByChar['Å'] = StringDecoder2.GetString(1580565359);
        this.charByName[StringDecoder2.GetString(1580565359)] = 'Å';
        this.codeByName[StringDecoder2.GetString(1580565359)] = 197;
        this.nameByCode[197] = StringDecoder2.GetString(1580565359);
        this.nameByChar['Ã'] = StringDecoder2.GetString(1580565347);
        this.charByName[StringDecoder2.GetString(1580565347)] = 'Ã';
        this.codeByName[StringDecoder2.GetString(1580565347)] = 195;
        this.nameByCode[195] = StringDecoder2.GetString(1580565347);
        // Plain capitals 'A' to 'Z' take codes 65 to 90, the same numbers as their ASCII values.
        // Because each of these characters and codes appears only once in the table, the four
        // lookups for them always round-trip: code to name to character gives back the character
        // whose value is the code.
        this.nameByChar['B'] = StringDecoder2.GetString(1580727562);
        this.charByName[StringDecoder2.GetString(1580727562)] = 'B';
        this.codeByName[StringDecoder2.GetString(1580727562)] = 66;
        this.nameByCode[66] = StringDecoder2.GetString(1580727562);
        this.nameByChar['C'] = StringDecoder2.GetString(1580565778);
        this.charByName[StringDecoder2.GetString(1580565778)] = 'C';
        this.codeByName[StringDecoder2.GetString(1580565778)] = 67;
        this.nameByCode[67] = StringDecoder2.GetString(1580565778);
        this.nameByChar['Ç'] = StringDecoder2.GetString(1580565366);
        this.charByName[StringDecoder2.GetString(1580565366)] = 'Ç';
        this.codeByName[StringDecoder2.GetString(1580565366)] = 199;
        this.nameByCode[199] = StringDecoder2.GetString(1580565366);
        this.nameByChar['D'] = StringDecoder2.GetString(1580717241);
        this.charByName[StringDecoder2.GetString(1580717241)] = 'D';
        this.codeByName[StringDecoder2.GetString(1580717241)] = 68;
        this.nameByCode[68] = StringDecoder2.GetString(1580717241);
        this.nameByChar['E'] = StringDecoder2.GetString(1580565802);
        this.charByName[StringDecoder2.GetString(1580565802)] = 'E';
        this.codeByName[StringDecoder2.GetString(1580565802)] = 69;
        this.nameByCode[69] = StringDecoder2.GetString(1580565802);
        this.nameByChar['É'] = StringDecoder2.GetString(1580565255);
        this.charByName[StringDecoder2.GetString(1580565255)] = 'É';
        this.codeByName[StringDecoder2.GetString(1580565255)] = 201;
        this.nameByCode[201] = StringDecoder2.GetString(1580565255);
        this.nameByChar['Ê'] = StringDecoder2.GetString(1580565274);
        this.charByName[StringDecoder2.GetString(1580565274)] = 'Ê';
        this.codeByName[StringDecoder2.GetString(1580565274)] = 202;
        this.nameByCode[202] = StringDecoder2.GetString(1580565274);
        this.nameByChar['Ë'] = StringDecoder2.GetString(1580565284);
        this.charByName[StringDecoder2.GetString(1580565284)] = 'Ë';
        this.codeByName[StringDecoder2.GetString(1580565284)] = 203;
        this.nameByCode[203] = StringDecoder2.GetString(1580565284);
        this.nameByChar['È'] = StringDecoder2.GetString(1580565300);
        this.charByName[StringDecoder2.GetString(1580565300)] = 'È';
        this.codeByName[StringDecoder2.GetString(1580565300)] = 200;
        this.nameByCode[200] = StringDecoder2.GetString(1580565300);
        // 'Ð' at 208 and, further on, 'Þ' at 222 complete the capital block of 192 to 222. The one
        // code in that numeric range that isn't a capital letter is 215, registered further down
        // for '×' among the 'm' entries. So a check such as 'code between 192 and 222' doesn't
        // identify capitals in this table.
        this.nameByChar['Ð'] = StringDecoder2.GetString(1580564903);
        this.charByName[StringDecoder2.GetString(1580564903)] = 'Ð';
        this.codeByName[StringDecoder2.GetString(1580564903)] = 208;
        this.nameByCode[208] = StringDecoder2.GetString(1580564903);
        // Here the code and the character's value differ: '€' is U+20AC, well beyond one byte, yet
        // it is stored at code 160. LookupCode of this entry's name returns 160, and casting the
        // character to int would give 8364. Code that needs the byte for a character must go
        // through nameByChar and then codeByName, not through a numeric conversion.
        this.nameByChar['€'] = StringDecoder2.GetString(1580583361);
        this.charByName[StringDecoder2.GetString(1580583361)] = '€';
        this.codeByName[StringDecoder2.GetString(1580583361)] = 160;
        this.nameByCode[160] = StringDecoder2.GetString(1580583361);
        this.nameByChar['F'] = StringDecoder2.GetString(1580565794);
        this.charByName[StringDecoder2.GetString(1580565794)] = 'F';
        this.codeByName[StringDecoder2.GetString(1580565794)] = 70;
        this.nameByCode[70] = StringDecoder2.GetString(1580565794);
        this.nameByChar['G'] = StringDecoder2.GetString(1580565818);
        this.charByName[StringDecoder2.GetString(1580565818)] = 'G';
        this.codeByName[StringDecoder2.GetString(1580565818)] = 71;
        this.nameByCode[71] = StringDecoder2.GetString(1580565818);
        this.nameByChar['H'] = StringDecoder2.GetString(1580565810);
        this.charByName[StringDecoder2.GetString(1580565810)] = 'H';
        this.codeByName[StringDecoder2.GetString(1580565810)] = 72;
        this.nameByCode[72] = StringDecoder2.GetString(1580565810);
        this.nameByChar['I'] = StringDecoder2.GetString(1580727643);
        this.charByName[StringDecoder2.GetString(1580727643)] = 'I';
        this.codeByName[StringDecoder2.GetString(1580727643)] = 73;
        this.nameByCode[73] = StringDecoder2.GetString(1580727643);
        this.nameByChar['Í'] = StringDecoder2.GetString(1580565451);
        this.charByName[StringDecoder2.GetString(1580565451)] = 'Í';
        this.codeByName[StringDecoder2.GetString(1580565451)] = 205;
        this.nameByCode[205] = StringDecoder2.GetString(1580565451);
        this.nameByChar['Î'] = StringDecoder2.GetString(1580565470);
        this.charByName[StringDecoder2.GetString(1580565470)] = 'Î';
        this.codeByName[StringDecoder2.GetString(1580565470)] = 206;
        this.nameByCode[206] = StringDecoder2.GetString(1580565470);
        this.nameByChar['Ï'] = StringDecoder2.GetString(1580565480);
        this.charByName[StringDecoder2.GetString(1580565480)] = 'Ï';
        this.codeByName[StringDecoder2.GetString(1580565480)] = 207;
        this.nameByCode[207] = StringDecoder2.GetString(1580565480);
        this.nameByChar['Ì'] = StringDecoder2.GetString(1580565496);
        this.charByName[StringDecoder2.GetString(1580565496)] = 'Ì';
        this.codeByName[StringDecoder2.GetString(1580565496)] = 204;
        this.nameByCode[204] = StringDecoder2.GetString(1580565496);
        this.nameByChar['J'] = StringDecoder2.GetString(1580565962);
        this.charByName[StringDecoder2.GetString(1580565962)] = 'J';
        this.codeByName[StringDecoder2.GetString(1580565962)] = 74;
        this.nameByCode[74] = StringDecoder2.GetString(1580565962);
        this.nameByChar['K'] = StringDecoder2.GetString(1580565954);
        this.charByName[StringDecoder2.GetString(1580565954)] = 'K';
        this.codeByName[StringDecoder2.GetString(1580565954)] = 75;
        this.nameByCode[75] = StringDecoder2.GetString(1580565954);
        this.nameByChar['L'] = StringDecoder2.GetString(1580565978);
        this.charByName[StringDecoder2.GetString(1580565978)] = 'L';
        this.codeByName[StringDecoder2.GetString(1580565978)] = 76;
        this.nameByCode[76] = StringDecoder2.GetString(1580565978);
        // Codes 149 to 153 hold five letters outside the Latin-1 range: 'Ł', 'Œ', 'Š', 'Ÿ' and
        // 'Ž'. They are spread among the capitals in alphabetical position instead of being
        // grouped by code. Their lowercase partners take 154 to 158, together with the dotless 'ı'
        // at 154, in the lowercase part of the constructor.
        this.nameByChar['Ł'] = StringDecoder2.GetString(1580564856);
        this.charByName[StringDecoder2.GetString(1580564856)] = 'Ł';
        this.codeByName[StringDecoder2.GetString(1580564856)] = 149;
        this.nameByCode[149] = StringDecoder2.GetString(1580564856);
        this.nameByChar['M'] = StringDecoder2.GetString(1580565970);
        this.charByName[StringDecoder2.GetString(1580565970)] = 'M';
        this.codeByName[StringDecoder2.GetString(1580565970)] = 77;
        this.nameByCode[77] = StringDecoder2.GetString(1580565970);
        this.nameByChar['N'] = StringDecoder2.GetString(1580565994);
        this.charByName[StringDecoder2.GetString(1580565994)] = 'N';
        this.codeByName[StringDecoder2.GetString(1580565994)] = 78;
        this.nameByCode[78] = StringDecoder2.GetString(1580565994);
        this.nameByChar['Ñ'] = StringDecoder2.GetString(1580565391);
        this.charByName[StringDecoder2.GetString(1580565391)] = 'Ñ';
        this.codeByName[StringDecoder2.GetString(1580565391)] = 209;
        this.nameByCode[209] = StringDecoder2.GetString(1580565391);
        this.nameByChar['O'] = StringDecoder2.GetString(1580565986);
        this.charByName[StringDecoder2.GetString(1580565986)] = 'O';
        this.codeByName[StringDecoder2.GetString(1580565986)] = 79;
        this.nameByCode[79] = StringDecoder2.GetString(1580565986);
        // 'Œ' shares its base letter with 'O' at 79 and the accented O forms at 210 to 214 and
        // 216, but these are unrelated entries. Nothing in the table links a letter to its
        // accented or ligature variants. Each character has its own name, and each name has its
        // own code.
        this.nameByChar['Œ'] = StringDecoder2.GetString(1580564738);
        this.charByName[StringDecoder2.GetString(1580564738)] = 'Œ';
        this.codeByName[StringDecoder2.GetString(1580564738)] = 150;
        this.nameByCode[150] = StringDecoder2.GetString(1580564738);
        this.nameByChar['Ó'] = StringDecoder2.GetString(1580565378);
        this.charByName[StringDecoder2.GetString(1580565378)] = 'Ó';
        this.codeByName[StringDecoder2.GetString(1580565378)] = 211;
        this.nameByCode[211] = StringDecoder2.GetString(1580565378);
        this.nameByChar['Ô'] = StringDecoder2.GetString(1580565393);
        this.charByName[StringDecoder2.GetString(1580565393)] = 'Ô';
        this.codeByName[StringDecoder2.GetString(1580565393)] = 212;
        this.nameByCode[212] = StringDecoder2.GetString(1580565393);
        this.nameByChar['Ö'] = StringDecoder2.GetString(1580565411);
        this.charByName[StringDecoder2.GetString(1580565411)] = 'Ö';
        this.codeByName[StringDecoder2.GetString(1580565411)] = 214;
        this.nameByCode[214] = StringDecoder2.GetString(1580565411);
        this.nameByChar['Ò'] = StringDecoder2.GetString(1580565427);
        this.charByName[StringDecoder2.GetString(1580565427)] = 'Ò';
        this.codeByName[StringDecoder2.GetString(1580565427)] = 210;
        this.nameByCode[210] = StringDecoder2.GetString(1580565427);
        this.nameByChar['Ø'] = StringDecoder2.GetString(1580564751);
        this.charByName[StringDecoder2.GetString(1580564751)] = 'Ø';
        this.codeByName[StringDecoder2.GetString(1580564751)] = 216;
        this.nameByCode[216] = StringDecoder2.GetString(1580564751);
        this.nameByChar['Õ'] = StringDecoder2.GetString(1580565062);
        this.charByName[StringDecoder2.GetString(1580565062)] = 'Õ';
        this.codeByName[StringDecoder2.GetString(1580565062)] = 213;
        this.nameByCode[213] = StringDecoder2.GetString(1580565062);
        this.nameByChar['P'] = StringDecoder2.GetString(1580727666);
        this.charByName[StringDecoder2.GetString(1580727666)] = 'P';
        this.codeByName[StringDecoder2.GetString(1580727666)] = 80;
        this.nameByCode[80] = StringDecoder2.GetString(1580727666);
        this.nameByChar['Q'] = StringDecoder2.GetString(1580566010);
        this.charByName[StringDecoder2.GetString(1580566010)] = 'Q';
        this.codeByName[StringDecoder2.GetString(1580566010)] = 81;
        this.nameByCode[81] = StringDecoder2.GetString(1580566010);
        this.nameByChar['R'] = StringDecoder2.GetString(1580666656);
        this.charByName[StringDecoder2.GetString(1580666656)] = 'R';
        this.codeByName[StringDecoder2.GetString(1580666656)] = 82;
        this.nameByCode[82] = StringDecoder2.GetString(1580666656);
        this.nameByChar['S'] = StringDecoder2.GetString(1580566002);
        this.charByName[StringDecoder2.GetString(1580566002)] = 'S';
        this.codeByName[StringDecoder2.GetString(1580566002)] = 83;
        this.nameByCode[83] = StringDecoder2.GetString(1580566002);
        // 'Š' at 151 is another entry whose code bears no relation to its UTF-16 value, U+0160.
        // Any attempt to compare codes with character values outside 32 to 126 and 161 to 255 will
        // disagree for entries like this one.
        this.nameByChar['Š'] = StringDecoder2.GetString(1580565077);
        this.charByName[StringDecoder2.GetString(1580565077)] = 'Š';
        this.codeByName[StringDecoder2.GetString(1580565077)] = 151;
        this.nameByCode[151] = StringDecoder2.GetString(1580565077);
        this.nameByChar['T'] = StringDecoder2.GetString(1580565898);
        this.charByName[StringDecoder2.GetString(1580565898)] = 'T';
        this.codeByName[StringDecoder2.GetString(1580565898)] = 84;
        this.nameByCode[84] = StringDecoder2.GetString(1580565898);
        this.nameByChar['Þ'] = StringDecoder2.GetString(1580564574);
        this.charByName[StringDecoder2.GetString(1580564574)] = 'Þ';
        this.codeByName[StringDecoder2.GetString(1580564574)] = 222;
        this.nameByCode[222] = StringDecoder2.GetString(1580564574);
        this.nameByChar['U'] = StringDecoder2.GetString(1580565890);
        this.charByName[StringDecoder2.GetString(1580565890)] = 'U';
        this.codeByName[StringDecoder2.GetString(1580565890)] = 85;
        this.nameByCode[85] = StringDecoder2.GetString(1580565890);
        this.nameByChar['Ú'] = StringDecoder2.GetString(1580565096);
        this.charByName[StringDecoder2.GetString(1580565096)] = 'Ú';
        this.codeByName[StringDecoder2.GetString(1580565096)] = 218;
        this.nameByCode[218] = StringDecoder2.GetString(1580565096);
        this.nameByChar['Û'] = StringDecoder2.GetString(1580565119);
        this.charByName[StringDecoder2.GetString(1580565119)] = 'Û';
        this.codeByName[StringDecoder2.GetString(1580565119)] = 219;
        this.nameByCode[219] = StringDecoder2.GetString(1580565119);
        this.nameByChar['Ü'] = StringDecoder2.GetString(1580565001);
        this.charByName[StringDecoder2.GetString(1580565001)] = 'Ü';
        this.codeByName[StringDecoder2.GetString(1580565001)] = 220;
        this.nameByCode[220] = StringDecoder2.GetString(1580565001);
        this.nameByChar['Ù'] = StringDecoder2.GetString(1580565017);
        this.charByName[StringDecoder2.GetString(1580565017)] = 'Ù';
        this.codeByName[StringDecoder2.GetString(1580565017)] = 217;
        this.nameByCode[217] = StringDecoder2.GetString(1580565017);
        this.nameByChar['V'] = StringDecoder2.GetString(1580565914);
        this.charByName[StringDecoder2.GetString(1580565914)] = 'V';
        this.codeByName[StringDecoder2.GetString(1580565914)] = 86;
        this.nameByCode[86] = StringDecoder2.GetString(1580565914);
        this.nameByChar['W'] = StringDecoder2.GetString(1580565906);
        this.charByName[StringDecoder2.GetString(1580565906)] = 'W';
        this.codeByName[StringDecoder2.GetString(1580565906)] = 87;
        this.nameByCode[87] = StringDecoder2.GetString(1580565906);
        this.nameByChar['X'] = StringDecoder2.GetString(1580565930);
        this.charByName[StringDecoder2.GetString(1580565930)] = 'X';
        this.codeByName[StringDecoder2.GetString(1580565930)] = 88;
        this.nameByCode[88] = StringDecoder2.GetString(1580565930);
        this.nameByChar['Y'] = StringDecoder2.GetString(1580565922);
        this.charByName[StringDecoder2.GetString(1580565922)] = 'Y';
        this.codeByName[StringDecoder2.GetString(1580565922)] = 89;
        this.nameByCode[89] = StringDecoder2.GetString(1580565922);
        this.nameByChar['Ý'] = StringDecoder2.GetString(1580565036);
        this.charByName[StringDecoder2.GetString(1580565036)] = 'Ý';
        this.codeByName[StringDecoder2.GetString(1580565036)] = 221;
        this.nameByCode[221] = StringDecoder2.GetString(1580565036);
        // 'Ÿ' at 152 is the capital counterpart of 'ÿ', which sits at 255 near the end of the
        // constructor. The two codes aren't separated by a fixed offset, so case conversion can't
        // be done by arithmetic on codes. It has to go through the characters and then look the
        // result up again.
        this.nameByChar['Ÿ'] = StringDecoder2.GetString(1580565027);
        this.charByName[StringDecoder2.GetString(1580565027)] = 'Ÿ';
        this.codeByName[StringDecoder2.GetString(1580565027)] = 152;
        this.nameByCode[152] = StringDecoder2.GetString(1580565027);
        this.nameByChar['Z'] = StringDecoder2.GetString(1580565946);
        this.charByName[StringDecoder2.GetString(1580565946)] = 'Z';
        this.codeByName[StringDecoder2.GetString(1580565946)] = 90;
        this.nameByCode[90] = StringDecoder2.GetString(1580565946);
        this.nameByChar['Ž'] = StringDecoder2.GetString(1580565043);
        this.charByName[StringDecoder2.GetString(1580565043)] = 'Ž';
        this.codeByName[StringDecoder2.GetString(1580565043)] = 153;
        this.nameByCode[153] = StringDecoder2.GetString(1580565043);
        // From here on, lowercase letters are interleaved with punctuation, digits and symbols in
        // an order unrelated to either the character or the code. To find whether a given code or
        // character is already registered, search the whole constructor, since the entries aren't
        // sorted by either key.
        this.nameByChar['a'] = StringDecoder2.GetString(1580565531);
        this.charByName[StringDecoder2.GetString(1580565531)] = 'a';
        this.codeByName[StringDecoder2.GetString(1580565531)] = 97;
        this.nameByCode[97] = StringDecoder2.GetString(1580565531);
        this.nameByChar['á'] = StringDecoder2.GetString(1580565190);
        this.charByName[StringDecoder2.GetString(1580565190)] = 'á';
        this.codeByName[StringDecoder2.GetString(1580565190)] = 225;
        this.nameByCode[225] = StringDecoder2.GetString(1580565190);
        this.nameByChar['â'] = StringDecoder2.GetString(1580565205);
        this.charByName[StringDecoder2.GetString(1580565205)] = 'â';
        this.codeByName[StringDecoder2.GetString(1580565205)] = 226;
        this.nameByCode[226] = StringDecoder2.GetString(1580565205);
        // '´' at 180 appears among the 'a' entries even though it is a standalone spacing accent.
        // Its code does match its Latin-1 value, U+00B4. Contrast the other spacing accents at
        // codes 24 to 31, whose codes don't match their character values.
        this.nameByChar['´'] = StringDecoder2.GetString(1580566058);
        this.charByName[StringDecoder2.GetString(1580566058)] = '´';
        this.codeByName[StringDecoder2.GetString(1580566058)] = 180;
        this.nameByCode[180] = StringDecoder2.GetString(1580566058);
        this.nameByChar['ä'] = StringDecoder2.GetString(1580565223);
        this.charByName[StringDecoder2.GetString(1580565223)] = 'ä';
        this.codeByName[StringDecoder2.GetString(1580565223)] = 228;
        this.nameByCode[228] = StringDecoder2.GetString(1580565223);
        this.nameByChar['æ'] = StringDecoder2.GetString(1580605739);
        this.charByName[StringDecoder2.GetString(1580605739)] = 'æ';
        this.codeByName[StringDecoder2.GetString(1580605739)] = 230;
        this.nameByCode[230] = StringDecoder2.GetString(1580605739);
        this.nameByChar['à'] = StringDecoder2.GetString(1580565239);
        this.charByName[StringDecoder2.GetString(1580565239)] = 'à';
        this.codeByName[StringDecoder2.GetString(1580565239)] = 224;
        this.nameByCode[224] = StringDecoder2.GetString(1580565239);
        // ASCII punctuation such as '&' at 38 keeps its ASCII value as its code. Every code from
        // 32 to 126 is assigned somewhere in this constructor. So for printable ASCII input,
        // NameForCode(int) never returns null and never reaches an unassigned slot.
        this.nameByChar['&'] = StringDecoder2.GetString(1580579418);
        this.charByName[StringDecoder2.GetString(1580579418)] = '&';
        this.codeByName[StringDecoder2.GetString(1580579418)] = 38;
        this.nameByCode[38] = StringDecoder2.GetString(1580579418);
        this.nameByChar['å'] = StringDecoder2.GetString(1580565130);
        this.charByName[StringDecoder2.GetString(1580565130)] = 'å';
        this.codeByName[StringDecoder2.GetString(1580565130)] = 229;
        this.nameByCode[229] = StringDecoder2.GetString(1580565130);
        this.nameByChar['^'] = StringDecoder2.GetString(1580565625);
        this.charByName[StringDecoder2.GetString(1580565625)] = '^';
        this.codeByName[StringDecoder2.GetString(1580565625)] = 94;
        this.nameByCode[94] = StringDecoder2.GetString(1580565625);
        this.nameByChar['~'] = StringDecoder2.GetString(1580565754);
        this.charByName[StringDecoder2.GetString(1580565754)] = '~';
        this.codeByName[StringDecoder2.GetString(1580565754)] = 126;
        this.nameByCode[126] = StringDecoder2.GetString(1580565754);
        this.nameByChar['*'] = StringDecoder2.GetString(1580579348);
        this.charByName[StringDecoder2.GetString(1580579348)] = '*';
        this.codeByName[StringDecoder2.GetString(1580579348)] = 42;
        this.nameByCode[42] = StringDecoder2.GetString(1580579348);
        this.nameByChar['@'] = StringDecoder2.GetString(1580565787);
        this.charByName[StringDecoder2.GetString(1580565787)] = '@';
        this.codeByName[StringDecoder2.GetString(1580565787)] = 64;
        this.nameByCode[64] = StringDecoder2.GetString(1580565787);
        this.nameByChar['ã'] = StringDecoder2.GetString(1580565150);
        this.charByName[StringDecoder2.GetString(1580565150)] = 'ã';
        this.codeByName[StringDecoder2.GetString(1580565150)] = 227;
        this.nameByCode[227] = StringDecoder2.GetString(1580565150);
        this.nameByChar['b'] = StringDecoder2.GetString(1580711592);
        this.charByName[StringDecoder2.GetString(1580711592)] = 'b';
        this.codeByName[StringDecoder2.GetString(1580711592)] = 98;
        this.nameByCode[98] = StringDecoder2.GetString(1580711592);
        this.nameByChar['\\'] = StringDecoder2.GetString(1580565596);
        this.charByName[StringDecoder2.GetString(1580565596)] = '\\';
        this.codeByName[StringDecoder2.GetString(1580565596)] = 92;
        this.nameByCode[92] = StringDecoder2.GetString(1580565596);
        this.nameByChar['|'] = StringDecoder2.GetString(1580672223);
        this.charByName[StringDecoder2.GetString(1580672223)] = '|';
        this.codeByName[StringDecoder2.GetString(1580672223)] = 124;
        this.nameByCode[124] = StringDecoder2.GetString(1580672223);
        this.nameByChar['{'] = StringDecoder2.GetString(1580565723);
        this.charByName[StringDecoder2.GetString(1580565723)] = '{';
        this.codeByName[StringDecoder2.GetString(1580565723)] = 123;
        this.nameByCode[123] = StringDecoder2.GetString(1580565723);
        this.nameByChar['}'] = StringDecoder2.GetString(1580565739);
        this.charByName[StringDecoder2.GetString(1580565739)] = '}';
        this.codeByName[StringDecoder2.GetString(1580565739)] = 125;
        this.nameByCode[125] = StringDecoder2.GetString(1580565739);
        this.nameByChar['['] = StringDecoder2.GetString(1580565938);
        this.charByName[StringDecoder2.GetString(1580565938)] = '[';
        this.codeByName[StringDecoder2.GetString(1580565938)] = 91;
        this.nameByCode[91] = StringDecoder2.GetString(1580565938);
        this.nameByChar[']'] = StringDecoder2.GetString(1580565612);
        this.charByName[StringDecoder2.GetString(1580565612)] = ']';
        this.codeByName[StringDecoder2.GetString(1580565612)] = 93;
        this.nameByCode[93] = StringDecoder2.GetString(1580565612);
        // '˘' takes code 24, the lowest assigned code. Codes 24 to 31 hold eight spacing accents:
        // '˘', 'ˇ', 'ˆ', '˙', 'ʺ', '˛', '˚' and '˜'. Each one's character value is far above 31,
        // so these codes only make sense as table positions. Codes 0 to 23 below them stay null in
        // nameByCode.
        this.nameByChar['˘'] = StringDecoder2.GetString(1580566224);
        this.charByName[StringDecoder2.GetString(1580566224)] = '˘';
        this.codeByName[StringDecoder2.GetString(1580566224)] = 24;
        this.nameByCode[24] = StringDecoder2.GetString(1580566224);
        this.nameByChar['¦'] = StringDecoder2.GetString(1580564592);
        this.charByName[StringDecoder2.GetString(1580564592)] = '¦';
        this.codeByName[StringDecoder2.GetString(1580564592)] = 166;
        this.nameByCode[166] = StringDecoder2.GetString(1580564592);
        // '•' starts the block of codes 128 to 158. All 31 of those codes are assigned, and for
        // none of them does the code equal the numeric value of the character. Examples are '•'
        // (U+2022) at 128, '…' at 131 and '™' at 146. Code 159 just after the block is left
        // unassigned.
        this.nameByChar['•'] = StringDecoder2.GetString(1580566404);
        this.charByName[StringDecoder2.GetString(1580566404)] = '•';
        this.codeByName[StringDecoder2.GetString(1580566404)] = 128;
        this.nameByCode[128] = StringDecoder2.GetString(1580566404);
        this.nameByChar['c'] = StringDecoder2.GetString(1580665465);
        this.charByName[StringDecoder2.GetString(1580665465)] = 'c';
        this.codeByName[StringDecoder2.GetString(1580665465)] = 99;
        this.nameByCode[99] = StringDecoder2.GetString(1580665465);
        this.nameByChar['ˇ'] = StringDecoder2.GetString(1580564812);
        this.charByName[StringDecoder2.GetString(1580564812)] = 'ˇ';
        this.codeByName[StringDecoder2.GetString(1580564812)] = 25;
        this.nameByCode[25] = StringDecoder2.GetString(1580564812);
        this.nameByChar['ç'] = StringDecoder2.GetString(1580565165);
        this.charByName[StringDecoder2.GetString(1580565165)] = 'ç';
        this.codeByName[StringDecoder2.GetString(1580565165)] = 231;
        this.nameByCode[231] = StringDecoder2.GetString(1580565165);
        this.nameByChar['¸'] = StringDecoder2.GetString(1580566174);
        this.charByName[StringDecoder2.GetString(1580566174)] = '¸';
        this.codeByName[StringDecoder2.GetString(1580566174)] = 184;
        this.nameByCode[184] = StringDecoder2.GetString(1580566174);
        this.nameByChar['¢'] = StringDecoder2.GetString(1580565652);
        this.charByName[StringDecoder2.GetString(1580565652)] = '¢';
        this.codeByName[StringDecoder2.GetString(1580565652)] = 162;
        this.nameByCode[162] = StringDecoder2.GetString(1580565652);
        this.nameByChar['ˆ'] = StringDecoder2.GetString(1580566078);
        this.charByName[StringDecoder2.GetString(1580566078)] = 'ˆ';
        this.codeByName[StringDecoder2.GetString(1580566078)] = 26;
        this.nameByCode[26] = StringDecoder2.GetString(1580566078);
        this.nameByChar[':'] = StringDecoder2.GetString(1580565835);
        this.charByName[StringDecoder2.GetString(1580565835)] = ':';
        this.codeByName[StringDecoder2.GetString(1580565835)] = 58;
        this.nameByCode[58] = StringDecoder2.GetString(1580565835);
        this.nameByChar[','] = StringDecoder2.GetString(1580579390);
        this.charByName[StringDecoder2.GetString(1580579390)] = ',';
        this.codeByName[StringDecoder2.GetString(1580579390)] = 44;
        this.nameByCode[44] = StringDecoder2.GetString(1580579390);
        this.nameByChar['©'] = StringDecoder2.GetString(1580564635);
        this.charByName[StringDecoder2.GetString(1580564635)] = '©';
        this.codeByName[StringDecoder2.GetString(1580564635)] = 169;
        this.nameByCode[169] = StringDecoder2.GetString(1580564635);
        this.nameByChar['¤'] = StringDecoder2.GetString(1580566356);
        this.charByName[StringDecoder2.GetString(1580566356)] = '¤';
        this.codeByName[StringDecoder2.GetString(1580566356)] = 164;
        this.nameByCode[164] = StringDecoder2.GetString(1580566356);
        this.nameByChar['d'] = StringDecoder2.GetString(1580565523);
        this.charByName[StringDecoder2.GetString(1580565523)] = 'd';
        this.codeByName[StringDecoder2.GetString(1580565523)] = 100;
        this.nameByCode[100] = StringDecoder2.GetString(1580565523);
        // '†' at 129 and '‡' at 130 both sit in the 128 to 158 block. Like every entry there, they
        // appear next to other characters that share a leading letter rather than beside their
        // numeric neighbours, so adjacent codes are usually far apart in the constructor.
        this.nameByChar['†'] = StringDecoder2.GetString(1580566490);
        this.charByName[StringDecoder2.GetString(1580566490)] = '†';
        this.codeByName[StringDecoder2.GetString(1580566490)] = 129;
        this.nameByCode[129] = StringDecoder2.GetString(1580566490);
        this.nameByChar['‡'] = StringDecoder2.GetString(1580566505);
        this.charByName[StringDecoder2.GetString(1580566505)] = '‡';
        this.codeByName[StringDecoder2.GetString(1580566505)] = 130;
        this.nameByCode[130] = StringDecoder2.GetString(1580566505);
        this.nameByChar['°'] = StringDecoder2.GetString(1580564480);
        this.charByName[StringDecoder2.GetString(1580564480)] = '°';
        this.codeByName[StringDecoder2.GetString(1580564480)] = 176;
        this.nameByCode[176] = StringDecoder2.GetString(1580564480);
        this.nameByChar['¨'] = StringDecoder2.GetString(1580566260);
        this.charByName[StringDecoder2.GetString(1580566260)] = '¨';
        this.codeByName[StringDecoder2.GetString(1580566260)] = 168;
        this.nameByCode[168] = StringDecoder2.GetString(1580566260);
        this.nameByChar['÷'] = StringDecoder2.GetString(1580564605);
        this.charByName[StringDecoder2.GetString(1580564605)] = '÷';
        this.codeByName[StringDecoder2.GetString(1580564605)] = 247;
        this.nameByCode[247] = StringDecoder2.GetString(1580564605);
        this.nameByChar['$'] = StringDecoder2.GetString(1580579761);
        this.charByName[StringDecoder2.GetString(1580579761)] = '$';
        this.codeByName[StringDecoder2.GetString(1580579761)] = 36;
        this.nameByCode[36] = StringDecoder2.GetString(1580579761);
        this.nameByChar['˙'] = StringDecoder2.GetString(1580566244);
        this.charByName[StringDecoder2.GetString(1580566244)] = '˙';
        this.codeByName[StringDecoder2.GetString(1580566244)] = 27;
        this.nameByCode[27] = StringDecoder2.GetString(1580566244);
        // The dotless 'ı' is stored at 154 between the 'e' and dollar-sign entries, far from the
        // 'i' group where 'i' itself is registered at 105. LookupChar returns it as its own
        // character, not as 'i'.
        this.nameByChar['ı'] = StringDecoder2.GetString(1580564774);
        this.charByName[StringDecoder2.GetString(1580564774)] = 'ı';
        this.codeByName[StringDecoder2.GetString(1580564774)] = 154;
        this.nameByCode[154] = StringDecoder2.GetString(1580564774);
        this.nameByChar['e'] = StringDecoder2.GetString(1580565547);
        this.charByName[StringDecoder2.GetString(1580565547)] = 'e';
        this.codeByName[StringDecoder2.GetString(1580565547)] = 101;
        this.nameByCode[101] = StringDecoder2.GetString(1580565547);
        this.nameByChar['é'] = StringDecoder2.GetString(1580565154);
        this.charByName[StringDecoder2.GetString(1580565154)] = 'é';
        this.codeByName[StringDecoder2.GetString(1580565154)] = 233;
        this.nameByCode[233] = StringDecoder2.GetString(1580565154);
        this.nameByChar['ê'] = StringDecoder2.GetString(1580565169);
        this.charByName[StringDecoder2.GetString(1580565169)] = 'ê';
        this.codeByName[StringDecoder2.GetString(1580565169)] = 234;
        this.nameByCode[234] = StringDecoder2.GetString(1580565169);
        this.nameByChar['ë'] = StringDecoder2.GetString(1580567875);
        this.charByName[StringDecoder2.GetString(1580567875)] = 'ë';
        this.codeByName[StringDecoder2.GetString(1580567875)] = 235;
        this.nameByCode[235] = StringDecoder2.GetString(1580567875);
        this.nameByChar['è'] = StringDecoder2.GetString(1580567891);
        this.charByName[StringDecoder2.GetString(1580567891)] = 'è';
        this.codeByName[StringDecoder2.GetString(1580567891)] = 232;
        this.nameByCode[232] = StringDecoder2.GetString(1580567891);
        this.nameByChar['8'] = StringDecoder2.GetString(1580579490);
        this.charByName[StringDecoder2.GetString(1580579490)] = '8';
        this.codeByName[StringDecoder2.GetString(1580579490)] = 56;
        this.nameByCode[56] = StringDecoder2.GetString(1580579490);
        // '…' at 131 is a single character in this table, not three '.' characters. A caller that
        // splits text into chars and looks each one up finds this entry only if the input holds
        // the single U+2026 character.
        this.nameByChar['…'] = StringDecoder2.GetString(1580566122);
        this.charByName[StringDecoder2.GetString(1580566122)] = '…';
        this.codeByName[StringDecoder2.GetString(1580566122)] = 131;
        this.nameByCode[131] = StringDecoder2.GetString(1580566122);
        // First of three registrations for the character '-', here at code 132. The name stored
        // into nameByChar on this line is replaced twice, at the next entry and again at the entry
        // for code 45. This entry's name stays reachable through charByName, codeByName and
        // nameByCode[132].
        this.nameByChar['-'] = StringDecoder2.GetString(1580564800);
        this.charByName[StringDecoder2.GetString(1580564800)] = '-';
        this.codeByName[StringDecoder2.GetString(1580564800)] = 132;
        this.nameByCode[132] = StringDecoder2.GetString(1580564800);
        // Second registration for '-', at code 133. It replaces the previous entry's name in
        // nameByChar. charByName and codeByName keep separate keys, so LookupChar returns '-' for
        // both names and LookupCode returns 132 or 133 depending on the name passed.
        this.nameByChar['-'] = StringDecoder2.GetString(1580566471);
        this.charByName[StringDecoder2.GetString(1580566471)] = '-';
        this.codeByName[StringDecoder2.GetString(1580566471)] = 133;
        this.nameByCode[133] = StringDecoder2.GetString(1580566471);
        // '=' at 61 is an ordinary one-to-one entry. As with every other entry whose character
        // appears only once, NameForCode('=') and NameForCode(61) return the same string.
        this.nameByChar['='] = StringDecoder2.GetString(1580565856);
        this.charByName[StringDecoder2.GetString(1580565856)] = '=';
        this.codeByName[StringDecoder2.GetString(1580565856)] = 61;
        this.nameByCode[61] = StringDecoder2.GetString(1580565856);
        this.nameByChar['ð'] = StringDecoder2.GetString(1580564708);
        this.charByName[StringDecoder2.GetString(1580564708)] = 'ð';
        this.codeByName[StringDecoder2.GetString(1580564708)] = 240;
        this.nameByCode[240] = StringDecoder2.GetString(1580564708);
        this.nameByChar['!'] = StringDecoder2.GetString(1580579714);
        this.charByName[StringDecoder2.GetString(1580579714)] = '!';
        this.codeByName[StringDecoder2.GetString(1580579714)] = 33;
        this.nameByCode[33] = StringDecoder2.GetString(1580579714);
        this.nameByChar['¡'] = StringDecoder2.GetString(1580565637);
        this.charByName[StringDecoder2.GetString(1580565637)] = '¡';
        this.codeByName[StringDecoder2.GetString(1580565637)] = 161;
        this.nameByCode[161] = StringDecoder2.GetString(1580565637);
        this.nameByChar['f'] = StringDecoder2.GetString(1580565539);
        this.charByName[StringDecoder2.GetString(1580565539)] = 'f';
        this.codeByName[StringDecoder2.GetString(1580565539)] = 102;
        this.nameByCode[102] = StringDecoder2.GetString(1580565539);
        // 'ﬁ' at 147 and 'ﬂ' at 148 are single ligature characters that LookupChar returns as one
        // char each. A caller turning a name into text gets one UTF-16 unit here, not the two
        // letters the ligature draws.
        this.nameByChar['ﬁ'] = StringDecoder2.GetString(1580711544);
        this.charByName[StringDecoder2.GetString(1580711544)] = 'ﬁ';
        this.codeByName[StringDecoder2.GetString(1580711544)] = 147;
        this.nameByCode[147] = StringDecoder2.GetString(1580711544);
        this.nameByChar['5'] = StringDecoder2.GetString(1580579459);
        this.charByName[StringDecoder2.GetString(1580579459)] = '5';
        this.codeByName[StringDecoder2.GetString(1580579459)] = 53;
        this.nameByCode[53] = StringDecoder2.GetString(1580579459);
        this.nameByChar['ﬂ'] = StringDecoder2.GetString(1580711447);
        this.charByName[StringDecoder2.GetString(1580711447)] = 'ﬂ';
        this.codeByName[StringDecoder2.GetString(1580711447)] = 148;
        this.nameByCode[148] = StringDecoder2.GetString(1580711447);
        this.nameByChar['ƒ'] = StringDecoder2.GetString(1580566337);
        this.charByName[StringDecoder2.GetString(1580566337)] = 'ƒ';
        this.codeByName[StringDecoder2.GetString(1580566337)] = 134;
        this.nameByCode[134] = StringDecoder2.GetString(1580566337);
        this.nameByChar['4'] = StringDecoder2.GetString(1580579470);
        this.charByName[StringDecoder2.GetString(1580579470)] = '4';
        this.codeByName[StringDecoder2.GetString(1580579470)] = 52;
        this.nameByCode[52] = StringDecoder2.GetString(1580579470);
        // '⁄' at 135 is a different character from '/' at 47, so the two have separate names and
        // codes. The same holds for '−' at 138 versus the '-' entries, and for '‚' at 145 versus
        // ',' at 44.
        this.nameByChar['⁄'] = StringDecoder2.GetString(1580565694);
        this.charByName[StringDecoder2.GetString(1580565694)] = '⁄';
        this.codeByName[StringDecoder2.GetString(1580565694)] = 135;
        this.nameByCode[135] = StringDecoder2.GetString(1580565694);
        this.nameByChar['g'] = StringDecoder2.GetString(1580707625);
        this.charByName[StringDecoder2.GetString(1580707625)] = 'g';
        this.codeByName[StringDecoder2.GetString(1580707625)] = 103;
        this.nameByCode[103] = StringDecoder2.GetString(1580707625);
        this.nameByChar['ß'] = StringDecoder2.GetString(1580564944);
        this.charByName[StringDecoder2.GetString(1580564944)] = 'ß';
        this.codeByName[StringDecoder2.GetString(1580564944)] = 223;
        this.nameByCode[223] = StringDecoder2.GetString(1580564944);
        // First of two registrations for '`', at code 96. Its name in nameByChar is overwritten
        // later by the entry at code 143, so NameForCode('`') does not return this entry's name.
        // NameForCode(96), LookupCode and LookupChar still resolve it.
        this.nameByChar['`'] = StringDecoder2.GetString(1580566038);
        this.charByName[StringDecoder2.GetString(1580566038)] = '`';
        this.codeByName[StringDecoder2.GetString(1580566038)] = 96;
        this.nameByCode[96] = StringDecoder2.GetString(1580566038);
        this.nameByChar['>'] = StringDecoder2.GetString(1580565876);
        this.charByName[StringDecoder2.GetString(1580565876)] = '>';
        this.codeByName[StringDecoder2.GetString(1580565876)] = 62;
        this.nameByCode[62] = StringDecoder2.GetString(1580565876);
        this.nameByChar['«'] = StringDecoder2.GetString(1580566272);
        this.charByName[StringDecoder2.GetString(1580566272)] = '«';
        this.codeByName[StringDecoder2.GetString(1580566272)] = 171;
        this.nameByCode[171] = StringDecoder2.GetString(1580566272);
        this.nameByChar['»'] = StringDecoder2.GetString(1580566111);
        this.charByName[StringDecoder2.GetString(1580566111)] = '»';
        this.codeByName[StringDecoder2.GetString(1580566111)] = 187;
        this.nameByCode[187] = StringDecoder2.GetString(1580566111);
        this.nameByChar['‹'] = StringDecoder2.GetString(1580566316);
        this.charByName[StringDecoder2.GetString(1580566316)] = '‹';
        this.codeByName[StringDecoder2.GetString(1580566316)] = 136;
        this.nameByCode[136] = StringDecoder2.GetString(1580566316);
        this.nameByChar['›'] = StringDecoder2.GetString(1580566328);
        this.charByName[StringDecoder2.GetString(1580566328)] = '›';
        this.codeByName[StringDecoder2.GetString(1580566328)] = 137;
        this.nameByCode[137] = StringDecoder2.GetString(1580566328);
        this.nameByChar['h'] = StringDecoder2.GetString(1580719636);
        this.charByName[StringDecoder2.GetString(1580719636)] = 'h';
        this.codeByName[StringDecoder2.GetString(1580719636)] = 104;
        this.nameByCode[104] = StringDecoder2.GetString(1580719636);
        this.nameByChar['ʺ'] = StringDecoder2.GetString(1580566188);
        this.charByName[StringDecoder2.GetString(1580566188)] = 'ʺ';
        this.codeByName[StringDecoder2.GetString(1580566188)] = 28;
        this.nameByCode[28] = StringDecoder2.GetString(1580566188);
        // Third and last registration for '-', at code 45. Being written last, this entry's name
        // is the one NameForCode('-') returns. LookupCode of that name returns 45, while the names
        // from the codes 132 and 133 entries still return their own codes.
        this.nameByChar['-'] = StringDecoder2.GetString(1580671622);
        this.charByName[StringDecoder2.GetString(1580671622)] = '-';
        this.codeByName[StringDecoder2.GetString(1580671622)] = 45;
        this.nameByCode[45] = StringDecoder2.GetString(1580671622);
        this.nameByChar['i'] = StringDecoder2.GetString(1580674416);
        this.charByName[StringDecoder2.GetString(1580674416)] = 'i';
        this.codeByName[StringDecoder2.GetString(1580674416)] = 105;
        this.nameByCode[105] = StringDecoder2.GetString(1580674416);
        this.nameByChar['í'] = StringDecoder2.GetString(1580567910);
        this.charByName[StringDecoder2.GetString(1580567910)] = 'í';
        this.codeByName[StringDecoder2.GetString(1580567910)] = 237;
        this.nameByCode[237] = StringDecoder2.GetString(1580567910);
        this.nameByChar['î'] = StringDecoder2.GetString(1580567925);
        this.charByName[StringDecoder2.GetString(1580567925)] = 'î';
        this.codeByName[StringDecoder2.GetString(1580567925)] = 238;
        this.nameByCode[238] = StringDecoder2.GetString(1580567925);
        this.nameByChar['ï'] = StringDecoder2.GetString(1580567815);
        this.charByName[StringDecoder2.GetString(1580567815)] = 'ï';
        this.codeByName[StringDecoder2.GetString(1580567815)] = 239;
        this.nameByCode[239] = StringDecoder2.GetString(1580567815);
        this.nameByChar['ì'] = StringDecoder2.GetString(1580567831);
        this.charByName[StringDecoder2.GetString(1580567831)] = 'ì';
        this.codeByName[StringDecoder2.GetString(1580567831)] = 236;
        this.nameByCode[236] = StringDecoder2.GetString(1580567831);
        this.nameByChar['j'] = StringDecoder2.GetString(1580565563);
        this.charByName[StringDecoder2.GetString(1580565563)] = 'j';
        this.codeByName[StringDecoder2.GetString(1580565563)] = 106;
        this.nameByCode[106] = StringDecoder2.GetString(1580565563);
        this.nameByChar['k'] = StringDecoder2.GetString(1580711327);
        this.charByName[StringDecoder2.GetString(1580711327)] = 'k';
        this.codeByName[StringDecoder2.GetString(1580711327)] = 107;
        this.nameByCode[107] = StringDecoder2.GetString(1580711327);
        this.nameByChar['l'] = StringDecoder2.GetString(1580665441);
        this.charByName[StringDecoder2.GetString(1580665441)] = 'l';
        this.codeByName[StringDecoder2.GetString(1580665441)] = 108;
        this.nameByCode[108] = StringDecoder2.GetString(1580665441);
        this.nameByChar['<'] = StringDecoder2.GetString(1580565871);
        this.charByName[StringDecoder2.GetString(1580565871)] = '<';
        this.codeByName[StringDecoder2.GetString(1580565871)] = 60;
        this.nameByCode[60] = StringDecoder2.GetString(1580565871);
        this.nameByChar['¬'] = StringDecoder2.GetString(1580564877);
        this.charByName[StringDecoder2.GetString(1580564877)] = '¬';
        this.codeByName[StringDecoder2.GetString(1580564877)] = 172;
        this.nameByCode[172] = StringDecoder2.GetString(1580564877);
        this.nameByChar['ł'] = StringDecoder2.GetString(1580564791);
        this.charByName[StringDecoder2.GetString(1580564791)] = 'ł';
        this.codeByName[StringDecoder2.GetString(1580564791)] = 155;
        this.nameByCode[155] = StringDecoder2.GetString(1580564791);
        this.nameByChar['m'] = StringDecoder2.GetString(1580711584);
        this.charByName[StringDecoder2.GetString(1580711584)] = 'm';
        this.codeByName[StringDecoder2.GetString(1580711584)] = 109;
        this.nameByCode[109] = StringDecoder2.GetString(1580711584);
        this.nameByChar['¯'] = StringDecoder2.GetString(1580566237);
        this.charByName[StringDecoder2.GetString(1580566237)] = '¯';
        this.codeByName[StringDecoder2.GetString(1580566237)] = 175;
        this.nameByCode[175] = StringDecoder2.GetString(1580566237);
        // '−' at 138 is a separate character from '-' and has a single registration, so
        // NameForCode('−') returns its name directly. None of the three '-' registrations affects
        // it.
        this.nameByChar['−'] = StringDecoder2.GetString(1580564688);
        this.charByName[StringDecoder2.GetString(1580564688)] = '−';
        this.codeByName[StringDecoder2.GetString(1580564688)] = 138;
        this.nameByCode[138] = StringDecoder2.GetString(1580564688);
        // The character here is stored as written, at code 181. As with the other entries,
        // LookupChar returns exactly this literal, so text compared against it must use the same
        // code point.
        this.nameByChar['μ'] = StringDecoder2.GetString(1580564892);
        this.charByName[StringDecoder2.GetString(1580564892)] = 'μ';
        this.codeByName[StringDecoder2.GetString(1580564892)] = 181;
        this.nameByCode[181] = StringDecoder2.GetString(1580564892);
        // '×' at 215 sits inside the 192 to 255 letter block, and '÷' at 247 does the same further
        // up. Together with '×', these are the only two non-letters between 192 and 255.
        this.nameByChar['×'] = StringDecoder2.GetString(1580564734);
        this.charByName[StringDecoder2.GetString(1580564734)] = '×';
        this.codeByName[StringDecoder2.GetString(1580564734)] = 215;
        this.nameByCode[215] = StringDecoder2.GetString(1580564734);
        this.nameByChar['n'] = StringDecoder2.GetString(1580711603);
        this.charByName[StringDecoder2.GetString(1580711603)] = 'n';
        this.codeByName[StringDecoder2.GetString(1580711603)] = 110;
        this.nameByCode[110] = StringDecoder2.GetString(1580711603);
        this.nameByChar['9'] = StringDecoder2.GetString(1580579510);
        this.charByName[StringDecoder2.GetString(1580579510)] = '9';
        this.codeByName[StringDecoder2.GetString(1580579510)] = 57;
        this.nameByCode[57] = StringDecoder2.GetString(1580579510);
        this.nameByChar['ñ'] = StringDecoder2.GetString(1580567850);
        this.charByName[StringDecoder2.GetString(1580567850)] = 'ñ';
        this.codeByName[StringDecoder2.GetString(1580567850)] = 241;
        this.nameByCode[241] = StringDecoder2.GetString(1580567850);
        this.nameByChar['#'] = StringDecoder2.GetString(1580579750);
        this.charByName[StringDecoder2.GetString(1580579750)] = '#';
        this.codeByName[StringDecoder2.GetString(1580579750)] = 35;
        this.nameByCode[35] = StringDecoder2.GetString(1580579750);
        this.nameByChar['o'] = StringDecoder2.GetString(1580717662);
        this.charByName[StringDecoder2.GetString(1580717662)] = 'o';
        this.codeByName[StringDecoder2.GetString(1580717662)] = 111;
        this.nameByCode[111] = StringDecoder2.GetString(1580717662);
        this.nameByChar['ó'] = StringDecoder2.GetString(1580567865);
        this.charByName[StringDecoder2.GetString(1580567865)] = 'ó';
        this.codeByName[StringDecoder2.GetString(1580567865)] = 243;
        this.nameByCode[243] = StringDecoder2.GetString(1580567865);
        this.nameByChar['ô'] = StringDecoder2.GetString(1580568012);
        this.charByName[StringDecoder2.GetString(1580568012)] = 'ô';
        this.codeByName[StringDecoder2.GetString(1580568012)] = 244;
        this.nameByCode[244] = StringDecoder2.GetString(1580568012);
        this.nameByChar['ö'] = StringDecoder2.GetString(1580568030);
        this.charByName[StringDecoder2.GetString(1580568030)] = 'ö';
        this.codeByName[StringDecoder2.GetString(1580568030)] = 246;
        this.nameByCode[246] = StringDecoder2.GetString(1580568030);
        this.nameByChar['œ'] = StringDecoder2.GetString(1580564953);
        this.charByName[StringDecoder2.GetString(1580564953)] = 'œ';
        this.codeByName[StringDecoder2.GetString(1580564953)] = 156;
        this.nameByCode[156] = StringDecoder2.GetString(1580564953);
        this.nameByChar['˛'] = StringDecoder2.GetString(1580566201);
        this.charByName[StringDecoder2.GetString(1580566201)] = '˛';
        this.codeByName[StringDecoder2.GetString(1580566201)] = 29;
        this.nameByCode[29] = StringDecoder2.GetString(1580566201);
        this.nameByChar['ò'] = StringDecoder2.GetString(1580568046);
        this.charByName[StringDecoder2.GetString(1580568046)] = 'ò';
        this.codeByName[StringDecoder2.GetString(1580568046)] = 242;
        this.nameByCode[242] = StringDecoder2.GetString(1580568046);
        this.nameByChar['1'] = StringDecoder2.GetString(1580579566);
        this.charByName[StringDecoder2.GetString(1580579566)] = '1';
        this.codeByName[StringDecoder2.GetString(1580579566)] = 49;
        this.nameByCode[49] = StringDecoder2.GetString(1580579566);
        this.nameByChar['½'] = StringDecoder2.GetString(1580564921);
        this.charByName[StringDecoder2.GetString(1580564921)] = '½';
        this.codeByName[StringDecoder2.GetString(1580564921)] = 189;
        this.nameByCode[189] = StringDecoder2.GetString(1580564921);
        this.nameByChar['¼'] = StringDecoder2.GetString(1580564562);
        this.charByName[StringDecoder2.GetString(1580564562)] = '¼';
        this.codeByName[StringDecoder2.GetString(1580564562)] = 188;
        this.nameByCode[188] = StringDecoder2.GetString(1580564562);
        this.nameByChar['¹'] = StringDecoder2.GetString(1580564963);
        this.charByName[StringDecoder2.GetString(1580564963)] = '¹';
        this.codeByName[StringDecoder2.GetString(1580564963)] = 185;
        this.nameByCode[185] = StringDecoder2.GetString(1580564963);
        this.nameByChar['ª'] = StringDecoder2.GetString(1580564846);
        this.charByName[StringDecoder2.GetString(1580564846)] = 'ª';
        this.codeByName[StringDecoder2.GetString(1580564846)] = 170;
        this.nameByCode[170] = StringDecoder2.GetString(1580564846);
        this.nameByChar['º'] = StringDecoder2.GetString(1580564757);
        this.charByName[StringDecoder2.GetString(1580564757)] = 'º';
        this.codeByName[StringDecoder2.GetString(1580564757)] = 186;
        this.nameByCode[186] = StringDecoder2.GetString(1580564757);
        this.nameByChar['ø'] = StringDecoder2.GetString(1580564938);
        this.charByName[StringDecoder2.GetString(1580564938)] = 'ø';
        this.codeByName[StringDecoder2.GetString(1580564938)] = 248;
        this.nameByCode[248] = StringDecoder2.GetString(1580564938);
        this.nameByChar['õ'] = StringDecoder2.GetString(1580568061);
        this.charByName[StringDecoder2.GetString(1580568061)] = 'õ';
        this.codeByName[StringDecoder2.GetString(1580568061)] = 245;
        this.nameByCode[245] = StringDecoder2.GetString(1580568061);
        this.nameByChar['p'] = StringDecoder2.GetString(1580716535);
        this.charByName[StringDecoder2.GetString(1580716535)] = 'p';
        this.codeByName[StringDecoder2.GetString(1580716535)] = 112;
        this.nameByCode[112] = StringDecoder2.GetString(1580716535);
        this.nameByChar['¶'] = StringDecoder2.GetString(1580689217);
        this.charByName[StringDecoder2.GetString(1580689217)] = '¶';
        this.codeByName[StringDecoder2.GetString(1580689217)] = 182;
        this.nameByCode[182] = StringDecoder2.GetString(1580689217);
        this.nameByChar['('] = StringDecoder2.GetString(1580579445);
        this.charByName[StringDecoder2.GetString(1580579445)] = '(';
        this.codeByName[StringDecoder2.GetString(1580579445)] = 40;
        this.nameByCode[40] = StringDecoder2.GetString(1580579445);
        this.nameByChar[')'] = StringDecoder2.GetString(1580579333);
        this.charByName[StringDecoder2.GetString(1580579333)] = ')';
        this.codeByName[StringDecoder2.GetString(1580579333)] = 41;
        this.nameByCode[41] = StringDecoder2.GetString(1580579333);
        this.nameByChar['%'] = StringDecoder2.GetString(1580579396);
        this.charByName[StringDecoder2.GetString(1580579396)] = '%';
        this.codeByName[StringDecoder2.GetString(1580579396)] = 37;
        this.nameByCode[37] = StringDecoder2.GetString(1580579396);
        this.nameByChar['.'] = StringDecoder2.GetString(1580579378);
        this.charByName[StringDecoder2.GetString(1580579378)] = '.';
        this.codeByName[StringDecoder2.GetString(1580579378)] = 46;
        this.nameByCode[46] = StringDecoder2.GetString(1580579378);
        this.nameByChar['·'] = StringDecoder2.GetString(1580566521);
        this.charByName[StringDecoder2.GetString(1580566521)] = '·';
        this.codeByName[StringDecoder2.GetString(1580566521)] = 183;
        this.nameByCode[183] = StringDecoder2.GetString(1580566521);
        this.nameByChar['‰'] = StringDecoder2.GetString(1580566139);
        this.charByName[StringDecoder2.GetString(1580566139)] = '‰';
        this.codeByName[StringDecoder2.GetString(1580566139)] = 139;
        this.nameByCode[139] = StringDecoder2.GetString(1580566139);
        this.nameByChar['+'] = StringDecoder2.GetString(1580579365);
        this.charByName[StringDecoder2.GetString(1580579365)] = '+';
        this.codeByName[StringDecoder2.GetString(1580579365)] = 43;
        this.nameByCode[43] = StringDecoder2.GetString(1580579365);
        this.nameByChar['±'] = StringDecoder2.GetString(1580596277);
        this.charByName[StringDecoder2.GetString(1580596277)] = '±';
        this.codeByName[StringDecoder2.GetString(1580596277)] = 177;
        this.nameByCode[177] = StringDecoder2.GetString(1580596277);
        this.nameByChar['q'] = StringDecoder2.GetString(1580565555);
        this.charByName[StringDecoder2.GetString(1580565555)] = 'q';
        this.codeByName[StringDecoder2.GetString(1580565555)] = 113;
        this.nameByCode[113] = StringDecoder2.GetString(1580565555);
        this.nameByChar['?'] = StringDecoder2.GetString(1580565770);
        this.charByName[StringDecoder2.GetString(1580565770)] = '?';
        this.codeByName[StringDecoder2.GetString(1580565770)] = 63;
        this.nameByCode[63] = StringDecoder2.GetString(1580565770);
        this.nameByChar['¿'] = StringDecoder2.GetString(1580566021);
        this.charByName[StringDecoder2.GetString(1580566021)] = '¿';
        this.codeByName[StringDecoder2.GetString(1580566021)] = 191;
        this.nameByCode[191] = StringDecoder2.GetString(1580566021);
        // The straight double quote '"' sits at 34, and the typographic quotes sit in the 128 to
        // 158 block: '„' at 140, '“' at 141 and '”' at 142. Each is its own character with its own
        // single entry.
        this.nameByChar['"'] = StringDecoder2.GetString(1580579729);
        this.charByName[StringDecoder2.GetString(1580579729)] = '"';
        this.codeByName[StringDecoder2.GetString(1580579729)] = 34;
        this.nameByCode[34] = StringDecoder2.GetString(1580579729);
        this.nameByChar['„'] = StringDecoder2.GetString(1580566438);
        this.charByName[StringDecoder2.GetString(1580566438)] = '„';
        this.codeByName[StringDecoder2.GetString(1580566438)] = 140;
        this.nameByCode[140] = StringDecoder2.GetString(1580566438);
        this.nameByChar['“'] = StringDecoder2.GetString(1580566391);
        this.charByName[StringDecoder2.GetString(1580566391)] = '“';
        this.codeByName[StringDecoder2.GetString(1580566391)] = 141;
        this.nameByCode[141] = StringDecoder2.GetString(1580566391);
        this.nameByChar['”'] = StringDecoder2.GetString(1580566451);
        this.charByName[StringDecoder2.GetString(1580566451)] = '”';
        this.codeByName[StringDecoder2.GetString(1580566451)] = 142;
        this.nameByCode[142] = StringDecoder2.GetString(1580566451);
        // Second and last registration for '`', at code 143. It replaces the name written for '`'
        // at the code 96 entry, so NameForCode('`') returns this entry's name. LookupCode of that
        // name gives 143, not 96.
        this.nameByChar['`'] = StringDecoder2.GetString(1580565515);
        this.charByName[StringDecoder2.GetString(1580565515)] = '`';
        this.codeByName[StringDecoder2.GetString(1580565515)] = 143;
        this.nameByCode[143] = StringDecoder2.GetString(1580565515);
        // First of two registrations for '\'', at code 144. The next registration of the same
        // character, a few entries later, replaces this name in nameByChar. This entry stays
        // reachable through NameForCode(144) and through LookupChar and LookupCode on its name.
        this.nameByChar['\''] = StringDecoder2.GetString(1580579434);
        this.charByName[StringDecoder2.GetString(1580579434)] = '\'';
        this.codeByName[StringDecoder2.GetString(1580579434)] = 144;
        this.nameByCode[144] = StringDecoder2.GetString(1580579434);
        this.nameByChar['‚'] = StringDecoder2.GetString(1580566427);
        this.charByName[StringDecoder2.GetString(1580566427)] = '‚';
        this.codeByName[StringDecoder2.GetString(1580566427)] = 145;
        this.nameByCode[145] = StringDecoder2.GetString(1580566427);
        // Last registration for '\'', at code 39. NameForCode('\'') therefore returns this entry's
        // name. LookupCode on the name from the code 144 entry still returns 144, so both codes
        // remain reachable by name.
        this.nameByChar['\''] = StringDecoder2.GetString(1580566373);
        this.charByName[StringDecoder2.GetString(1580566373)] = '\'';
        this.codeByName[StringDecoder2.GetString(1580566373)] = 39;
        this.nameByCode[39] = StringDecoder2.GetString(1580566373);
        this.nameByChar['r'] = StringDecoder2.GetString(1580717644);
        this.charByName[StringDecoder2.GetString(1580717644)] = 'r';
        this.codeByName[StringDecoder2.GetString(1580717644)] = 114;
        this.nameByCode[114] = StringDecoder2.GetString(1580717644);
        this.nameByChar['®'] = StringDecoder2.GetString(1580564673);
        this.charByName[StringDecoder2.GetString(1580564673)] = '®';
        this.codeByName[StringDecoder2.GetString(1580564673)] = 174;
        this.nameByCode[174] = StringDecoder2.GetString(1580564673);
        // '˚' at 30 is one of the eight spacing accents in the 24 to 31 range. Its code is far
        // below its character value, which again shows why the code direction is held in
        // nameByCode and codeByName rather than derived.
        this.nameByChar['˚'] = StringDecoder2.GetString(1580566149);
        this.charByName[StringDecoder2.GetString(1580566149)] = '˚';
        this.codeByName[StringDecoder2.GetString(1580566149)] = 30;
        this.nameByCode[30] = StringDecoder2.GetString(1580566149);
        this.nameByChar['s'] = StringDecoder2.GetString(1580565707);
        this.charByName[StringDecoder2.GetString(1580565707)] = 's';
        this.codeByName[StringDecoder2.GetString(1580565707)] = 115;
        this.nameByCode[115] = StringDecoder2.GetString(1580565707);
        this.nameByChar['š'] = StringDecoder2.GetString(1580568048);
        this.charByName[StringDecoder2.GetString(1580568048)] = 'š';
        this.codeByName[StringDecoder2.GetString(1580568048)] = 157;
        this.nameByCode[157] = StringDecoder2.GetString(1580568048);
        this.nameByChar['§'] = StringDecoder2.GetString(1580716436);
        this.charByName[StringDecoder2.GetString(1580716436)] = '§';
        this.codeByName[StringDecoder2.GetString(1580716436)] = 167;
        this.nameByCode[167] = StringDecoder2.GetString(1580716436);
        this.nameByChar[';'] = StringDecoder2.GetString(1580565855);
        this.charByName[StringDecoder2.GetString(1580565855)] = ';';
        this.codeByName[StringDecoder2.GetString(1580565855)] = 59;
        this.nameByCode[59] = StringDecoder2.GetString(1580565855);
        this.nameByChar['7'] = StringDecoder2.GetString(1580579502);
        this.charByName[StringDecoder2.GetString(1580579502)] = '7';
        this.codeByName[StringDecoder2.GetString(1580579502)] = 55;
        this.nameByCode[55] = StringDecoder2.GetString(1580579502);
        this.nameByChar['6'] = StringDecoder2.GetString(1580579476);
        this.charByName[StringDecoder2.GetString(1580579476)] = '6';
        this.codeByName[StringDecoder2.GetString(1580579476)] = 54;
        this.nameByCode[54] = StringDecoder2.GetString(1580579476);
        this.nameByChar['/'] = StringDecoder2.GetString(1580579521);
        this.charByName[StringDecoder2.GetString(1580579521)] = '/';
        this.codeByName[StringDecoder2.GetString(1580579521)] = 47;
        this.nameByCode[47] = StringDecoder2.GetString(1580579521);
        // The space character is registered like any other entry at 32, the lowest ASCII code in
        // the table. NameForCode(' ') returns a name and LookupCode of that name returns 32, so a
        // caller doesn't need to special-case spaces.
        this.nameByChar[' '] = StringDecoder2.GetString(1580719199);
        this.charByName[StringDecoder2.GetString(1580719199)] = ' ';
        this.codeByName[StringDecoder2.GetString(1580719199)] = 32;
        this.nameByCode[32] = StringDecoder2.GetString(1580719199);
        this.nameByChar['£'] = StringDecoder2.GetString(1580565673);
        this.charByName[StringDecoder2.GetString(1580565673)] = '£';
        this.codeByName[StringDecoder2.GetString(1580565673)] = 163;
        this.nameByCode[163] = StringDecoder2.GetString(1580565673);
        this.nameByChar['t'] = StringDecoder2.GetString(1580719090);
        this.charByName[StringDecoder2.GetString(1580719090)] = 't';
        this.codeByName[StringDecoder2.GetString(1580719090)] = 116;
        this.nameByCode[116] = StringDecoder2.GetString(1580719090);
        this.nameByChar['þ'] = StringDecoder2.GetString(1580564503);
        this.charByName[StringDecoder2.GetString(1580564503)] = 'þ';
        this.codeByName[StringDecoder2.GetString(1580564503)] = 254;
        this.nameByCode[254] = StringDecoder2.GetString(1580564503);
        this.nameByChar['3'] = StringDecoder2.GetString(1580579578);
        this.charByName[StringDecoder2.GetString(1580579578)] = '3';
        this.codeByName[StringDecoder2.GetString(1580579578)] = 51;
        this.nameByCode[51] = StringDecoder2.GetString(1580579578);
        this.nameByChar['¾'] = StringDecoder2.GetString(1580564523);
        this.charByName[StringDecoder2.GetString(1580564523)] = '¾';
        this.codeByName[StringDecoder2.GetString(1580564523)] = 190;
        this.nameByCode[190] = StringDecoder2.GetString(1580564523);
        this.nameByChar['³'] = StringDecoder2.GetString(1580564623);
        this.charByName[StringDecoder2.GetString(1580564623)] = '³';
        this.codeByName[StringDecoder2.GetString(1580564623)] = 179;
        this.nameByCode[179] = StringDecoder2.GetString(1580564623);
        this.nameByChar['˜'] = StringDecoder2.GetString(1580566217);
        this.charByName[StringDecoder2.GetString(1580566217)] = '˜';
        this.codeByName[StringDecoder2.GetString(1580566217)] = 31;
        this.nameByCode[31] = StringDecoder2.GetString(1580566217);
        // '™' at 146 is one of the symbols in the 128 to 158 block. Its neighbour '‚' at 145 is
        // registered among the quote entries, again showing that the constructor's order follows
        // neither characters nor codes.
        this.nameByChar['™'] = StringDecoder2.GetString(1580564887);
        this.charByName[StringDecoder2.GetString(1580564887)] = '™';
        this.codeByName[StringDecoder2.GetString(1580564887)] = 146;
        this.nameByCode[146] = StringDecoder2.GetString(1580564887);
        this.nameByChar['2'] = StringDecoder2.GetString(1580579552);
        this.charByName[StringDecoder2.GetString(1580579552)] = '2';
        this.codeByName[StringDecoder2.GetString(1580579552)] = 50;
        this.nameByCode[50] = StringDecoder2.GetString(1580579552);
        this.nameByChar['²'] = StringDecoder2.GetString(1580564535);
        this.charByName[StringDecoder2.GetString(1580564535)] = '²';
        this.codeByName[StringDecoder2.GetString(1580564535)] = 178;
        this.nameByCode[178] = StringDecoder2.GetString(1580564535);
        this.nameByChar['u'] = StringDecoder2.GetString(1580674482);
        this.charByName[StringDecoder2.GetString(1580674482)] = 'u';
        this.codeByName[StringDecoder2.GetString(1580674482)] = 117;
        this.nameByCode[117] = StringDecoder2.GetString(1580674482);
        this.nameByChar['ú'] = StringDecoder2.GetString(1580567943);
        this.charByName[StringDecoder2.GetString(1580567943)] = 'ú';
        this.codeByName[StringDecoder2.GetString(1580567943)] = 250;
        this.nameByCode[250] = StringDecoder2.GetString(1580567943);
        this.nameByChar['û'] = StringDecoder2.GetString(1580567962);
        this.charByName[StringDecoder2.GetString(1580567962)] = 'û';
        this.codeByName[StringDecoder2.GetString(1580567962)] = 251;
        this.nameByCode[251] = StringDecoder2.GetString(1580567962);
        this.nameByChar['ü'] = StringDecoder2.GetString(1580567972);
        this.charByName[StringDecoder2.GetString(1580567972)] = 'ü';
        this.codeByName[StringDecoder2.GetString(1580567972)] = 252;
        this.nameByCode[252] = StringDecoder2.GetString(1580567972);
        this.nameByChar['ù'] = StringDecoder2.GetString(1580567988);
        this.charByName[StringDecoder2.GetString(1580567988)] = 'ù';
        this.codeByName[StringDecoder2.GetString(1580567988)] = 249;
        this.nameByCode[249] = StringDecoder2.GetString(1580567988);
        this.nameByChar['_'] = StringDecoder2.GetString(1580671735);
        this.charByName[StringDecoder2.GetString(1580671735)] = '_';
        this.codeByName[StringDecoder2.GetString(1580671735)] = 95;
        this.nameByCode[95] = StringDecoder2.GetString(1580671735);
        this.nameByChar['v'] = StringDecoder2.GetString(1580717684);
        this.charByName[StringDecoder2.GetString(1580717684)] = 'v';
        this.codeByName[StringDecoder2.GetString(1580717684)] = 118;
        this.nameByCode[118] = StringDecoder2.GetString(1580717684);
        this.nameByChar['w'] = StringDecoder2.GetString(1580719115);
        this.charByName[StringDecoder2.GetString(1580719115)] = 'w';
        this.codeByName[StringDecoder2.GetString(1580719115)] = 119;
        this.nameByCode[119] = StringDecoder2.GetString(1580719115);
        this.nameByChar['x'] = StringDecoder2.GetString(1580719855);
        this.charByName[StringDecoder2.GetString(1580719855)] = 'x';
        this.codeByName[StringDecoder2.GetString(1580719855)] = 120;
        this.nameByCode[120] = StringDecoder2.GetString(1580719855);
        this.nameByChar['y'] = StringDecoder2.GetString(1580719866);
        this.charByName[StringDecoder2.GetString(1580719866)] = 'y';
        this.codeByName[StringDecoder2.GetString(1580719866)] = 121;
        this.nameByCode[121] = StringDecoder2.GetString(1580719866);
        this.nameByChar['ý'] = StringDecoder2.GetString(1580567627);
        this.charByName[StringDecoder2.GetString(1580567627)] = 'ý';
        this.codeByName[StringDecoder2.GetString(1580567627)] = 253;
        this.nameByCode[253] = StringDecoder2.GetString(1580567627);
        this.nameByChar['ÿ'] = StringDecoder2.GetString(1580567646);
        this.charByName[StringDecoder2.GetString(1580567646)] = 'ÿ';
        this.codeByName[StringDecoder2.GetString(1580567646)] = 255;
        this.nameByCode[255] = StringDecoder2.GetString(1580567646);
        this.nameByChar['¥'] = StringDecoder2.GetString(1580566351);
        this.charByName[StringDecoder2.GetString(1580566351)] = '¥';
        this.codeByName[StringDecoder2.GetString(1580566351)] = 165;
        this.nameByCode[165] = StringDecoder2.GetString(1580566351);
        this.nameByChar['z'] = StringDecoder2.GetString(1580565699);
        this.charByName[StringDecoder2.GetString(1580565699)] = 'z';
        this.codeByName[StringDecoder2.GetString(1580565699)] = 122;
        this.nameByCode[122] = StringDecoder2.GetString(1580565699);
        this.nameByChar['ž'] = StringDecoder2.GetString(1580567662);
        this.charByName[StringDecoder2.GetString(1580567662)] = 'ž';
        this.codeByName[StringDecoder2.GetString(1580567662)] = 158;
        this.nameByCode[158] = StringDecoder2.GetString(1580567662);
        // '0' at 48 is the last entry. After this line nameByCode has 229 filled slots, and its
        // unassigned slots 0 to 23, 127, 159 and 173 keep their null defaults for the rest of the
        // object's life.
        this.nameByChar['0'] = StringDecoder2.GetString(1580579541);
        this.charByName[StringDecoder2.GetString(1580579541)] = '0';
        this.codeByName[StringDecoder2.GetString(1580579541)] = 48;
        this.nameByCode[48] = StringDecoder2.GetString(1580579541);
    }

    /// <summary>
    /// Returns the name registered for a character by indexing nameByChar directly. A character
    /// that was never registered makes the dictionary indexer throw KeyNotFoundException; this
    /// override returns no null or sentinel. For characters registered more than once, such as '-',
    /// the result is the name from the last registration, here the code 45 entry.
    /// </summary>
    public override string NameForCode(char? a)
    {
        string b = this.nameByChar[a];
        return b;
    }

    public override string NameForCode(int a)
    {
        // Code 0 short-circuits to null, matching what slot 0 holds anyway because it is never
        // assigned. Other codes index nameByCode directly: 65 returns the name set for 'A', and
        // 159 returns null because that slot was skipped. A code below 0 or above 255 goes past
        // the array bounds and throws IndexOutOfRangeException instead of returning null.
        string b = ((a != 0) ? this.nameByCode[a] : null);
        return b;
    }

    /// <summary>
    /// Gives the code registered for a name, or -1 when the name is absent. The -1 can't be
    /// confused with a real code, because every assigned code is between 24 and 255. Callers must
    /// test for -1 before using the result to index anything, including this table's own
    /// NameForCode(int), which would throw on -1.
    /// </summary>
    public override int LookupCode(string a)
    {
        // ContainsKey is checked first and the indexer read afterwards, which costs two hash
        // lookups. A null name makes ContainsKey throw ArgumentNullException, so null never
        // reaches the -1 branch.
        bool b = !this.codeByName.ContainsKey(a);
        int c;
        if (b)
        {
            c = -1;
        }
        else
        {
            // .Value never throws here, because every value in codeByName came from an integer
            // literal in the constructor. A name registered for several codes returns only the
            // code stored for that exact name; for example, the three '-' names give 132, 133 and
            // 45.
            c = this.codeByName[a].Value;
        }
        return c;
    }

    public override char LookupChar(string a)
    {
        bool b = !this.charByName.ContainsKey(a);
        char c;
        if (b)
        {
            c = '\uFFFF';
        }
        else
        {
            // .Value is always present here, because every value stored in charByName is a
            // character literal from the constructor.
            c = this.charByName[a].Value;
        }
        return c;
    }

    public override string GetGlyphPrefix()
    {
        // Returns a fixed prefix string produced by the decoder. It calls StringDecoder2.GetString
        // each time instead of storing the result in a field, so each call repeats the decoding.
        return StringDecoder2.GetString(1580631092);
    }

    public override string GetEncodingName()
    {
        // Returns this table's encoding name, decoded on every call in the same way as the prefix.
        // No collection of the table is involved, so the result doesn't depend on anything the
        // constructor set up.
        return StringDecoder2.GetString(1580271632);
    }
}
