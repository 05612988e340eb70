/*
 * Maps glyph names to characters and to one-byte codes, and back again, through four lookup tables
 * that the constructor fills once. Each glyph gets up to four entries: character to name, name to
 * character, name to code and code to name, so a name can be reached from either a character or a
 * numeric code. The lookup methods only read these tables, so after construction the table never
 * changes. A handful of names get no code and can be reached only through the character maps.
 * Where two names share one character, the later assignment in the constructor decides which name
 * that character maps back to.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Overrides the GlyphNameTable2 lookups with a fixed table, and its two metadata overrides at the
/// end return constant strings. The methods report failure in different ways: unknown names give -1
/// or char.MaxValue, unknown characters throw, and unused codes give null.
/// </summary>
internal sealed class CharacterEntityTable : GlyphNameTable2
{
    /// <summary>
    /// Maps each character to its name. Keys are nullable so that NameForCode(char?) can index this
    /// map directly, and a plain char converts implicitly. When the constructor assigns a character
    /// twice, the later name replaces the earlier one, so this map ends up with fewer entries than
    /// nameToChar.
    /// </summary>
    private Dictionary<Char?, String> charToName = new Dictionary<Char?, String>();
    /// <summary>
    /// Maps each name to its character. Names are compared with the default case-sensitive
    /// comparer, so "A" and "a" are separate keys. Several names can share one character here; for
    /// example "emdash", "endash" and "hyphen" all give '-'. Every value is filled with a non-null
    /// character, so LookupChar can read .Value once ContainsKey has succeeded.
    /// </summary>
    private Dictionary<String, Char?> nameToChar = new Dictionary<String, Char?>();
    /// <summary>
    /// Maps each name to its numeric code; the filled values run from 0x20 up to 0xff. Only names
    /// that were given a code appear here. Names such as "fi" or "minus" are absent, and LookupCode
    /// reports them as -1. Every stored value is non-null, so .Value does not throw once
    /// ContainsKey has succeeded.
    /// </summary>
    private Dictionary<String, Int32?> nameToCode = new Dictionary<String, Int32?>();
    /// <summary>
    /// Maps each code to its name, indexed directly by the code. The 256 slots cover every one-byte
    /// value. Slots that no glyph claims stay null, including 0 and every slot below 0x20.
    /// </summary>
    private String[] codeToName = new String[256];

    /// <summary>
    /// Fills all four tables with literal assignments, one block of up to four statements per
    /// glyph, listed alphabetically by name with uppercase names first. Nothing is computed, so
    /// adding a glyph means adding its block. A block written for a character or name that already
    /// exists replaces the earlier value in that map rather than failing, because the dictionary
    /// indexer overwrites.
    /// </summary>
    public CharacterEntityTable()
    {
        // Typical block: 'A' and "A" map to each other, and code 0x41 (65) maps to and from "A".
        // So NameForCode('A') and NameForCode(65) both return "A", LookupCode("A") returns 65, and
        // LookupChar("A") returns 'A'.
        charToName['A'] = "A";
        nameToChar["A"] = 'A';
        nameToCode["A"] = 0x41;
        codeToName[0x41] = "A";
        // A name can have several letters and can differ from another only by case. "AE" maps to
        // 'Æ' and 0xc6 (198), while "ae" further down maps to 'æ' and 0xe6 (230).
        charToName['Æ'] = "AE";
        nameToChar["AE"] = 'Æ';
        nameToCode["AE"] = 0xc6;
        codeToName[0xc6] = "AE";
        charToName['Á'] = "Aacute";
        nameToChar["Aacute"] = 'Á';
        nameToCode["Aacute"] = 0xc1;
        codeToName[0xc1] = "Aacute";
        charToName['Â'] = "Acircumflex";
        nameToChar["Acircumflex"] = 'Â';
        nameToCode["Acircumflex"] = 0xc2;
        codeToName[0xc2] = "Acircumflex";
        charToName['Ä'] = "Adieresis";
        nameToChar["Adieresis"] = 'Ä';
        nameToCode["Adieresis"] = 0xc4;
        codeToName[0xc4] = "Adieresis";
        charToName['À'] = "Agrave";
        nameToChar["Agrave"] = 'À';
        nameToCode["Agrave"] = 0xc0;
        codeToName[0xc0] = "Agrave";
        charToName['Å'] = "Aring";
        nameToChar["Aring"] = 'Å';
        nameToCode["Aring"] = 0xc5;
        codeToName[0xc5] = "Aring";
        charToName['Ã'] = "Atilde";
        nameToChar["Atilde"] = 'Ã';
        nameToCode["Atilde"] = 0xc3;
        codeToName[0xc3] = "Atilde";
        charToName['B'] = "B";
        nameToChar["B"] = 'B';
        nameToCode["B"] = 0x42;
        codeToName[0x42] = "B";
        charToName['C'] = "C";
        nameToChar["C"] = 'C';
        nameToCode["C"] = 0x43;
        codeToName[0x43] = "C";
        charToName['Ç'] = "Ccedilla";
        nameToChar["Ccedilla"] = 'Ç';
        nameToCode["Ccedilla"] = 0xc7;
        codeToName[0xc7] = "Ccedilla";
        charToName['D'] = "D";
        nameToChar["D"] = 'D';
        nameToCode["D"] = 0x44;
        codeToName[0x44] = "D";
        charToName['E'] = "E";
        nameToChar["E"] = 'E';
        nameToCode["E"] = 0x45;
        codeToName[0x45] = "E";
        charToName['É'] = "Eacute";
        nameToChar["Eacute"] = 'É';
        nameToCode["Eacute"] = 0xc9;
        codeToName[0xc9] = "Eacute";
        charToName['Ê'] = "Ecircumflex";
        nameToChar["Ecircumflex"] = 'Ê';
        nameToCode["Ecircumflex"] = 0xca;
        codeToName[0xca] = "Ecircumflex";
        charToName['Ë'] = "Edieresis";
        nameToChar["Edieresis"] = 'Ë';
        nameToCode["Edieresis"] = 0xcb;
        codeToName[0xcb] = "Edieresis";
        charToName['È'] = "Egrave";
        nameToChar["Egrave"] = 'È';
        nameToCode["Egrave"] = 0xc8;
        codeToName[0xc8] = "Egrave";
        charToName['Ð'] = "Eth";
        nameToChar["Eth"] = 'Ð';
        nameToCode["Eth"] = 0xd0;
        codeToName[0xd0] = "Eth";
        // This name's code is 0x80, so NameForCode(128) returns "Euro" and LookupCode("Euro")
        // returns 128. Only some slots between 0x80 and 0x9f are filled; others, such as 0x81,
        // stay null, so NameForCode(0x81) returns null.
        charToName['€'] = "Euro";
        nameToChar["Euro"] = '€';
        nameToCode["Euro"] = 0x80;
        codeToName[0x80] = "Euro";
        charToName['F'] = "F";
        nameToChar["F"] = 'F';
        nameToCode["F"] = 0x46;
        codeToName[0x46] = "F";
        charToName['G'] = "G";
        nameToChar["G"] = 'G';
        nameToCode["G"] = 0x47;
        codeToName[0x47] = "G";
        charToName['H'] = "H";
        nameToChar["H"] = 'H';
        nameToCode["H"] = 0x48;
        codeToName[0x48] = "H";
        charToName['I'] = "I";
        nameToChar["I"] = 'I';
        nameToCode["I"] = 0x49;
        codeToName[0x49] = "I";
        charToName['Í'] = "Iacute";
        nameToChar["Iacute"] = 'Í';
        nameToCode["Iacute"] = 0xcd;
        codeToName[0xcd] = "Iacute";
        charToName['Î'] = "Icircumflex";
        nameToChar["Icircumflex"] = 'Î';
        nameToCode["Icircumflex"] = 0xce;
        codeToName[0xce] = "Icircumflex";
        charToName['Ï'] = "Idieresis";
        nameToChar["Idieresis"] = 'Ï';
        nameToCode["Idieresis"] = 0xcf;
        codeToName[0xcf] = "Idieresis";
        charToName['Ì'] = "Igrave";
        nameToChar["Igrave"] = 'Ì';
        nameToCode["Igrave"] = 0xcc;
        codeToName[0xcc] = "Igrave";
        charToName['J'] = "J";
        nameToChar["J"] = 'J';
        nameToCode["J"] = 0x4a;
        codeToName[0x4a] = "J";
        charToName['K'] = "K";
        nameToChar["K"] = 'K';
        nameToCode["K"] = 0x4b;
        codeToName[0x4b] = "K";
        charToName['L'] = "L";
        nameToChar["L"] = 'L';
        nameToCode["L"] = 0x4c;
        codeToName[0x4c] = "L";
        // Lslash gets only the character maps and no nameToCode or codeToName entry. So
        // LookupCode("Lslash") returns -1 and no code leads to it, while NameForCode('Ł') and
        // LookupChar("Lslash") still work. The same holds for lslash, breve, caron, dotaccent,
        // dotlessi, fi, fl, fraction, hungarumlaut, minus, ogonek and ring.
        charToName['Ł'] = "Lslash";
        nameToChar["Lslash"] = 'Ł';
        charToName['M'] = "M";
        nameToChar["M"] = 'M';
        nameToCode["M"] = 0x4d;
        codeToName[0x4d] = "M";
        charToName['N'] = "N";
        nameToChar["N"] = 'N';
        nameToCode["N"] = 0x4e;
        codeToName[0x4e] = "N";
        charToName['Ñ'] = "Ntilde";
        nameToChar["Ntilde"] = 'Ñ';
        nameToCode["Ntilde"] = 0xd1;
        codeToName[0xd1] = "Ntilde";
        charToName['O'] = "O";
        nameToChar["O"] = 'O';
        nameToCode["O"] = 0x4f;
        codeToName[0x4f] = "O";
        // OE takes code 0x8c (140) and lowercase oe takes 0x9c (156), so the two cases sit 16
        // apart here. For plain letters the gap is 32, as with 'A' at 0x41 and 'a' at 0x61; Scaron
        // and scaron show the same 16 gap.
        charToName['Œ'] = "OE";
        nameToChar["OE"] = 'Œ';
        nameToCode["OE"] = 0x8c;
        codeToName[0x8c] = "OE";
        charToName['Ó'] = "Oacute";
        nameToChar["Oacute"] = 'Ó';
        nameToCode["Oacute"] = 0xd3;
        codeToName[0xd3] = "Oacute";
        charToName['Ô'] = "Ocircumflex";
        nameToChar["Ocircumflex"] = 'Ô';
        nameToCode["Ocircumflex"] = 0xd4;
        codeToName[0xd4] = "Ocircumflex";
        charToName['Ö'] = "Odieresis";
        nameToChar["Odieresis"] = 'Ö';
        nameToCode["Odieresis"] = 0xd6;
        codeToName[0xd6] = "Odieresis";
        charToName['Ò'] = "Ograve";
        nameToChar["Ograve"] = 'Ò';
        nameToCode["Ograve"] = 0xd2;
        codeToName[0xd2] = "Ograve";
        charToName['Ø'] = "Oslash";
        nameToChar["Oslash"] = 'Ø';
        nameToCode["Oslash"] = 0xd8;
        codeToName[0xd8] = "Oslash";
        charToName['Õ'] = "Otilde";
        nameToChar["Otilde"] = 'Õ';
        nameToCode["Otilde"] = 0xd5;
        codeToName[0xd5] = "Otilde";
        charToName['P'] = "P";
        nameToChar["P"] = 'P';
        nameToCode["P"] = 0x50;
        codeToName[0x50] = "P";
        charToName['Q'] = "Q";
        nameToChar["Q"] = 'Q';
        nameToCode["Q"] = 0x51;
        codeToName[0x51] = "Q";
        charToName['R'] = "R";
        nameToChar["R"] = 'R';
        nameToCode["R"] = 0x52;
        codeToName[0x52] = "R";
        charToName['S'] = "S";
        nameToChar["S"] = 'S';
        nameToCode["S"] = 0x53;
        codeToName[0x53] = "S";
        charToName['Š'] = "Scaron";
        nameToChar["Scaron"] = 'Š';
        nameToCode["Scaron"] = 0x8a;
        codeToName[0x8a] = "Scaron";
        charToName['T'] = "T";
        nameToChar["T"] = 'T';
        nameToCode["T"] = 0x54;
        codeToName[0x54] = "T";
        charToName['Þ'] = "Thorn";
        nameToChar["Thorn"] = 'Þ';
        nameToCode["Thorn"] = 0xde;
        codeToName[0xde] = "Thorn";
        charToName['U'] = "U";
        nameToChar["U"] = 'U';
        nameToCode["U"] = 0x55;
        codeToName[0x55] = "U";
        charToName['Ú'] = "Uacute";
        nameToChar["Uacute"] = 'Ú';
        nameToCode["Uacute"] = 0xda;
        codeToName[0xda] = "Uacute";
        charToName['Û'] = "Ucircumflex";
        nameToChar["Ucircumflex"] = 'Û';
        nameToCode["Ucircumflex"] = 0xdb;
        codeToName[0xdb] = "Ucircumflex";
        charToName['Ü'] = "Udieresis";
        nameToChar["Udieresis"] = 'Ü';
        nameToCode["Udieresis"] = 0xdc;
        codeToName[0xdc] = "Udieresis";
        charToName['Ù'] = "Ugrave";
        nameToChar["Ugrave"] = 'Ù';
        nameToCode["Ugrave"] = 0xd9;
        codeToName[0xd9] = "Ugrave";
        charToName['V'] = "V";
        nameToChar["V"] = 'V';
        nameToCode["V"] = 0x56;
        codeToName[0x56] = "V";
        charToName['W'] = "W";
        nameToChar["W"] = 'W';
        nameToCode["W"] = 0x57;
        codeToName[0x57] = "W";
        charToName['X'] = "X";
        nameToChar["X"] = 'X';
        nameToCode["X"] = 0x58;
        codeToName[0x58] = "X";
        charToName['Y'] = "Y";
        nameToChar["Y"] = 'Y';
        nameToCode["Y"] = 0x59;
        codeToName[0x59] = "Y";
        charToName['Ý'] = "Yacute";
        nameToChar["Yacute"] = 'Ý';
        nameToCode["Yacute"] = 0xdd;
        codeToName[0xdd] = "Yacute";
        // Ydieresis takes 0x9f (159), while lowercase ydieresis takes 0xff (255), the highest code
        // in the table. So this letter's two cases do not follow the 0x20 gap seen for Agrave at
        // 0xc0 and agrave at 0xe0.
        charToName['Ÿ'] = "Ydieresis";
        nameToChar["Ydieresis"] = 'Ÿ';
        nameToCode["Ydieresis"] = 0x9f;
        codeToName[0x9f] = "Ydieresis";
        charToName['Z'] = "Z";
        nameToChar["Z"] = 'Z';
        nameToCode["Z"] = 0x5a;
        codeToName[0x5a] = "Z";
        charToName['Ž'] = "Zcaron";
        nameToChar["Zcaron"] = 'Ž';
        nameToCode["Zcaron"] = 0x8e;
        codeToName[0x8e] = "Zcaron";
        // Lowercase names start here. Because lookups are case-sensitive, LookupCode("a") returns
        // 0x61 (97) while LookupCode("A") returns 0x41 (65).
        charToName['a'] = "a";
        nameToChar["a"] = 'a';
        nameToCode["a"] = 0x61;
        codeToName[0x61] = "a";
        charToName['á'] = "aacute";
        nameToChar["aacute"] = 'á';
        nameToCode["aacute"] = 0xe1;
        codeToName[0xe1] = "aacute";
        charToName['â'] = "acircumflex";
        nameToChar["acircumflex"] = 'â';
        nameToCode["acircumflex"] = 0xe2;
        codeToName[0xe2] = "acircumflex";
        charToName['´'] = "acute";
        nameToChar["acute"] = '´';
        nameToCode["acute"] = 0xb4;
        codeToName[0xb4] = "acute";
        charToName['ä'] = "adieresis";
        nameToChar["adieresis"] = 'ä';
        nameToCode["adieresis"] = 0xe4;
        codeToName[0xe4] = "adieresis";
        charToName['æ'] = "ae";
        nameToChar["ae"] = 'æ';
        nameToCode["ae"] = 0xe6;
        codeToName[0xe6] = "ae";
        charToName['à'] = "agrave";
        nameToChar["agrave"] = 'à';
        nameToCode["agrave"] = 0xe0;
        codeToName[0xe0] = "agrave";
        // Punctuation is stored under a spelled-out name, not under the symbol itself.
        // LookupChar("ampersand") returns '&', while LookupChar("&") finds no key and returns
        // char.MaxValue.
        charToName['&'] = "ampersand";
        nameToChar["ampersand"] = '&';
        nameToCode["ampersand"] = 0x26;
        codeToName[0x26] = "ampersand";
        charToName['å'] = "aring";
        nameToChar["aring"] = 'å';
        nameToCode["aring"] = 0xe5;
        codeToName[0xe5] = "aring";
        charToName['^'] = "asciicircum";
        nameToChar["asciicircum"] = '^';
        nameToCode["asciicircum"] = 0x5e;
        codeToName[0x5e] = "asciicircum";
        charToName['~'] = "asciitilde";
        nameToChar["asciitilde"] = '~';
        nameToCode["asciitilde"] = 0x7e;
        codeToName[0x7e] = "asciitilde";
        charToName['*'] = "asterisk";
        nameToChar["asterisk"] = '*';
        nameToCode["asterisk"] = 0x2a;
        codeToName[0x2a] = "asterisk";
        charToName['@'] = "at";
        nameToChar["at"] = '@';
        nameToCode["at"] = 0x40;
        codeToName[0x40] = "at";
        charToName['ã'] = "atilde";
        nameToChar["atilde"] = 'ã';
        nameToCode["atilde"] = 0xe3;
        codeToName[0xe3] = "atilde";
        charToName['b'] = "b";
        nameToChar["b"] = 'b';
        nameToCode["b"] = 0x62;
        codeToName[0x62] = "b";
        // The character is written as an escape in source, but the key is a single backslash, with
        // code 0x5c (92).
        charToName['\\'] = "backslash";
        nameToChar["backslash"] = '\\';
        nameToCode["backslash"] = 0x5c;
        codeToName[0x5c] = "backslash";
        charToName['|'] = "bar";
        nameToChar["bar"] = '|';
        nameToCode["bar"] = 0x7c;
        codeToName[0x7c] = "bar";
        charToName['{'] = "braceleft";
        nameToChar["braceleft"] = '{';
        nameToCode["braceleft"] = 0x7b;
        codeToName[0x7b] = "braceleft";
        charToName['}'] = "braceright";
        nameToChar["braceright"] = '}';
        nameToCode["braceright"] = 0x7d;
        codeToName[0x7d] = "braceright";
        charToName['['] = "bracketleft";
        nameToChar["bracketleft"] = '[';
        nameToCode["bracketleft"] = 0x5b;
        codeToName[0x5b] = "bracketleft";
        charToName[']'] = "bracketright";
        nameToChar["bracketright"] = ']';
        nameToCode["bracketright"] = 0x5d;
        codeToName[0x5d] = "bracketright";
        charToName['˘'] = "breve";
        nameToChar["breve"] = '˘';
        charToName['¦'] = "brokenbar";
        nameToChar["brokenbar"] = '¦';
        nameToCode["brokenbar"] = 0xa6;
        codeToName[0xa6] = "brokenbar";
        charToName['•'] = "bullet";
        nameToChar["bullet"] = '•';
        nameToCode["bullet"] = 0x95;
        codeToName[0x95] = "bullet";
        charToName['c'] = "c";
        nameToChar["c"] = 'c';
        nameToCode["c"] = 0x63;
        codeToName[0x63] = "c";
        charToName['ˇ'] = "caron";
        nameToChar["caron"] = 'ˇ';
        charToName['ç'] = "ccedilla";
        nameToChar["ccedilla"] = 'ç';
        nameToCode["ccedilla"] = 0xe7;
        codeToName[0xe7] = "ccedilla";
        charToName['¸'] = "cedilla";
        nameToChar["cedilla"] = '¸';
        nameToCode["cedilla"] = 0xb8;
        codeToName[0xb8] = "cedilla";
        charToName['¢'] = "cent";
        nameToChar["cent"] = '¢';
        nameToCode["cent"] = 0xa2;
        codeToName[0xa2] = "cent";
        charToName['ˆ'] = "circumflex";
        nameToChar["circumflex"] = 'ˆ';
        nameToCode["circumflex"] = 0x88;
        codeToName[0x88] = "circumflex";
        charToName[':'] = "colon";
        nameToChar["colon"] = ':';
        nameToCode["colon"] = 0x3a;
        codeToName[0x3a] = "colon";
        charToName[','] = "comma";
        nameToChar["comma"] = ',';
        nameToCode["comma"] = 0x2c;
        codeToName[0x2c] = "comma";
        charToName['©'] = "copyright";
        nameToChar["copyright"] = '©';
        nameToCode["copyright"] = 0xa9;
        codeToName[0xa9] = "copyright";
        charToName['¤'] = "currency";
        nameToChar["currency"] = '¤';
        nameToCode["currency"] = 0xa4;
        codeToName[0xa4] = "currency";
        charToName['d'] = "d";
        nameToChar["d"] = 'd';
        nameToCode["d"] = 0x64;
        codeToName[0x64] = "d";
        charToName['†'] = "dagger";
        nameToChar["dagger"] = '†';
        nameToCode["dagger"] = 0x86;
        codeToName[0x86] = "dagger";
        charToName['‡'] = "daggerdbl";
        nameToChar["daggerdbl"] = '‡';
        nameToCode["daggerdbl"] = 0x87;
        codeToName[0x87] = "daggerdbl";
        charToName['°'] = "degree";
        nameToChar["degree"] = '°';
        nameToCode["degree"] = 0xb0;
        codeToName[0xb0] = "degree";
        charToName['¨'] = "dieresis";
        nameToChar["dieresis"] = '¨';
        nameToCode["dieresis"] = 0xa8;
        codeToName[0xa8] = "dieresis";
        charToName['÷'] = "divide";
        nameToChar["divide"] = '÷';
        nameToCode["divide"] = 0xf7;
        codeToName[0xf7] = "divide";
        charToName['$'] = "dollar";
        nameToChar["dollar"] = '$';
        nameToCode["dollar"] = 0x24;
        codeToName[0x24] = "dollar";
        charToName['˙'] = "dotaccent";
        nameToChar["dotaccent"] = '˙';
        charToName['ı'] = "dotlessi";
        nameToChar["dotlessi"] = 'ı';
        charToName['e'] = "e";
        nameToChar["e"] = 'e';
        nameToCode["e"] = 0x65;
        codeToName[0x65] = "e";
        charToName['é'] = "eacute";
        nameToChar["eacute"] = 'é';
        nameToCode["eacute"] = 0xe9;
        codeToName[0xe9] = "eacute";
        charToName['ê'] = "ecircumflex";
        nameToChar["ecircumflex"] = 'ê';
        nameToCode["ecircumflex"] = 0xea;
        codeToName[0xea] = "ecircumflex";
        charToName['ë'] = "edieresis";
        nameToChar["edieresis"] = 'ë';
        nameToCode["edieresis"] = 0xeb;
        codeToName[0xeb] = "edieresis";
        charToName['è'] = "egrave";
        nameToChar["egrave"] = 'è';
        nameToCode["egrave"] = 0xe8;
        codeToName[0xe8] = "egrave";
        // Digits are stored under their English names: "eight" maps to '8' and to 0x38 (56), while
        // LookupCode("8") finds no such name and returns -1.
        charToName['8'] = "eight";
        nameToChar["eight"] = '8';
        nameToCode["eight"] = 0x38;
        codeToName[0x38] = "eight";
        charToName['…'] = "ellipsis";
        nameToChar["ellipsis"] = '…';
        nameToCode["ellipsis"] = 0x85;
        codeToName[0x85] = "ellipsis";
        // emdash, endash and hyphen all use '-' as their character. Each later block overwrites
        // charToName['-'], so after construction NameForCode('-') returns "hyphen", the last one
        // set. LookupChar on any of the three names still returns '-', and their codes stay
        // distinct at 0x97, 0x96 and 0x2d.
        charToName['-'] = "emdash";
        nameToChar["emdash"] = '-';
        nameToCode["emdash"] = 0x97;
        codeToName[0x97] = "emdash";
        // Replaces "emdash" as the name for '-'. The entry for code 0x96 is not affected, because
        // codeToName is indexed by code, not by character.
        charToName['-'] = "endash";
        nameToChar["endash"] = '-';
        nameToCode["endash"] = 0x96;
        codeToName[0x96] = "endash";
        charToName['='] = "equal";
        nameToChar["equal"] = '=';
        nameToCode["equal"] = 0x3d;
        codeToName[0x3d] = "equal";
        charToName['ð'] = "eth";
        nameToChar["eth"] = 'ð';
        nameToCode["eth"] = 0xf0;
        codeToName[0xf0] = "eth";
        charToName['!'] = "exclam";
        nameToChar["exclam"] = '!';
        nameToCode["exclam"] = 0x21;
        codeToName[0x21] = "exclam";
        charToName['¡'] = "exclamdown";
        nameToChar["exclamdown"] = '¡';
        nameToCode["exclamdown"] = 0xa1;
        codeToName[0xa1] = "exclamdown";
        charToName['f'] = "f";
        nameToChar["f"] = 'f';
        nameToCode["f"] = 0x66;
        codeToName[0x66] = "f";
        // The names fi and fl map to single ligature characters and get no code, so
        // LookupCode("fi") and LookupCode("fl") return -1 while LookupChar finds them.
        charToName['ﬁ'] = "fi";
        nameToChar["fi"] = 'ﬁ';
        charToName['5'] = "five";
        nameToChar["five"] = '5';
        nameToCode["five"] = 0x35;
        codeToName[0x35] = "five";
        charToName['ﬂ'] = "fl";
        nameToChar["fl"] = 'ﬂ';
        charToName['ƒ'] = "florin";
        nameToChar["florin"] = 'ƒ';
        nameToCode["florin"] = 0x83;
        codeToName[0x83] = "florin";
        charToName['4'] = "four";
        nameToChar["four"] = '4';
        nameToCode["four"] = 0x34;
        codeToName[0x34] = "four";
        charToName['⁄'] = "fraction";
        nameToChar["fraction"] = '⁄';
        charToName['g'] = "g";
        nameToChar["g"] = 'g';
        nameToCode["g"] = 0x67;
        codeToName[0x67] = "g";
        charToName['ß'] = "germandbls";
        nameToChar["germandbls"] = 'ß';
        nameToCode["germandbls"] = 0xdf;
        codeToName[0xdf] = "germandbls";
        // '`' is mapped here to "grave" and later to "quoteleft", which replaces it in charToName.
        // So NameForCode('`') returns "quoteleft", yet LookupCode("grave") is still 0x60 (96) and
        // NameForCode(96) still returns "grave".
        charToName['`'] = "grave";
        nameToChar["grave"] = '`';
        nameToCode["grave"] = 0x60;
        codeToName[0x60] = "grave";
        charToName['>'] = "greater";
        nameToChar["greater"] = '>';
        nameToCode["greater"] = 0x3e;
        codeToName[0x3e] = "greater";
        charToName['«'] = "guillemotleft";
        nameToChar["guillemotleft"] = '«';
        nameToCode["guillemotleft"] = 0xab;
        codeToName[0xab] = "guillemotleft";
        charToName['»'] = "guillemotright";
        nameToChar["guillemotright"] = '»';
        nameToCode["guillemotright"] = 0xbb;
        codeToName[0xbb] = "guillemotright";
        charToName['‹'] = "guilsinglleft";
        nameToChar["guilsinglleft"] = '‹';
        nameToCode["guilsinglleft"] = 0x8b;
        codeToName[0x8b] = "guilsinglleft";
        charToName['›'] = "guilsinglright";
        nameToChar["guilsinglright"] = '›';
        nameToCode["guilsinglright"] = 0x9b;
        codeToName[0x9b] = "guilsinglright";
        charToName['h'] = "h";
        nameToChar["h"] = 'h';
        nameToCode["h"] = 0x68;
        codeToName[0x68] = "h";
        charToName['ʺ'] = "hungarumlaut";
        nameToChar["hungarumlaut"] = 'ʺ';
        // This is the last of the three blocks that use '-', so "hyphen" is the name charToName
        // keeps for that character.
        charToName['-'] = "hyphen";
        nameToChar["hyphen"] = '-';
        nameToCode["hyphen"] = 0x2d;
        codeToName[0x2d] = "hyphen";
        charToName['i'] = "i";
        nameToChar["i"] = 'i';
        nameToCode["i"] = 0x69;
        codeToName[0x69] = "i";
        charToName['í'] = "iacute";
        nameToChar["iacute"] = 'í';
        nameToCode["iacute"] = 0xed;
        codeToName[0xed] = "iacute";
        charToName['î'] = "icircumflex";
        nameToChar["icircumflex"] = 'î';
        nameToCode["icircumflex"] = 0xee;
        codeToName[0xee] = "icircumflex";
        charToName['ï'] = "idieresis";
        nameToChar["idieresis"] = 'ï';
        nameToCode["idieresis"] = 0xef;
        codeToName[0xef] = "idieresis";
        charToName['ì'] = "igrave";
        nameToChar["igrave"] = 'ì';
        nameToCode["igrave"] = 0xec;
        codeToName[0xec] = "igrave";
        charToName['j'] = "j";
        nameToChar["j"] = 'j';
        nameToCode["j"] = 0x6a;
        codeToName[0x6a] = "j";
        charToName['k'] = "k";
        nameToChar["k"] = 'k';
        nameToCode["k"] = 0x6b;
        codeToName[0x6b] = "k";
        charToName['l'] = "l";
        nameToChar["l"] = 'l';
        nameToCode["l"] = 0x6c;
        codeToName[0x6c] = "l";
        charToName['<'] = "less";
        nameToChar["less"] = '<';
        nameToCode["less"] = 0x3c;
        codeToName[0x3c] = "less";
        charToName['¬'] = "logicalnot";
        nameToChar["logicalnot"] = '¬';
        nameToCode["logicalnot"] = 0xac;
        codeToName[0xac] = "logicalnot";
        charToName['ł'] = "lslash";
        nameToChar["lslash"] = 'ł';
        charToName['m'] = "m";
        nameToChar["m"] = 'm';
        nameToCode["m"] = 0x6d;
        codeToName[0x6d] = "m";
        charToName['¯'] = "macron";
        nameToChar["macron"] = '¯';
        nameToCode["macron"] = 0xaf;
        codeToName[0xaf] = "macron";
        charToName['−'] = "minus";
        nameToChar["minus"] = '−';
        // 'μ' is stored with code 0xb5 (181), so NameForCode(181) returns "mu" and
        // LookupChar("mu") returns this character.
        charToName['μ'] = "mu";
        nameToChar["mu"] = 'μ';
        nameToCode["mu"] = 0xb5;
        codeToName[0xb5] = "mu";
        charToName['×'] = "multiply";
        nameToChar["multiply"] = '×';
        nameToCode["multiply"] = 0xd7;
        codeToName[0xd7] = "multiply";
        charToName['n'] = "n";
        nameToChar["n"] = 'n';
        nameToCode["n"] = 0x6e;
        codeToName[0x6e] = "n";
        charToName['9'] = "nine";
        nameToChar["nine"] = '9';
        nameToCode["nine"] = 0x39;
        codeToName[0x39] = "nine";
        charToName['ñ'] = "ntilde";
        nameToChar["ntilde"] = 'ñ';
        nameToCode["ntilde"] = 0xf1;
        codeToName[0xf1] = "ntilde";
        charToName['#'] = "numbersign";
        nameToChar["numbersign"] = '#';
        nameToCode["numbersign"] = 0x23;
        codeToName[0x23] = "numbersign";
        charToName['o'] = "o";
        nameToChar["o"] = 'o';
        nameToCode["o"] = 0x6f;
        codeToName[0x6f] = "o";
        charToName['ó'] = "oacute";
        nameToChar["oacute"] = 'ó';
        nameToCode["oacute"] = 0xf3;
        codeToName[0xf3] = "oacute";
        charToName['ô'] = "ocircumflex";
        nameToChar["ocircumflex"] = 'ô';
        nameToCode["ocircumflex"] = 0xf4;
        codeToName[0xf4] = "ocircumflex";
        charToName['ö'] = "odieresis";
        nameToChar["odieresis"] = 'ö';
        nameToCode["odieresis"] = 0xf6;
        codeToName[0xf6] = "odieresis";
        charToName['œ'] = "oe";
        nameToChar["oe"] = 'œ';
        nameToCode["oe"] = 0x9c;
        codeToName[0x9c] = "oe";
        charToName['˛'] = "ogonek";
        nameToChar["ogonek"] = '˛';
        charToName['ò'] = "ograve";
        nameToChar["ograve"] = 'ò';
        nameToCode["ograve"] = 0xf2;
        codeToName[0xf2] = "ograve";
        charToName['1'] = "one";
        nameToChar["one"] = '1';
        nameToCode["one"] = 0x31;
        codeToName[0x31] = "one";
        charToName['½'] = "onehalf";
        nameToChar["onehalf"] = '½';
        nameToCode["onehalf"] = 0xbd;
        codeToName[0xbd] = "onehalf";
        charToName['¼'] = "onequarter";
        nameToChar["onequarter"] = '¼';
        nameToCode["onequarter"] = 0xbc;
        codeToName[0xbc] = "onequarter";
        charToName['¹'] = "onesuperior";
        nameToChar["onesuperior"] = '¹';
        nameToCode["onesuperior"] = 0xb9;
        codeToName[0xb9] = "onesuperior";
        charToName['ª'] = "ordfeminine";
        nameToChar["ordfeminine"] = 'ª';
        nameToCode["ordfeminine"] = 0xaa;
        codeToName[0xaa] = "ordfeminine";
        charToName['º'] = "ordmasculine";
        nameToChar["ordmasculine"] = 'º';
        nameToCode["ordmasculine"] = 0xba;
        codeToName[0xba] = "ordmasculine";
        charToName['ø'] = "oslash";
        nameToChar["oslash"] = 'ø';
        nameToCode["oslash"] = 0xf8;
        codeToName[0xf8] = "oslash";
        charToName['õ'] = "otilde";
        nameToChar["otilde"] = 'õ';
        nameToCode["otilde"] = 0xf5;
        codeToName[0xf5] = "otilde";
        charToName['p'] = "p";
        nameToChar["p"] = 'p';
        nameToCode["p"] = 0x70;
        codeToName[0x70] = "p";
        charToName['¶'] = "paragraph";
        nameToChar["paragraph"] = '¶';
        nameToCode["paragraph"] = 0xb6;
        codeToName[0xb6] = "paragraph";
        charToName['('] = "parenleft";
        nameToChar["parenleft"] = '(';
        nameToCode["parenleft"] = 0x28;
        codeToName[0x28] = "parenleft";
        charToName[')'] = "parenright";
        nameToChar["parenright"] = ')';
        nameToCode["parenright"] = 0x29;
        codeToName[0x29] = "parenright";
        charToName['%'] = "percent";
        nameToChar["percent"] = '%';
        nameToCode["percent"] = 0x25;
        codeToName[0x25] = "percent";
        charToName['.'] = "period";
        nameToChar["period"] = '.';
        nameToCode["period"] = 0x2e;
        codeToName[0x2e] = "period";
        charToName['·'] = "periodcentered";
        nameToChar["periodcentered"] = '·';
        nameToCode["periodcentered"] = 0xb7;
        codeToName[0xb7] = "periodcentered";
        charToName['‰'] = "perthousand";
        nameToChar["perthousand"] = '‰';
        nameToCode["perthousand"] = 0x89;
        codeToName[0x89] = "perthousand";
        charToName['+'] = "plus";
        nameToChar["plus"] = '+';
        nameToCode["plus"] = 0x2b;
        codeToName[0x2b] = "plus";
        charToName['±'] = "plusminus";
        nameToChar["plusminus"] = '±';
        nameToCode["plusminus"] = 0xb1;
        codeToName[0xb1] = "plusminus";
        charToName['q'] = "q";
        nameToChar["q"] = 'q';
        nameToCode["q"] = 0x71;
        codeToName[0x71] = "q";
        charToName['?'] = "question";
        nameToChar["question"] = '?';
        nameToCode["question"] = 0x3f;
        codeToName[0x3f] = "question";
        charToName['¿'] = "questiondown";
        nameToChar["questiondown"] = '¿';
        nameToCode["questiondown"] = 0xbf;
        codeToName[0xbf] = "questiondown";
        charToName['"'] = "quotedbl";
        nameToChar["quotedbl"] = '"';
        nameToCode["quotedbl"] = 0x22;
        codeToName[0x22] = "quotedbl";
        charToName['„'] = "quotedblbase";
        nameToChar["quotedblbase"] = '„';
        nameToCode["quotedblbase"] = 0x84;
        codeToName[0x84] = "quotedblbase";
        charToName['“'] = "quotedblleft";
        nameToChar["quotedblleft"] = '“';
        nameToCode["quotedblleft"] = 0x93;
        codeToName[0x93] = "quotedblleft";
        charToName['”'] = "quotedblright";
        nameToChar["quotedblright"] = '”';
        nameToCode["quotedblright"] = 0x94;
        codeToName[0x94] = "quotedblright";
        // This second name for '`' overwrites "grave" in charToName. Its code 0x91 (145) is
        // separate, so NameForCode(145) gives "quoteleft" and NameForCode(96) gives "grave".
        charToName['`'] = "quoteleft";
        nameToChar["quoteleft"] = '`';
        nameToCode["quoteleft"] = 0x91;
        codeToName[0x91] = "quoteleft";
        // quoteright and quotesingle both use the apostrophe. quotesingle comes second, so
        // NameForCode('\'') returns "quotesingle", while the codes stay apart at 0x92 (146) and
        // 0x27 (39).
        charToName['\''] = "quoteright";
        nameToChar["quoteright"] = '\'';
        nameToCode["quoteright"] = 0x92;
        codeToName[0x92] = "quoteright";
        charToName['‚'] = "quotesinglbase";
        nameToChar["quotesinglbase"] = '‚';
        nameToCode["quotesinglbase"] = 0x82;
        codeToName[0x82] = "quotesinglbase";
        charToName['\''] = "quotesingle";
        nameToChar["quotesingle"] = '\'';
        nameToCode["quotesingle"] = 0x27;
        codeToName[0x27] = "quotesingle";
        charToName['r'] = "r";
        nameToChar["r"] = 'r';
        nameToCode["r"] = 0x72;
        codeToName[0x72] = "r";
        charToName['®'] = "registered";
        nameToChar["registered"] = '®';
        nameToCode["registered"] = 0xae;
        codeToName[0xae] = "registered";
        charToName['˚'] = "ring";
        nameToChar["ring"] = '˚';
        charToName['s'] = "s";
        nameToChar["s"] = 's';
        nameToCode["s"] = 0x73;
        codeToName[0x73] = "s";
        charToName['š'] = "scaron";
        nameToChar["scaron"] = 'š';
        nameToCode["scaron"] = 0x9a;
        codeToName[0x9a] = "scaron";
        charToName['§'] = "section";
        nameToChar["section"] = '§';
        nameToCode["section"] = 0xa7;
        codeToName[0xa7] = "section";
        charToName[';'] = "semicolon";
        nameToChar["semicolon"] = ';';
        nameToCode["semicolon"] = 0x3b;
        codeToName[0x3b] = "semicolon";
        charToName['7'] = "seven";
        nameToChar["seven"] = '7';
        nameToCode["seven"] = 0x37;
        codeToName[0x37] = "seven";
        charToName['6'] = "six";
        nameToChar["six"] = '6';
        nameToCode["six"] = 0x36;
        codeToName[0x36] = "six";
        charToName['/'] = "slash";
        nameToChar["slash"] = '/';
        nameToCode["slash"] = 0x2f;
        codeToName[0x2f] = "slash";
        // The space glyph has the lowest code in the table, 0x20 (32), so every codeToName slot
        // below it stays null.
        charToName[' '] = "space";
        nameToChar["space"] = ' ';
        nameToCode["space"] = 0x20;
        codeToName[0x20] = "space";
        charToName['£'] = "sterling";
        nameToChar["sterling"] = '£';
        nameToCode["sterling"] = 0xa3;
        codeToName[0xa3] = "sterling";
        charToName['t'] = "t";
        nameToChar["t"] = 't';
        nameToCode["t"] = 0x74;
        codeToName[0x74] = "t";
        charToName['þ'] = "thorn";
        nameToChar["thorn"] = 'þ';
        nameToCode["thorn"] = 0xfe;
        codeToName[0xfe] = "thorn";
        charToName['3'] = "three";
        nameToChar["three"] = '3';
        nameToCode["three"] = 0x33;
        codeToName[0x33] = "three";
        charToName['¾'] = "threequarters";
        nameToChar["threequarters"] = '¾';
        nameToCode["threequarters"] = 0xbe;
        codeToName[0xbe] = "threequarters";
        charToName['³'] = "threesuperior";
        nameToChar["threesuperior"] = '³';
        nameToCode["threesuperior"] = 0xb3;
        codeToName[0xb3] = "threesuperior";
        charToName['˜'] = "tilde";
        nameToChar["tilde"] = '˜';
        nameToCode["tilde"] = 0x98;
        codeToName[0x98] = "tilde";
        charToName['™'] = "trademark";
        nameToChar["trademark"] = '™';
        nameToCode["trademark"] = 0x99;
        codeToName[0x99] = "trademark";
        charToName['2'] = "two";
        nameToChar["two"] = '2';
        nameToCode["two"] = 0x32;
        codeToName[0x32] = "two";
        charToName['²'] = "twosuperior";
        nameToChar["twosuperior"] = '²';
        nameToCode["twosuperior"] = 0xb2;
        codeToName[0xb2] = "twosuperior";
        charToName['u'] = "u";
        nameToChar["u"] = 'u';
        nameToCode["u"] = 0x75;
        codeToName[0x75] = "u";
        charToName['ú'] = "uacute";
        nameToChar["uacute"] = 'ú';
        nameToCode["uacute"] = 0xfa;
        codeToName[0xfa] = "uacute";
        charToName['û'] = "ucircumflex";
        nameToChar["ucircumflex"] = 'û';
        nameToCode["ucircumflex"] = 0xfb;
        codeToName[0xfb] = "ucircumflex";
        charToName['ü'] = "udieresis";
        nameToChar["udieresis"] = 'ü';
        nameToCode["udieresis"] = 0xfc;
        codeToName[0xfc] = "udieresis";
        charToName['ù'] = "ugrave";
        nameToChar["ugrave"] = 'ù';
        nameToCode["ugrave"] = 0xf9;
        codeToName[0xf9] = "ugrave";
        charToName['_'] = "underscore";
        nameToChar["underscore"] = '_';
        nameToCode["underscore"] = 0x5f;
        codeToName[0x5f] = "underscore";
        charToName['v'] = "v";
        nameToChar["v"] = 'v';
        nameToCode["v"] = 0x76;
        codeToName[0x76] = "v";
        charToName['w'] = "w";
        nameToChar["w"] = 'w';
        nameToCode["w"] = 0x77;
        codeToName[0x77] = "w";
        charToName['x'] = "x";
        nameToChar["x"] = 'x';
        nameToCode["x"] = 0x78;
        codeToName[0x78] = "x";
        charToName['y'] = "y";
        nameToChar["y"] = 'y';
        nameToCode["y"] = 0x79;
        codeToName[0x79] = "y";
        charToName['ý'] = "yacute";
        nameToChar["yacute"] = 'ý';
        nameToCode["yacute"] = 0xfd;
        codeToName[0xfd] = "yacute";
        charToName['ÿ'] = "ydieresis";
        nameToChar["ydieresis"] = 'ÿ';
        nameToCode["ydieresis"] = 0xff;
        codeToName[0xff] = "ydieresis";
        charToName['¥'] = "yen";
        nameToChar["yen"] = '¥';
        nameToCode["yen"] = 0xa5;
        codeToName[0xa5] = "yen";
        charToName['z'] = "z";
        nameToChar["z"] = 'z';
        nameToCode["z"] = 0x7a;
        codeToName[0x7a] = "z";
        charToName['ž'] = "zcaron";
        nameToChar["zcaron"] = 'ž';
        nameToCode["zcaron"] = 0x9e;
        codeToName[0x9e] = "zcaron";
        // This is the last block. After it, no code in the class writes to any of the four tables
        // again.
        charToName['0'] = "zero";
        nameToChar["zero"] = '0';
        nameToCode["zero"] = 0x30;
        codeToName[0x30] = "zero";
    }

    /// <summary>
    /// Returns the glyph name for a character by indexing charToName directly, without a
    /// ContainsKey check. A character the constructor never mapped, such as '\t', makes the
    /// dictionary indexer throw KeyNotFoundException instead of returning null, unlike the int
    /// overload. For a character mapped more than once, the answer is the last name assigned; for
    /// example '-' gives "hyphen".
    /// </summary>
    public override string NameForCode(char? input)
    {
        string result = charToName[input];
        return result;
    }

    /// <summary>
    /// Returns the glyph name stored at a one-byte code. Code 0 returns null through the explicit
    /// check. Other unused slots, such as 1 or 0x81, also return null because those array slots
    /// were never filled. Codes outside 0..255, including negative ones, index past the array and
    /// throw IndexOutOfRangeException. Example: 0xe9 (233) returns "eacute".
    /// </summary>
    public override string NameForCode(int input)
    {
        // The zero test short-circuits before the array read. Slot 0 is null anyway, so the result
        // is the same as reading the slot.
        string result = input == 0 ? null : codeToName[input];
        return result;
    }

    /// <summary>
    /// Returns the numeric code for a glyph name, or -1 when the name has no code. That covers both
    /// names the table does not know and names that exist only in the character maps:
    /// LookupCode("fi") is -1 even though LookupChar("fi") finds a character. Example: "Euro" gives
    /// 0x80 (128).
    /// </summary>
    public override int LookupCode(string input)
    {
        // ContainsKey guards the indexer, so an unknown name yields -1 instead of an exception. A
        // null name still makes ContainsKey throw ArgumentNullException.
        int result = !nameToCode.ContainsKey(input) ? -1 : nameToCode[input].Value;
        return result;
    }

    public override char LookupChar(string input)
    {
        // Uses the same guard pattern as LookupCode. Names that share a character each resolve on
        // their own, so "grave" and "quoteleft" both return '`'.
        char result = !nameToChar.ContainsKey(input) ? char.MaxValue : nameToChar[input].Value;
        return result;
    }

    /// <summary>
    /// Returns a fixed prefix string; the result depends on no argument and none of the table
    /// contents.
    /// </summary>
    public override string GetGlyphPrefix()
    {
        return "AGLFN";
    }

    /// <summary>
    /// Returns a fixed string that does not depend on the tables, so every instance reports the
    /// same value.
    /// </summary>
    public override string GetEncodingName()
    {
        return "1.7";
    }
}
