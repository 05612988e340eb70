using System.Collections.Generic;

/// <summary>
/// Sealed and internal, so these overrides are final: any call made through a GlyphNameTable2
/// reference to such an instance lands on the stores declared at the end of this class. Each
/// instance owns separate stores and fills them anew in its constructor. Creating several instances
/// therefore repeats all of the decoding and dictionary work, even though each instance ends up
/// with the same table.
/// </summary>
internal sealed class GlyphEncoding : GlyphNameTable2
{
    /// <summary>
    /// Fills the stores through a long run of blocks, one block per character. Indexer assignment
    /// on a dictionary or an array replaces any earlier value. So wherever a character, name or
    /// code appears in more than one block, the block that runs last decides what the store holds,
    /// and moving such a block changes lookup results. Field initializers run before this body, so
    /// the stores already exist when the first write happens. Names are decoded again on every
    /// write, so one block may call DecodeString up to four times with the same key.
    /// </summary>
    public GlyphEncoding()
    {
        // A full four-write block. The character maps to the decoded name, that name maps back to
        // the character and to code 65, and slot 65 of the code array holds the name. Traced:
        // NameForCode('A') gives the name, LookupChar on it gives 'A', LookupCode on it gives 65,
        // and NameForCode(65) gives the same name again. All four writes must use the same decoder
        // key, or these lookups stop agreeing with each other.
        this.charToName[new char?('A')] = StringDecoder2.DecodeString(1580727373);
        this.nameToChar[StringDecoder2.DecodeString(1580727373)] = new char?('A');
        this.nameToCode[StringDecoder2.DecodeString(1580727373)] = new int?(65);
        this.codeToName[65] = StringDecoder2.DecodeString(1580727373);
        // Accented capitals follow the same four-write pattern, with codes above 127, so they fill
        // the upper half of the code array. Any code written here must stay within 0 to 255. A
        // value of 256 or more would make the codeToName assignment throw IndexOutOfRangeException
        // while the constructor is still running, and the instance would never be created.
        this.charToName[new char?('Æ')] = StringDecoder2.DecodeString(1580564823);
        this.nameToChar[StringDecoder2.DecodeString(1580564823)] = new char?('Æ');
        this.nameToCode[StringDecoder2.DecodeString(1580564823)] = new int?(225);
        this.codeToName[225] = StringDecoder2.DecodeString(1580564823);
        this.charToName[new char?('Á')] = StringDecoder2.DecodeString(1580564651);
        this.nameToChar[StringDecoder2.DecodeString(1580564651)] = new char?('Á');
        this.nameToCode[StringDecoder2.DecodeString(1580564651)] = new int?(193);
        this.codeToName[193] = StringDecoder2.DecodeString(1580564651);
        this.charToName[new char?('Â')] = StringDecoder2.DecodeString(1580564670);
        this.nameToChar[StringDecoder2.DecodeString(1580564670)] = new char?('Â');
        this.nameToCode[StringDecoder2.DecodeString(1580564670)] = new int?(194);
        this.codeToName[194] = StringDecoder2.DecodeString(1580564670);
        this.charToName[new char?('Ä')] = StringDecoder2.DecodeString(1580565320);
        this.nameToChar[StringDecoder2.DecodeString(1580565320)] = new char?('Ä');
        this.nameToCode[StringDecoder2.DecodeString(1580565320)] = new int?(196);
        this.codeToName[196] = StringDecoder2.DecodeString(1580565320);
        this.charToName[new char?('À')] = StringDecoder2.DecodeString(1580565336);
        this.nameToChar[StringDecoder2.DecodeString(1580565336)] = new char?('À');
        this.nameToCode[StringDecoder2.DecodeString(1580565336)] = new int?(192);
        this.codeToName[192] = StringDecoder2.DecodeString(1580565336);
        this.charToName[new char?('Å')] = StringDecoder2.DecodeString(1580565359);
        this.nameToChar[StringDecoder2.DecodeString(1580565359)] = new char?('Å');
        this.nameToCode[StringDecoder2.DecodeString(1580565359)] = new int?(197);
        this.codeToName[197] = StringDecoder2.DecodeString(1580565359);
        this.charToName[new char?('Ã')] = StringDecoder2.DecodeString(1580565347);
        this.nameToChar[StringDecoder2.DecodeString(1580565347)] = new char?('Ã');
        this.nameToCode[StringDecoder2.DecodeString(1580565347)] = new int?(195);
        this.codeToName[195] = StringDecoder2.DecodeString(1580565347);
        // 'B' and code 66 appear only in this block. For 'B', NameForCode(66) and NameForCode('B')
        // therefore return the same decoded name, and LookupCode of that name returns 66. A
        // character whose blocks never repeat any key behaves this simply. Blocks that share a key
        // with another block need to be read together with that other block.
        this.charToName[new char?('B')] = StringDecoder2.DecodeString(1580727562);
        this.nameToChar[StringDecoder2.DecodeString(1580727562)] = new char?('B');
        this.nameToCode[StringDecoder2.DecodeString(1580727562)] = new int?(66);
        this.codeToName[66] = StringDecoder2.DecodeString(1580727562);
        this.charToName[new char?('C')] = StringDecoder2.DecodeString(1580565778);
        this.nameToChar[StringDecoder2.DecodeString(1580565778)] = new char?('C');
        this.nameToCode[StringDecoder2.DecodeString(1580565778)] = new int?(67);
        this.codeToName[67] = StringDecoder2.DecodeString(1580565778);
        this.charToName[new char?('Ç')] = StringDecoder2.DecodeString(1580565366);
        this.nameToChar[StringDecoder2.DecodeString(1580565366)] = new char?('Ç');
        this.nameToCode[StringDecoder2.DecodeString(1580565366)] = new int?(199);
        this.codeToName[199] = StringDecoder2.DecodeString(1580565366);
        // For the ASCII capitals 'A' to 'Z', the stored code equals the letter's own UTF-16 value:
        // 'A' is 65, 'D' is 68 and 'Z' is 90. For these letters, casting the character to int and
        // calling NameForCode(int) gives the same name as NameForCode with the character itself.
        this.charToName[new char?('D')] = StringDecoder2.DecodeString(1580717241);
        this.nameToChar[StringDecoder2.DecodeString(1580717241)] = new char?('D');
        this.nameToCode[StringDecoder2.DecodeString(1580717241)] = new int?(68);
        this.codeToName[68] = StringDecoder2.DecodeString(1580717241);
        this.charToName[new char?('E')] = StringDecoder2.DecodeString(1580565802);
        this.nameToChar[StringDecoder2.DecodeString(1580565802)] = new char?('E');
        this.nameToCode[StringDecoder2.DecodeString(1580565802)] = new int?(69);
        this.codeToName[69] = StringDecoder2.DecodeString(1580565802);
        this.charToName[new char?('É')] = StringDecoder2.DecodeString(1580565255);
        this.nameToChar[StringDecoder2.DecodeString(1580565255)] = new char?('É');
        this.nameToCode[StringDecoder2.DecodeString(1580565255)] = new int?(201);
        this.codeToName[201] = StringDecoder2.DecodeString(1580565255);
        this.charToName[new char?('Ê')] = StringDecoder2.DecodeString(1580565274);
        this.nameToChar[StringDecoder2.DecodeString(1580565274)] = new char?('Ê');
        this.nameToCode[StringDecoder2.DecodeString(1580565274)] = new int?(202);
        this.codeToName[202] = StringDecoder2.DecodeString(1580565274);
        this.charToName[new char?('Ë')] = StringDecoder2.DecodeString(1580565284);
        this.nameToChar[StringDecoder2.DecodeString(1580565284)] = new char?('Ë');
        this.nameToCode[StringDecoder2.DecodeString(1580565284)] = new int?(203);
        this.codeToName[203] = StringDecoder2.DecodeString(1580565284);
        this.charToName[new char?('È')] = StringDecoder2.DecodeString(1580565300);
        this.nameToChar[StringDecoder2.DecodeString(1580565300)] = new char?('È');
        this.nameToCode[StringDecoder2.DecodeString(1580565300)] = new int?(200);
        this.codeToName[200] = StringDecoder2.DecodeString(1580565300);
        // Here, too, the code 208 equals the character's UTF-16 value (U+00D0). The code and
        // character views therefore agree for this entry, just as they do for the ASCII letters.
        this.charToName[new char?('Ð')] = StringDecoder2.DecodeString(1580564903);
        this.nameToChar[StringDecoder2.DecodeString(1580564903)] = new char?('Ð');
        this.nameToCode[StringDecoder2.DecodeString(1580564903)] = new int?(208);
        this.codeToName[208] = StringDecoder2.DecodeString(1580564903);
        // Two-write block: the character and its name are linked in both directions, but no code
        // is stored. LookupCode on this name finds no key in nameToCode and returns -1. No slot of
        // the code array holds the name, so no integer passed to NameForCode(int) ever yields it.
        // NameForCode('€') and LookupChar on the name still work normally.
        this.charToName[new char?('€')] = StringDecoder2.DecodeString(1580583361);
        this.nameToChar[StringDecoder2.DecodeString(1580583361)] = new char?('€');
        // Full four-write blocks resume here. Only these full blocks add entries to nameToCode and
        // to the code array; the two-write blocks leave out both of those stores.
        this.charToName[new char?('F')] = StringDecoder2.DecodeString(1580565794);
        this.nameToChar[StringDecoder2.DecodeString(1580565794)] = new char?('F');
        this.nameToCode[StringDecoder2.DecodeString(1580565794)] = new int?(70);
        this.codeToName[70] = StringDecoder2.DecodeString(1580565794);
        this.charToName[new char?('G')] = StringDecoder2.DecodeString(1580565818);
        this.nameToChar[StringDecoder2.DecodeString(1580565818)] = new char?('G');
        this.nameToCode[StringDecoder2.DecodeString(1580565818)] = new int?(71);
        this.codeToName[71] = StringDecoder2.DecodeString(1580565818);
        this.charToName[new char?('H')] = StringDecoder2.DecodeString(1580565810);
        this.nameToChar[StringDecoder2.DecodeString(1580565810)] = new char?('H');
        this.nameToCode[StringDecoder2.DecodeString(1580565810)] = new int?(72);
        this.codeToName[72] = StringDecoder2.DecodeString(1580565810);
        this.charToName[new char?('I')] = StringDecoder2.DecodeString(1580727643);
        this.nameToChar[StringDecoder2.DecodeString(1580727643)] = new char?('I');
        this.nameToCode[StringDecoder2.DecodeString(1580727643)] = new int?(73);
        this.codeToName[73] = StringDecoder2.DecodeString(1580727643);
        this.charToName[new char?('Í')] = StringDecoder2.DecodeString(1580565451);
        this.nameToChar[StringDecoder2.DecodeString(1580565451)] = new char?('Í');
        this.nameToCode[StringDecoder2.DecodeString(1580565451)] = new int?(205);
        this.codeToName[205] = StringDecoder2.DecodeString(1580565451);
        this.charToName[new char?('Î')] = StringDecoder2.DecodeString(1580565470);
        this.nameToChar[StringDecoder2.DecodeString(1580565470)] = new char?('Î');
        this.nameToCode[StringDecoder2.DecodeString(1580565470)] = new int?(206);
        this.codeToName[206] = StringDecoder2.DecodeString(1580565470);
        this.charToName[new char?('Ï')] = StringDecoder2.DecodeString(1580565480);
        this.nameToChar[StringDecoder2.DecodeString(1580565480)] = new char?('Ï');
        this.nameToCode[StringDecoder2.DecodeString(1580565480)] = new int?(207);
        this.codeToName[207] = StringDecoder2.DecodeString(1580565480);
        this.charToName[new char?('Ì')] = StringDecoder2.DecodeString(1580565496);
        this.nameToChar[StringDecoder2.DecodeString(1580565496)] = new char?('Ì');
        this.nameToCode[StringDecoder2.DecodeString(1580565496)] = new int?(204);
        this.codeToName[204] = StringDecoder2.DecodeString(1580565496);
        this.charToName[new char?('J')] = StringDecoder2.DecodeString(1580565962);
        this.nameToChar[StringDecoder2.DecodeString(1580565962)] = new char?('J');
        this.nameToCode[StringDecoder2.DecodeString(1580565962)] = new int?(74);
        this.codeToName[74] = StringDecoder2.DecodeString(1580565962);
        this.charToName[new char?('K')] = StringDecoder2.DecodeString(1580565954);
        this.nameToChar[StringDecoder2.DecodeString(1580565954)] = new char?('K');
        this.nameToCode[StringDecoder2.DecodeString(1580565954)] = new int?(75);
        this.codeToName[75] = StringDecoder2.DecodeString(1580565954);
        this.charToName[new char?('L')] = StringDecoder2.DecodeString(1580565978);
        this.nameToChar[StringDecoder2.DecodeString(1580565978)] = new char?('L');
        this.nameToCode[StringDecoder2.DecodeString(1580565978)] = new int?(76);
        this.codeToName[76] = StringDecoder2.DecodeString(1580565978);
        // Another block that stores no code. A caller asking LookupCode for this name gets -1.
        // Passing that -1 on to NameForCode(int) would not give null: -1 is not 0, so that method
        // indexes the array and throws IndexOutOfRangeException. A caller must check for -1 before
        // using the result as a code.
        this.charToName[new char?('Ł')] = StringDecoder2.DecodeString(1580564856);
        this.nameToChar[StringDecoder2.DecodeString(1580564856)] = new char?('Ł');
        this.charToName[new char?('M')] = StringDecoder2.DecodeString(1580565970);
        this.nameToChar[StringDecoder2.DecodeString(1580565970)] = new char?('M');
        this.nameToCode[StringDecoder2.DecodeString(1580565970)] = new int?(77);
        this.codeToName[77] = StringDecoder2.DecodeString(1580565970);
        this.charToName[new char?('N')] = StringDecoder2.DecodeString(1580565994);
        this.nameToChar[StringDecoder2.DecodeString(1580565994)] = new char?('N');
        this.nameToCode[StringDecoder2.DecodeString(1580565994)] = new int?(78);
        this.codeToName[78] = StringDecoder2.DecodeString(1580565994);
        this.charToName[new char?('Ñ')] = StringDecoder2.DecodeString(1580565391);
        this.nameToChar[StringDecoder2.DecodeString(1580565391)] = new char?('Ñ');
        this.nameToCode[StringDecoder2.DecodeString(1580565391)] = new int?(209);
        this.codeToName[209] = StringDecoder2.DecodeString(1580565391);
        this.charToName[new char?('O')] = StringDecoder2.DecodeString(1580565986);
        this.nameToChar[StringDecoder2.DecodeString(1580565986)] = new char?('O');
        this.nameToCode[StringDecoder2.DecodeString(1580565986)] = new int?(79);
        this.codeToName[79] = StringDecoder2.DecodeString(1580565986);
        // Code-less, like the '€' and 'Ł' blocks. Such entries take part only in the character and
        // name lookups, not in the code lookups.
        this.charToName[new char?('Œ')] = StringDecoder2.DecodeString(1580564738);
        this.nameToChar[StringDecoder2.DecodeString(1580564738)] = new char?('Œ');
        this.charToName[new char?('Ò')] = StringDecoder2.DecodeString(1580565378);
        this.nameToChar[StringDecoder2.DecodeString(1580565378)] = new char?('Ò');
        this.nameToCode[StringDecoder2.DecodeString(1580565378)] = new int?(211);
        this.codeToName[211] = StringDecoder2.DecodeString(1580565378);
        this.charToName[new char?('Ô')] = StringDecoder2.DecodeString(1580565393);
        this.nameToChar[StringDecoder2.DecodeString(1580565393)] = new char?('Ô');
        this.nameToCode[StringDecoder2.DecodeString(1580565393)] = new int?(212);
        this.codeToName[212] = StringDecoder2.DecodeString(1580565393);
        this.charToName[new char?('Ö')] = StringDecoder2.DecodeString(1580565411);
        this.nameToChar[StringDecoder2.DecodeString(1580565411)] = new char?('Ö');
        this.nameToCode[StringDecoder2.DecodeString(1580565411)] = new int?(214);
        this.codeToName[214] = StringDecoder2.DecodeString(1580565411);
        this.charToName[new char?('Ó')] = StringDecoder2.DecodeString(1580565427);
        this.nameToChar[StringDecoder2.DecodeString(1580565427)] = new char?('Ó');
        this.nameToCode[StringDecoder2.DecodeString(1580565427)] = new int?(210);
        this.codeToName[210] = StringDecoder2.DecodeString(1580565427);
        this.charToName[new char?('Ø')] = StringDecoder2.DecodeString(1580564751);
        this.nameToChar[StringDecoder2.DecodeString(1580564751)] = new char?('Ø');
        this.nameToCode[StringDecoder2.DecodeString(1580564751)] = new int?(216);
        this.codeToName[216] = StringDecoder2.DecodeString(1580564751);
        this.charToName[new char?('Õ')] = StringDecoder2.DecodeString(1580565062);
        this.nameToChar[StringDecoder2.DecodeString(1580565062)] = new char?('Õ');
        this.nameToCode[StringDecoder2.DecodeString(1580565062)] = new int?(213);
        this.codeToName[213] = StringDecoder2.DecodeString(1580565062);
        this.charToName[new char?('P')] = StringDecoder2.DecodeString(1580727666);
        this.nameToChar[StringDecoder2.DecodeString(1580727666)] = new char?('P');
        this.nameToCode[StringDecoder2.DecodeString(1580727666)] = new int?(80);
        this.codeToName[80] = StringDecoder2.DecodeString(1580727666);
        this.charToName[new char?('Q')] = StringDecoder2.DecodeString(1580566010);
        this.nameToChar[StringDecoder2.DecodeString(1580566010)] = new char?('Q');
        this.nameToCode[StringDecoder2.DecodeString(1580566010)] = new int?(81);
        this.codeToName[81] = StringDecoder2.DecodeString(1580566010);
        // Capital letters keep their UTF-16 value as the code, 82 here. Slot 82 is written only by
        // this block, so NameForCode(82) returns this block's decoded name.
        this.charToName[new char?('R')] = StringDecoder2.DecodeString(1580666656);
        this.nameToChar[StringDecoder2.DecodeString(1580666656)] = new char?('R');
        this.nameToCode[StringDecoder2.DecodeString(1580666656)] = new int?(82);
        this.codeToName[82] = StringDecoder2.DecodeString(1580666656);
        this.charToName[new char?('S')] = StringDecoder2.DecodeString(1580566002);
        this.nameToChar[StringDecoder2.DecodeString(1580566002)] = new char?('S');
        this.nameToCode[StringDecoder2.DecodeString(1580566002)] = new int?(83);
        this.codeToName[83] = StringDecoder2.DecodeString(1580566002);
        // Code-less entries sit between the coded ones, in the same run of blocks. Their position
        // has no effect on any lookup, because none of their keys is written again elsewhere in
        // the constructor.
        this.charToName[new char?('Š')] = StringDecoder2.DecodeString(1580565077);
        this.nameToChar[StringDecoder2.DecodeString(1580565077)] = new char?('Š');
        this.charToName[new char?('T')] = StringDecoder2.DecodeString(1580565898);
        this.nameToChar[StringDecoder2.DecodeString(1580565898)] = new char?('T');
        this.nameToCode[StringDecoder2.DecodeString(1580565898)] = new int?(84);
        this.codeToName[84] = StringDecoder2.DecodeString(1580565898);
        this.charToName[new char?('Þ')] = StringDecoder2.DecodeString(1580564574);
        this.nameToChar[StringDecoder2.DecodeString(1580564574)] = new char?('Þ');
        this.nameToCode[StringDecoder2.DecodeString(1580564574)] = new int?(222);
        this.codeToName[222] = StringDecoder2.DecodeString(1580564574);
        this.charToName[new char?('U')] = StringDecoder2.DecodeString(1580565890);
        this.nameToChar[StringDecoder2.DecodeString(1580565890)] = new char?('U');
        this.nameToCode[StringDecoder2.DecodeString(1580565890)] = new int?(85);
        this.codeToName[85] = StringDecoder2.DecodeString(1580565890);
        this.charToName[new char?('Ú')] = StringDecoder2.DecodeString(1580565096);
        this.nameToChar[StringDecoder2.DecodeString(1580565096)] = new char?('Ú');
        this.nameToCode[StringDecoder2.DecodeString(1580565096)] = new int?(218);
        this.codeToName[218] = StringDecoder2.DecodeString(1580565096);
        this.charToName[new char?('Û')] = StringDecoder2.DecodeString(1580565119);
        this.nameToChar[StringDecoder2.DecodeString(1580565119)] = new char?('Û');
        this.nameToCode[StringDecoder2.DecodeString(1580565119)] = new int?(219);
        this.codeToName[219] = StringDecoder2.DecodeString(1580565119);
        this.charToName[new char?('Ü')] = StringDecoder2.DecodeString(1580565001);
        this.nameToChar[StringDecoder2.DecodeString(1580565001)] = new char?('Ü');
        this.nameToCode[StringDecoder2.DecodeString(1580565001)] = new int?(220);
        this.codeToName[220] = StringDecoder2.DecodeString(1580565001);
        this.charToName[new char?('Ù')] = StringDecoder2.DecodeString(1580565017);
        this.nameToChar[StringDecoder2.DecodeString(1580565017)] = new char?('Ù');
        this.nameToCode[StringDecoder2.DecodeString(1580565017)] = new int?(217);
        this.codeToName[217] = StringDecoder2.DecodeString(1580565017);
        this.charToName[new char?('V')] = StringDecoder2.DecodeString(1580565914);
        this.nameToChar[StringDecoder2.DecodeString(1580565914)] = new char?('V');
        this.nameToCode[StringDecoder2.DecodeString(1580565914)] = new int?(86);
        this.codeToName[86] = StringDecoder2.DecodeString(1580565914);
        this.charToName[new char?('W')] = StringDecoder2.DecodeString(1580565906);
        this.nameToChar[StringDecoder2.DecodeString(1580565906)] = new char?('W');
        this.nameToCode[StringDecoder2.DecodeString(1580565906)] = new int?(87);
        this.codeToName[87] = StringDecoder2.DecodeString(1580565906);
        this.charToName[new char?('X')] = StringDecoder2.DecodeString(1580565930);
        this.nameToChar[StringDecoder2.DecodeString(1580565930)] = new char?('X');
        this.nameToCode[StringDecoder2.DecodeString(1580565930)] = new int?(88);
        this.codeToName[88] = StringDecoder2.DecodeString(1580565930);
        this.charToName[new char?('Y')] = StringDecoder2.DecodeString(1580565922);
        this.nameToChar[StringDecoder2.DecodeString(1580565922)] = new char?('Y');
        this.nameToCode[StringDecoder2.DecodeString(1580565922)] = new int?(89);
        this.codeToName[89] = StringDecoder2.DecodeString(1580565922);
        this.charToName[new char?('Ý')] = StringDecoder2.DecodeString(1580565036);
        this.nameToChar[StringDecoder2.DecodeString(1580565036)] = new char?('Ý');
        this.nameToCode[StringDecoder2.DecodeString(1580565036)] = new int?(221);
        this.codeToName[221] = StringDecoder2.DecodeString(1580565036);
        // Both this block and the capital 'Z' block after it write nameToChar. The names differ,
        // so both survive side by side, while only the 'Z' block reaches the code stores.
        this.charToName[new char?('Ÿ')] = StringDecoder2.DecodeString(1580565027);
        this.nameToChar[StringDecoder2.DecodeString(1580565027)] = new char?('Ÿ');
        this.charToName[new char?('Z')] = StringDecoder2.DecodeString(1580565946);
        this.nameToChar[StringDecoder2.DecodeString(1580565946)] = new char?('Z');
        this.nameToCode[StringDecoder2.DecodeString(1580565946)] = new int?(90);
        this.codeToName[90] = StringDecoder2.DecodeString(1580565946);
        this.charToName[new char?('Ž')] = StringDecoder2.DecodeString(1580565043);
        this.nameToChar[StringDecoder2.DecodeString(1580565043)] = new char?('Ž');
        // Lowercase entries begin here. The code of each lowercase letter is its UTF-16 value,
        // from 97 for 'a' to 122 for 'z', so the same cast-and-look-up rule as for the capitals
        // applies. Accented lowercase letters are mixed in among them, with codes from the upper
        // half of the array.
        this.charToName[new char?('a')] = StringDecoder2.DecodeString(1580565531);
        this.nameToChar[StringDecoder2.DecodeString(1580565531)] = new char?('a');
        this.nameToCode[StringDecoder2.DecodeString(1580565531)] = new int?(97);
        this.codeToName[97] = StringDecoder2.DecodeString(1580565531);
        this.charToName[new char?('á')] = StringDecoder2.DecodeString(1580565190);
        this.nameToChar[StringDecoder2.DecodeString(1580565190)] = new char?('á');
        this.nameToCode[StringDecoder2.DecodeString(1580565190)] = new int?(225);
        this.codeToName[225] = StringDecoder2.DecodeString(1580565190);
        this.charToName[new char?('â')] = StringDecoder2.DecodeString(1580565205);
        this.nameToChar[StringDecoder2.DecodeString(1580565205)] = new char?('â');
        this.nameToCode[StringDecoder2.DecodeString(1580565205)] = new int?(226);
        this.codeToName[226] = StringDecoder2.DecodeString(1580565205);
        // A spacing accent stored with code 180, which equals its UTF-16 value (U+00B4). The
        // character view and the code view therefore give the same name for it.
        this.charToName[new char?('´')] = StringDecoder2.DecodeString(1580566058);
        this.nameToChar[StringDecoder2.DecodeString(1580566058)] = new char?('´');
        this.nameToCode[StringDecoder2.DecodeString(1580566058)] = new int?(180);
        this.codeToName[180] = StringDecoder2.DecodeString(1580566058);
        this.charToName[new char?('ä')] = StringDecoder2.DecodeString(1580565223);
        this.nameToChar[StringDecoder2.DecodeString(1580565223)] = new char?('ä');
        this.nameToCode[StringDecoder2.DecodeString(1580565223)] = new int?(228);
        this.codeToName[228] = StringDecoder2.DecodeString(1580565223);
        this.charToName[new char?('æ')] = StringDecoder2.DecodeString(1580605739);
        this.nameToChar[StringDecoder2.DecodeString(1580605739)] = new char?('æ');
        this.nameToCode[StringDecoder2.DecodeString(1580605739)] = new int?(230);
        this.codeToName[230] = StringDecoder2.DecodeString(1580605739);
        this.charToName[new char?('à')] = StringDecoder2.DecodeString(1580565239);
        this.nameToChar[StringDecoder2.DecodeString(1580565239)] = new char?('à');
        this.nameToCode[StringDecoder2.DecodeString(1580565239)] = new int?(224);
        this.codeToName[224] = StringDecoder2.DecodeString(1580565239);
        // Symbols are mixed in among the letters rather than placed in code order. Block order
        // does not matter as long as every character, name and code written stays unique. Blocks
        // may be moved freely under that condition; where a key repeats, the last writer wins.
        this.charToName[new char?('&')] = StringDecoder2.DecodeString(1580579418);
        this.nameToChar[StringDecoder2.DecodeString(1580579418)] = new char?('&');
        this.nameToCode[StringDecoder2.DecodeString(1580579418)] = new int?(38);
        this.codeToName[38] = StringDecoder2.DecodeString(1580579418);
        this.charToName[new char?('å')] = StringDecoder2.DecodeString(1580565130);
        this.nameToChar[StringDecoder2.DecodeString(1580565130)] = new char?('å');
        this.nameToCode[StringDecoder2.DecodeString(1580565130)] = new int?(229);
        this.codeToName[229] = StringDecoder2.DecodeString(1580565130);
        this.charToName[new char?('^')] = StringDecoder2.DecodeString(1580565625);
        this.nameToChar[StringDecoder2.DecodeString(1580565625)] = new char?('^');
        this.nameToCode[StringDecoder2.DecodeString(1580565625)] = new int?(94);
        this.codeToName[94] = StringDecoder2.DecodeString(1580565625);
        this.charToName[new char?('~')] = StringDecoder2.DecodeString(1580565754);
        this.nameToChar[StringDecoder2.DecodeString(1580565754)] = new char?('~');
        this.nameToCode[StringDecoder2.DecodeString(1580565754)] = new int?(126);
        this.codeToName[126] = StringDecoder2.DecodeString(1580565754);
        this.charToName[new char?('*')] = StringDecoder2.DecodeString(1580579348);
        this.nameToChar[StringDecoder2.DecodeString(1580579348)] = new char?('*');
        this.nameToCode[StringDecoder2.DecodeString(1580579348)] = new int?(42);
        this.codeToName[42] = StringDecoder2.DecodeString(1580579348);
        this.charToName[new char?('@')] = StringDecoder2.DecodeString(1580565787);
        this.nameToChar[StringDecoder2.DecodeString(1580565787)] = new char?('@');
        this.nameToCode[StringDecoder2.DecodeString(1580565787)] = new int?(64);
        this.codeToName[64] = StringDecoder2.DecodeString(1580565787);
        this.charToName[new char?('ã')] = StringDecoder2.DecodeString(1580565150);
        this.nameToChar[StringDecoder2.DecodeString(1580565150)] = new char?('ã');
        this.nameToCode[StringDecoder2.DecodeString(1580565150)] = new int?(227);
        this.codeToName[227] = StringDecoder2.DecodeString(1580565150);
        // Code 98 for 'b', and slot 98 is written only here. LookupCode on this name returns 98,
        // and NameForCode(98) returns the name back.
        this.charToName[new char?('b')] = StringDecoder2.DecodeString(1580711592);
        this.nameToChar[StringDecoder2.DecodeString(1580711592)] = new char?('b');
        this.nameToCode[StringDecoder2.DecodeString(1580711592)] = new int?(98);
        this.codeToName[98] = StringDecoder2.DecodeString(1580711592);
        // The backslash needs the escape '\\' in a char literal. Its code 92 still equals its
        // UTF-16 value, so it behaves like the other ASCII entries.
        this.charToName[new char?('\\')] = StringDecoder2.DecodeString(1580565596);
        this.nameToChar[StringDecoder2.DecodeString(1580565596)] = new char?('\\');
        this.nameToCode[StringDecoder2.DecodeString(1580565596)] = new int?(92);
        this.codeToName[92] = StringDecoder2.DecodeString(1580565596);
        this.charToName[new char?('|')] = StringDecoder2.DecodeString(1580672223);
        this.nameToChar[StringDecoder2.DecodeString(1580672223)] = new char?('|');
        this.nameToCode[StringDecoder2.DecodeString(1580672223)] = new int?(124);
        this.codeToName[124] = StringDecoder2.DecodeString(1580672223);
        this.charToName[new char?('{')] = StringDecoder2.DecodeString(1580565723);
        this.nameToChar[StringDecoder2.DecodeString(1580565723)] = new char?('{');
        this.nameToCode[StringDecoder2.DecodeString(1580565723)] = new int?(123);
        this.codeToName[123] = StringDecoder2.DecodeString(1580565723);
        this.charToName[new char?('}')] = StringDecoder2.DecodeString(1580565739);
        this.nameToChar[StringDecoder2.DecodeString(1580565739)] = new char?('}');
        this.nameToCode[StringDecoder2.DecodeString(1580565739)] = new int?(125);
        this.codeToName[125] = StringDecoder2.DecodeString(1580565739);
        this.charToName[new char?('[')] = StringDecoder2.DecodeString(1580565938);
        this.nameToChar[StringDecoder2.DecodeString(1580565938)] = new char?('[');
        this.nameToCode[StringDecoder2.DecodeString(1580565938)] = new int?(91);
        this.codeToName[91] = StringDecoder2.DecodeString(1580565938);
        this.charToName[new char?(']')] = StringDecoder2.DecodeString(1580565612);
        this.nameToChar[StringDecoder2.DecodeString(1580565612)] = new char?(']');
        this.nameToCode[StringDecoder2.DecodeString(1580565612)] = new int?(93);
        this.codeToName[93] = StringDecoder2.DecodeString(1580565612);
        // For this accent the stored code, 150, differs from the character's UTF-16 value (U+02D8
        // is 728). A caller cannot get the code by casting the character. It has to call
        // NameForCode with the character and then LookupCode on the name it gets back. Several
        // later accent blocks work the same way.
        this.charToName[new char?('˘')] = StringDecoder2.DecodeString(1580566224);
        this.nameToChar[StringDecoder2.DecodeString(1580566224)] = new char?('˘');
        this.nameToCode[StringDecoder2.DecodeString(1580566224)] = new int?(150);
        this.codeToName[150] = StringDecoder2.DecodeString(1580566224);
        this.charToName[new char?('¦')] = StringDecoder2.DecodeString(1580564592);
        this.nameToChar[StringDecoder2.DecodeString(1580564592)] = new char?('¦');
        this.nameToCode[StringDecoder2.DecodeString(1580564592)] = new int?(166);
        this.codeToName[166] = StringDecoder2.DecodeString(1580564592);
        // Code-less block. The name resolves to its character through LookupChar, and LookupCode
        // on it returns -1.
        this.charToName[new char?('•')] = StringDecoder2.DecodeString(1580566404);
        this.nameToChar[StringDecoder2.DecodeString(1580566404)] = new char?('•');
        this.charToName[new char?('c')] = StringDecoder2.DecodeString(1580665465);
        this.nameToChar[StringDecoder2.DecodeString(1580665465)] = new char?('c');
        this.nameToCode[StringDecoder2.DecodeString(1580665465)] = new int?(99);
        this.codeToName[99] = StringDecoder2.DecodeString(1580665465);
        // Another accent whose code, 159, is not its UTF-16 value. As with the entry coded 150,
        // only the name-based path links this character and its code.
        this.charToName[new char?('ˇ')] = StringDecoder2.DecodeString(1580564812);
        this.nameToChar[StringDecoder2.DecodeString(1580564812)] = new char?('ˇ');
        this.nameToCode[StringDecoder2.DecodeString(1580564812)] = new int?(159);
        this.codeToName[159] = StringDecoder2.DecodeString(1580564812);
        this.charToName[new char?('\u00A0')] = StringDecoder2.DecodeString(1580307772);
        this.nameToChar[StringDecoder2.DecodeString(1580307772)] = new char?('\u00A0');
        this.nameToCode[StringDecoder2.DecodeString(1580307772)] = new int?(160);
        this.codeToName[160] = StringDecoder2.DecodeString(1580307772);
        this.charToName[new char?('ç')] = StringDecoder2.DecodeString(1580565165);
        this.nameToChar[StringDecoder2.DecodeString(1580565165)] = new char?('ç');
        this.nameToCode[StringDecoder2.DecodeString(1580565165)] = new int?(231);
        this.codeToName[231] = StringDecoder2.DecodeString(1580565165);
        this.charToName[new char?('¸')] = StringDecoder2.DecodeString(1580566174);
        this.nameToChar[StringDecoder2.DecodeString(1580566174)] = new char?('¸');
        this.nameToCode[StringDecoder2.DecodeString(1580566174)] = new int?(184);
        this.codeToName[184] = StringDecoder2.DecodeString(1580566174);
        this.charToName[new char?('¢')] = StringDecoder2.DecodeString(1580565652);
        this.nameToChar[StringDecoder2.DecodeString(1580565652)] = new char?('¢');
        this.nameToCode[StringDecoder2.DecodeString(1580565652)] = new int?(162);
        this.codeToName[162] = StringDecoder2.DecodeString(1580565652);
        this.charToName[new char?('ˆ')] = StringDecoder2.DecodeString(1580566078);
        this.nameToChar[StringDecoder2.DecodeString(1580566078)] = new char?('ˆ');
        this.nameToCode[StringDecoder2.DecodeString(1580566078)] = new int?(147);
        this.codeToName[147] = StringDecoder2.DecodeString(1580566078);
        this.charToName[new char?(':')] = StringDecoder2.DecodeString(1580565835);
        this.nameToChar[StringDecoder2.DecodeString(1580565835)] = new char?(':');
        this.nameToCode[StringDecoder2.DecodeString(1580565835)] = new int?(58);
        this.codeToName[58] = StringDecoder2.DecodeString(1580565835);
        this.charToName[new char?(',')] = StringDecoder2.DecodeString(1580579390);
        this.nameToChar[StringDecoder2.DecodeString(1580579390)] = new char?(',');
        this.nameToCode[StringDecoder2.DecodeString(1580579390)] = new int?(44);
        this.codeToName[44] = StringDecoder2.DecodeString(1580579390);
        this.charToName[new char?('©')] = StringDecoder2.DecodeString(1580564635);
        this.nameToChar[StringDecoder2.DecodeString(1580564635)] = new char?('©');
        this.nameToCode[StringDecoder2.DecodeString(1580564635)] = new int?(169);
        this.codeToName[169] = StringDecoder2.DecodeString(1580564635);
        this.charToName[new char?('¤')] = StringDecoder2.DecodeString(1580566356);
        this.nameToChar[StringDecoder2.DecodeString(1580566356)] = new char?('¤');
        this.nameToCode[StringDecoder2.DecodeString(1580566356)] = new int?(164);
        this.codeToName[164] = StringDecoder2.DecodeString(1580566356);
        this.charToName[new char?('d')] = StringDecoder2.DecodeString(1580565523);
        this.nameToChar[StringDecoder2.DecodeString(1580565523)] = new char?('d');
        this.nameToCode[StringDecoder2.DecodeString(1580565523)] = new int?(100);
        this.codeToName[100] = StringDecoder2.DecodeString(1580565523);
        // Two code-less blocks in a row. Both names map to their characters, and neither name
        // occurs in nameToCode, so LookupCode returns -1 for both.
        this.charToName[new char?('†')] = StringDecoder2.DecodeString(1580566490);
        this.nameToChar[StringDecoder2.DecodeString(1580566490)] = new char?('†');
        this.charToName[new char?('‡')] = StringDecoder2.DecodeString(1580566505);
        this.nameToChar[StringDecoder2.DecodeString(1580566505)] = new char?('‡');
        this.charToName[new char?('°')] = StringDecoder2.DecodeString(1580564480);
        this.nameToChar[StringDecoder2.DecodeString(1580564480)] = new char?('°');
        this.nameToCode[StringDecoder2.DecodeString(1580564480)] = new int?(176);
        this.codeToName[176] = StringDecoder2.DecodeString(1580564480);
        this.charToName[new char?('¨')] = StringDecoder2.DecodeString(1580566260);
        this.nameToChar[StringDecoder2.DecodeString(1580566260)] = new char?('¨');
        this.nameToCode[StringDecoder2.DecodeString(1580566260)] = new int?(168);
        this.codeToName[168] = StringDecoder2.DecodeString(1580566260);
        this.charToName[new char?('÷')] = StringDecoder2.DecodeString(1580564605);
        this.nameToChar[StringDecoder2.DecodeString(1580564605)] = new char?('÷');
        this.nameToCode[StringDecoder2.DecodeString(1580564605)] = new int?(183);
        this.codeToName[183] = StringDecoder2.DecodeString(1580564605);
        this.charToName[new char?('$')] = StringDecoder2.DecodeString(1580579761);
        this.nameToChar[StringDecoder2.DecodeString(1580579761)] = new char?('$');
        this.nameToCode[StringDecoder2.DecodeString(1580579761)] = new int?(36);
        this.codeToName[36] = StringDecoder2.DecodeString(1580579761);
        this.charToName[new char?('˙')] = StringDecoder2.DecodeString(1580566244);
        this.nameToChar[StringDecoder2.DecodeString(1580566244)] = new char?('˙');
        this.nameToCode[StringDecoder2.DecodeString(1580566244)] = new int?(151);
        this.codeToName[151] = StringDecoder2.DecodeString(1580566244);
        // The dotless letter gets code 144, which is not its UTF-16 value (U+0131 is 305). Slot
        // 144 is written only here, so NameForCode(144) returns this name.
        this.charToName[new char?('ı')] = StringDecoder2.DecodeString(1580564774);
        this.nameToChar[StringDecoder2.DecodeString(1580564774)] = new char?('ı');
        this.nameToCode[StringDecoder2.DecodeString(1580564774)] = new int?(144);
        this.codeToName[144] = StringDecoder2.DecodeString(1580564774);
        this.charToName[new char?('e')] = StringDecoder2.DecodeString(1580565547);
        this.nameToChar[StringDecoder2.DecodeString(1580565547)] = new char?('e');
        this.nameToCode[StringDecoder2.DecodeString(1580565547)] = new int?(101);
        this.codeToName[101] = StringDecoder2.DecodeString(1580565547);
        this.charToName[new char?('é')] = StringDecoder2.DecodeString(1580565154);
        this.nameToChar[StringDecoder2.DecodeString(1580565154)] = new char?('é');
        this.nameToCode[StringDecoder2.DecodeString(1580565154)] = new int?(233);
        this.codeToName[233] = StringDecoder2.DecodeString(1580565154);
        this.charToName[new char?('ê')] = StringDecoder2.DecodeString(1580565169);
        this.nameToChar[StringDecoder2.DecodeString(1580565169)] = new char?('ê');
        this.nameToCode[StringDecoder2.DecodeString(1580565169)] = new int?(234);
        this.codeToName[234] = StringDecoder2.DecodeString(1580565169);
        this.charToName[new char?('ë')] = StringDecoder2.DecodeString(1580567875);
        this.nameToChar[StringDecoder2.DecodeString(1580567875)] = new char?('ë');
        this.nameToCode[StringDecoder2.DecodeString(1580567875)] = new int?(235);
        this.codeToName[235] = StringDecoder2.DecodeString(1580567875);
        this.charToName[new char?('è')] = StringDecoder2.DecodeString(1580567891);
        this.nameToChar[StringDecoder2.DecodeString(1580567891)] = new char?('è');
        this.nameToCode[StringDecoder2.DecodeString(1580567891)] = new int?(232);
        this.codeToName[232] = StringDecoder2.DecodeString(1580567891);
        // The ten digit blocks are scattered through the list. Each stores its own UTF-16 value as
        // the code, 48 for '0' through 57 for '9'. NameForCode(56) therefore returns the same name
        // as NameForCode('8').
        this.charToName[new char?('8')] = StringDecoder2.DecodeString(1580579490);
        this.nameToChar[StringDecoder2.DecodeString(1580579490)] = new char?('8');
        this.nameToCode[StringDecoder2.DecodeString(1580579490)] = new int?(56);
        this.codeToName[56] = StringDecoder2.DecodeString(1580579490);
        // Code-less block. It adds one more name to nameToChar and nothing to the code stores.
        this.charToName[new char?('…')] = StringDecoder2.DecodeString(1580566122);
        this.nameToChar[StringDecoder2.DecodeString(1580566122)] = new char?('…');
        // The character '-' is the key in three blocks: this one, the next one, and the block with
        // code 45 further down. charToName keeps only the last write, so NameForCode('-') returns
        // the name from the code-45 block. nameToChar keeps all three names, and each of them maps
        // back to '-'. LookupCode on the names from this block and the next returns -1.
        this.charToName[new char?('-')] = StringDecoder2.DecodeString(1580564800);
        this.nameToChar[StringDecoder2.DecodeString(1580564800)] = new char?('-');
        // The second of the three '-' blocks. Its charToName write is replaced later. Its
        // nameToChar write stays, because its name differs from the other two.
        this.charToName[new char?('-')] = StringDecoder2.DecodeString(1580566471);
        this.nameToChar[StringDecoder2.DecodeString(1580566471)] = new char?('-');
        this.charToName[new char?('=')] = StringDecoder2.DecodeString(1580565856);
        this.nameToChar[StringDecoder2.DecodeString(1580565856)] = new char?('=');
        this.nameToCode[StringDecoder2.DecodeString(1580565856)] = new int?(61);
        this.codeToName[61] = StringDecoder2.DecodeString(1580565856);
        this.charToName[new char?('ð')] = StringDecoder2.DecodeString(1580564708);
        this.nameToChar[StringDecoder2.DecodeString(1580564708)] = new char?('ð');
        this.nameToCode[StringDecoder2.DecodeString(1580564708)] = new int?(240);
        this.codeToName[240] = StringDecoder2.DecodeString(1580564708);
        this.charToName[new char?('!')] = StringDecoder2.DecodeString(1580579714);
        this.nameToChar[StringDecoder2.DecodeString(1580579714)] = new char?('!');
        this.nameToCode[StringDecoder2.DecodeString(1580579714)] = new int?(33);
        this.codeToName[33] = StringDecoder2.DecodeString(1580579714);
        this.charToName[new char?('¡')] = StringDecoder2.DecodeString(1580565637);
        this.nameToChar[StringDecoder2.DecodeString(1580565637)] = new char?('¡');
        this.nameToCode[StringDecoder2.DecodeString(1580565637)] = new int?(161);
        this.codeToName[161] = StringDecoder2.DecodeString(1580565637);
        this.charToName[new char?('f')] = StringDecoder2.DecodeString(1580565539);
        this.nameToChar[StringDecoder2.DecodeString(1580565539)] = new char?('f');
        this.nameToCode[StringDecoder2.DecodeString(1580565539)] = new int?(102);
        this.codeToName[102] = StringDecoder2.DecodeString(1580565539);
        // The ligature is a single UTF-16 char (U+FB01), so it fits a char? key like any other
        // character. Its name resolves through LookupChar, but it has no code.
        this.charToName[new char?('ﬁ')] = StringDecoder2.DecodeString(1580711544);
        this.nameToChar[StringDecoder2.DecodeString(1580711544)] = new char?('ﬁ');
        this.charToName[new char?('5')] = StringDecoder2.DecodeString(1580579459);
        this.nameToChar[StringDecoder2.DecodeString(1580579459)] = new char?('5');
        this.nameToCode[StringDecoder2.DecodeString(1580579459)] = new int?(53);
        this.codeToName[53] = StringDecoder2.DecodeString(1580579459);
        // The second ligature and the block after it store no code either. All three are reachable
        // only by character or by name.
        this.charToName[new char?('ﬂ')] = StringDecoder2.DecodeString(1580711447);
        this.nameToChar[StringDecoder2.DecodeString(1580711447)] = new char?('ﬂ');
        this.charToName[new char?('ƒ')] = StringDecoder2.DecodeString(1580566337);
        this.nameToChar[StringDecoder2.DecodeString(1580566337)] = new char?('ƒ');
        this.charToName[new char?('4')] = StringDecoder2.DecodeString(1580579470);
        this.nameToChar[StringDecoder2.DecodeString(1580579470)] = new char?('4');
        this.nameToCode[StringDecoder2.DecodeString(1580579470)] = new int?(52);
        this.codeToName[52] = StringDecoder2.DecodeString(1580579470);
        // Code-less block for a slash-like character. It is kept separate from the '/' block,
        // which stores code 47, and the two blocks share no key.
        this.charToName[new char?('⁄')] = StringDecoder2.DecodeString(1580565694);
        this.nameToChar[StringDecoder2.DecodeString(1580565694)] = new char?('⁄');
        this.charToName[new char?('g')] = StringDecoder2.DecodeString(1580707625);
        this.nameToChar[StringDecoder2.DecodeString(1580707625)] = new char?('g');
        this.nameToCode[StringDecoder2.DecodeString(1580707625)] = new int?(103);
        this.codeToName[103] = StringDecoder2.DecodeString(1580707625);
        // Code 223 equals the UTF-16 value of 'ß'. Slot 223 is written only here, so the character
        // view and the code view give the same name.
        this.charToName[new char?('ß')] = StringDecoder2.DecodeString(1580564944);
        this.nameToChar[StringDecoder2.DecodeString(1580564944)] = new char?('ß');
        this.nameToCode[StringDecoder2.DecodeString(1580564944)] = new int?(223);
        this.codeToName[223] = StringDecoder2.DecodeString(1580564944);
        // '`' also appears in a later block, with code 96. Both names map back to '`', and each
        // code fills its own slot. charToName keeps the later name, however. NameForCode('`')
        // returns the code-96 block's name, while NameForCode(145) returns this block's name.
        this.charToName[new char?('`')] = StringDecoder2.DecodeString(1580566038);
        this.nameToChar[StringDecoder2.DecodeString(1580566038)] = new char?('`');
        this.nameToCode[StringDecoder2.DecodeString(1580566038)] = new int?(145);
        this.codeToName[145] = StringDecoder2.DecodeString(1580566038);
        this.charToName[new char?('>')] = StringDecoder2.DecodeString(1580565876);
        this.nameToChar[StringDecoder2.DecodeString(1580565876)] = new char?('>');
        this.nameToCode[StringDecoder2.DecodeString(1580565876)] = new int?(62);
        this.codeToName[62] = StringDecoder2.DecodeString(1580565876);
        this.charToName[new char?('«')] = StringDecoder2.DecodeString(1580566272);
        this.nameToChar[StringDecoder2.DecodeString(1580566272)] = new char?('«');
        this.nameToCode[StringDecoder2.DecodeString(1580566272)] = new int?(171);
        this.codeToName[171] = StringDecoder2.DecodeString(1580566272);
        this.charToName[new char?('»')] = StringDecoder2.DecodeString(1580566111);
        this.nameToChar[StringDecoder2.DecodeString(1580566111)] = new char?('»');
        this.nameToCode[StringDecoder2.DecodeString(1580566111)] = new int?(187);
        this.codeToName[187] = StringDecoder2.DecodeString(1580566111);
        // The single angle quotes are stored without codes. LookupCode on either name returns -1,
        // while the double angle quotes just above store codes 171 and 187.
        this.charToName[new char?('‹')] = StringDecoder2.DecodeString(1580566316);
        this.nameToChar[StringDecoder2.DecodeString(1580566316)] = new char?('‹');
        this.charToName[new char?('›')] = StringDecoder2.DecodeString(1580566328);
        this.nameToChar[StringDecoder2.DecodeString(1580566328)] = new char?('›');
        this.charToName[new char?('h')] = StringDecoder2.DecodeString(1580719636);
        this.nameToChar[StringDecoder2.DecodeString(1580719636)] = new char?('h');
        this.nameToCode[StringDecoder2.DecodeString(1580719636)] = new int?(104);
        this.codeToName[104] = StringDecoder2.DecodeString(1580719636);
        // Code 157 is not this character's UTF-16 value. As with the other low upper-half codes,
        // only LookupCode on the name gives the code for this character.
        this.charToName[new char?('ʺ')] = StringDecoder2.DecodeString(1580566188);
        this.nameToChar[StringDecoder2.DecodeString(1580566188)] = new char?('ʺ');
        this.nameToCode[StringDecoder2.DecodeString(1580566188)] = new int?(157);
        this.codeToName[157] = StringDecoder2.DecodeString(1580566188);
        // A character that renders invisibly, written as an escape. Code 173 equals its UTF-16
        // value.
        this.charToName[new char?('\u00AD')] = StringDecoder2.DecodeString(1580671622);
        this.nameToChar[StringDecoder2.DecodeString(1580671622)] = new char?('\u00AD');
        this.nameToCode[StringDecoder2.DecodeString(1580671622)] = new int?(173);
        this.codeToName[173] = StringDecoder2.DecodeString(1580671622);
        this.charToName[new char?('i')] = StringDecoder2.DecodeString(1580674416);
        this.nameToChar[StringDecoder2.DecodeString(1580674416)] = new char?('i');
        this.nameToCode[StringDecoder2.DecodeString(1580674416)] = new int?(105);
        this.codeToName[105] = StringDecoder2.DecodeString(1580674416);
        this.charToName[new char?('í')] = StringDecoder2.DecodeString(1580567910);
        this.nameToChar[StringDecoder2.DecodeString(1580567910)] = new char?('í');
        this.nameToCode[StringDecoder2.DecodeString(1580567910)] = new int?(237);
        this.codeToName[237] = StringDecoder2.DecodeString(1580567910);
        this.charToName[new char?('î')] = StringDecoder2.DecodeString(1580567925);
        this.nameToChar[StringDecoder2.DecodeString(1580567925)] = new char?('î');
        this.nameToCode[StringDecoder2.DecodeString(1580567925)] = new int?(238);
        this.codeToName[238] = StringDecoder2.DecodeString(1580567925);
        this.charToName[new char?('ï')] = StringDecoder2.DecodeString(1580567815);
        this.nameToChar[StringDecoder2.DecodeString(1580567815)] = new char?('ï');
        this.nameToCode[StringDecoder2.DecodeString(1580567815)] = new int?(239);
        this.codeToName[239] = StringDecoder2.DecodeString(1580567815);
        this.charToName[new char?('ì')] = StringDecoder2.DecodeString(1580567831);
        this.nameToChar[StringDecoder2.DecodeString(1580567831)] = new char?('ì');
        this.nameToCode[StringDecoder2.DecodeString(1580567831)] = new int?(236);
        this.codeToName[236] = StringDecoder2.DecodeString(1580567831);
        this.charToName[new char?('j')] = StringDecoder2.DecodeString(1580565563);
        this.nameToChar[StringDecoder2.DecodeString(1580565563)] = new char?('j');
        this.nameToCode[StringDecoder2.DecodeString(1580565563)] = new int?(106);
        this.codeToName[106] = StringDecoder2.DecodeString(1580565563);
        this.charToName[new char?('k')] = StringDecoder2.DecodeString(1580711327);
        this.nameToChar[StringDecoder2.DecodeString(1580711327)] = new char?('k');
        this.nameToCode[StringDecoder2.DecodeString(1580711327)] = new int?(107);
        this.codeToName[107] = StringDecoder2.DecodeString(1580711327);
        this.charToName[new char?('l')] = StringDecoder2.DecodeString(1580665441);
        this.nameToChar[StringDecoder2.DecodeString(1580665441)] = new char?('l');
        this.nameToCode[StringDecoder2.DecodeString(1580665441)] = new int?(108);
        this.codeToName[108] = StringDecoder2.DecodeString(1580665441);
        this.charToName[new char?('<')] = StringDecoder2.DecodeString(1580565871);
        this.nameToChar[StringDecoder2.DecodeString(1580565871)] = new char?('<');
        this.nameToCode[StringDecoder2.DecodeString(1580565871)] = new int?(60);
        this.codeToName[60] = StringDecoder2.DecodeString(1580565871);
        this.charToName[new char?('¬')] = StringDecoder2.DecodeString(1580564877);
        this.nameToChar[StringDecoder2.DecodeString(1580564877)] = new char?('¬');
        this.nameToCode[StringDecoder2.DecodeString(1580564877)] = new int?(172);
        this.codeToName[172] = StringDecoder2.DecodeString(1580564877);
        // Code-less lowercase counterpart of the 'Ł' block. The two blocks have separate names and
        // share no key.
        this.charToName[new char?('ł')] = StringDecoder2.DecodeString(1580564791);
        this.nameToChar[StringDecoder2.DecodeString(1580564791)] = new char?('ł');
        this.charToName[new char?('m')] = StringDecoder2.DecodeString(1580711584);
        this.nameToChar[StringDecoder2.DecodeString(1580711584)] = new char?('m');
        this.nameToCode[StringDecoder2.DecodeString(1580711584)] = new int?(109);
        this.codeToName[109] = StringDecoder2.DecodeString(1580711584);
        this.charToName[new char?('¯')] = StringDecoder2.DecodeString(1580566237);
        this.nameToChar[StringDecoder2.DecodeString(1580566237)] = new char?('¯');
        this.nameToCode[StringDecoder2.DecodeString(1580566237)] = new int?(175);
        this.codeToName[175] = StringDecoder2.DecodeString(1580566237);
        // The last of the three '-' blocks, and the only one that stores a code. It wins in
        // charToName and fills slot 45, so NameForCode('-') and NameForCode(45) return the same
        // name. LookupCode of that name gives 45.
        this.charToName[new char?('-')] = StringDecoder2.DecodeString(1580564688);
        this.nameToChar[StringDecoder2.DecodeString(1580564688)] = new char?('-');
        this.nameToCode[StringDecoder2.DecodeString(1580564688)] = new int?(45);
        this.codeToName[45] = StringDecoder2.DecodeString(1580564688);
        // Code 181 goes into nameToCode and slot 181. Only this block writes that slot, so
        // NameForCode(181) returns this name.
        this.charToName[new char?('μ')] = StringDecoder2.DecodeString(1580564892);
        this.nameToChar[StringDecoder2.DecodeString(1580564892)] = new char?('μ');
        this.nameToCode[StringDecoder2.DecodeString(1580564892)] = new int?(181);
        this.codeToName[181] = StringDecoder2.DecodeString(1580564892);
        this.charToName[new char?('×')] = StringDecoder2.DecodeString(1580564734);
        this.nameToChar[StringDecoder2.DecodeString(1580564734)] = new char?('×');
        this.nameToCode[StringDecoder2.DecodeString(1580564734)] = new int?(215);
        this.codeToName[215] = StringDecoder2.DecodeString(1580564734);
        this.charToName[new char?('n')] = StringDecoder2.DecodeString(1580711603);
        this.nameToChar[StringDecoder2.DecodeString(1580711603)] = new char?('n');
        this.nameToCode[StringDecoder2.DecodeString(1580711603)] = new int?(110);
        this.codeToName[110] = StringDecoder2.DecodeString(1580711603);
        this.charToName[new char?('9')] = StringDecoder2.DecodeString(1580579510);
        this.nameToChar[StringDecoder2.DecodeString(1580579510)] = new char?('9');
        this.nameToCode[StringDecoder2.DecodeString(1580579510)] = new int?(57);
        this.codeToName[57] = StringDecoder2.DecodeString(1580579510);
        this.charToName[new char?('ñ')] = StringDecoder2.DecodeString(1580567850);
        this.nameToChar[StringDecoder2.DecodeString(1580567850)] = new char?('ñ');
        this.nameToCode[StringDecoder2.DecodeString(1580567850)] = new int?(241);
        this.codeToName[241] = StringDecoder2.DecodeString(1580567850);
        this.charToName[new char?('#')] = StringDecoder2.DecodeString(1580579750);
        this.nameToChar[StringDecoder2.DecodeString(1580579750)] = new char?('#');
        this.nameToCode[StringDecoder2.DecodeString(1580579750)] = new int?(35);
        this.codeToName[35] = StringDecoder2.DecodeString(1580579750);
        this.charToName[new char?('o')] = StringDecoder2.DecodeString(1580717662);
        this.nameToChar[StringDecoder2.DecodeString(1580717662)] = new char?('o');
        this.nameToCode[StringDecoder2.DecodeString(1580717662)] = new int?(111);
        this.codeToName[111] = StringDecoder2.DecodeString(1580717662);
        this.charToName[new char?('ó')] = StringDecoder2.DecodeString(1580567865);
        this.nameToChar[StringDecoder2.DecodeString(1580567865)] = new char?('ó');
        this.nameToCode[StringDecoder2.DecodeString(1580567865)] = new int?(243);
        this.codeToName[243] = StringDecoder2.DecodeString(1580567865);
        this.charToName[new char?('ô')] = StringDecoder2.DecodeString(1580568012);
        this.nameToChar[StringDecoder2.DecodeString(1580568012)] = new char?('ô');
        this.nameToCode[StringDecoder2.DecodeString(1580568012)] = new int?(244);
        this.codeToName[244] = StringDecoder2.DecodeString(1580568012);
        this.charToName[new char?('ö')] = StringDecoder2.DecodeString(1580568030);
        this.nameToChar[StringDecoder2.DecodeString(1580568030)] = new char?('ö');
        this.nameToCode[StringDecoder2.DecodeString(1580568030)] = new int?(246);
        this.codeToName[246] = StringDecoder2.DecodeString(1580568030);
        // Code-less block. It follows the same pattern as the 'Œ' block, with a different name.
        this.charToName[new char?('œ')] = StringDecoder2.DecodeString(1580564953);
        this.nameToChar[StringDecoder2.DecodeString(1580564953)] = new char?('œ');
        // Code 158 is not this accent's UTF-16 value. It is another of the accents whose code has
        // to be reached through the name.
        this.charToName[new char?('˛')] = StringDecoder2.DecodeString(1580566201);
        this.nameToChar[StringDecoder2.DecodeString(1580566201)] = new char?('˛');
        this.nameToCode[StringDecoder2.DecodeString(1580566201)] = new int?(158);
        this.codeToName[158] = StringDecoder2.DecodeString(1580566201);
        this.charToName[new char?('ò')] = StringDecoder2.DecodeString(1580568046);
        this.nameToChar[StringDecoder2.DecodeString(1580568046)] = new char?('ò');
        this.nameToCode[StringDecoder2.DecodeString(1580568046)] = new int?(242);
        this.codeToName[242] = StringDecoder2.DecodeString(1580568046);
        this.charToName[new char?('1')] = StringDecoder2.DecodeString(1580579566);
        this.nameToChar[StringDecoder2.DecodeString(1580579566)] = new char?('1');
        this.nameToCode[StringDecoder2.DecodeString(1580579566)] = new int?(49);
        this.codeToName[49] = StringDecoder2.DecodeString(1580579566);
        // The fraction characters store their UTF-16 values as codes: 189, 188, and 190 further
        // down. The superscript digits do the same with 185, 179 and 178.
        this.charToName[new char?('½')] = StringDecoder2.DecodeString(1580564921);
        this.nameToChar[StringDecoder2.DecodeString(1580564921)] = new char?('½');
        this.nameToCode[StringDecoder2.DecodeString(1580564921)] = new int?(189);
        this.codeToName[189] = StringDecoder2.DecodeString(1580564921);
        this.charToName[new char?('¼')] = StringDecoder2.DecodeString(1580564562);
        this.nameToChar[StringDecoder2.DecodeString(1580564562)] = new char?('¼');
        this.nameToCode[StringDecoder2.DecodeString(1580564562)] = new int?(188);
        this.codeToName[188] = StringDecoder2.DecodeString(1580564562);
        this.charToName[new char?('¹')] = StringDecoder2.DecodeString(1580564963);
        this.nameToChar[StringDecoder2.DecodeString(1580564963)] = new char?('¹');
        this.nameToCode[StringDecoder2.DecodeString(1580564963)] = new int?(185);
        this.codeToName[185] = StringDecoder2.DecodeString(1580564963);
        this.charToName[new char?('ª')] = StringDecoder2.DecodeString(1580564846);
        this.nameToChar[StringDecoder2.DecodeString(1580564846)] = new char?('ª');
        this.nameToCode[StringDecoder2.DecodeString(1580564846)] = new int?(170);
        this.codeToName[170] = StringDecoder2.DecodeString(1580564846);
        this.charToName[new char?('º')] = StringDecoder2.DecodeString(1580564757);
        this.nameToChar[StringDecoder2.DecodeString(1580564757)] = new char?('º');
        this.nameToCode[StringDecoder2.DecodeString(1580564757)] = new int?(186);
        this.codeToName[186] = StringDecoder2.DecodeString(1580564757);
        this.charToName[new char?('ø')] = StringDecoder2.DecodeString(1580564938);
        this.nameToChar[StringDecoder2.DecodeString(1580564938)] = new char?('ø');
        this.nameToCode[StringDecoder2.DecodeString(1580564938)] = new int?(248);
        this.codeToName[248] = StringDecoder2.DecodeString(1580564938);
        this.charToName[new char?('õ')] = StringDecoder2.DecodeString(1580568061);
        this.nameToChar[StringDecoder2.DecodeString(1580568061)] = new char?('õ');
        this.nameToCode[StringDecoder2.DecodeString(1580568061)] = new int?(245);
        this.codeToName[245] = StringDecoder2.DecodeString(1580568061);
        this.charToName[new char?('p')] = StringDecoder2.DecodeString(1580716535);
        this.nameToChar[StringDecoder2.DecodeString(1580716535)] = new char?('p');
        this.nameToCode[StringDecoder2.DecodeString(1580716535)] = new int?(112);
        this.codeToName[112] = StringDecoder2.DecodeString(1580716535);
        this.charToName[new char?('¶')] = StringDecoder2.DecodeString(1580689217);
        this.nameToChar[StringDecoder2.DecodeString(1580689217)] = new char?('¶');
        this.nameToCode[StringDecoder2.DecodeString(1580689217)] = new int?(182);
        this.codeToName[182] = StringDecoder2.DecodeString(1580689217);
        this.charToName[new char?('(')] = StringDecoder2.DecodeString(1580579445);
        this.nameToChar[StringDecoder2.DecodeString(1580579445)] = new char?('(');
        this.nameToCode[StringDecoder2.DecodeString(1580579445)] = new int?(40);
        this.codeToName[40] = StringDecoder2.DecodeString(1580579445);
        this.charToName[new char?(')')] = StringDecoder2.DecodeString(1580579333);
        this.nameToChar[StringDecoder2.DecodeString(1580579333)] = new char?(')');
        this.nameToCode[StringDecoder2.DecodeString(1580579333)] = new int?(41);
        this.codeToName[41] = StringDecoder2.DecodeString(1580579333);
        this.charToName[new char?('%')] = StringDecoder2.DecodeString(1580579396);
        this.nameToChar[StringDecoder2.DecodeString(1580579396)] = new char?('%');
        this.nameToCode[StringDecoder2.DecodeString(1580579396)] = new int?(37);
        this.codeToName[37] = StringDecoder2.DecodeString(1580579396);
        this.charToName[new char?('.')] = StringDecoder2.DecodeString(1580579378);
        this.nameToChar[StringDecoder2.DecodeString(1580579378)] = new char?('.');
        this.nameToCode[StringDecoder2.DecodeString(1580579378)] = new int?(46);
        this.codeToName[46] = StringDecoder2.DecodeString(1580579378);
        this.charToName[new char?('·')] = StringDecoder2.DecodeString(1580566521);
        this.nameToChar[StringDecoder2.DecodeString(1580566521)] = new char?('·');
        this.nameToCode[StringDecoder2.DecodeString(1580566521)] = new int?(183);
        this.codeToName[183] = StringDecoder2.DecodeString(1580566521);
        // Code-less block. LookupCode on this name returns -1.
        this.charToName[new char?('‰')] = StringDecoder2.DecodeString(1580566139);
        this.nameToChar[StringDecoder2.DecodeString(1580566139)] = new char?('‰');
        this.charToName[new char?('+')] = StringDecoder2.DecodeString(1580579365);
        this.nameToChar[StringDecoder2.DecodeString(1580579365)] = new char?('+');
        this.nameToCode[StringDecoder2.DecodeString(1580579365)] = new int?(43);
        this.codeToName[43] = StringDecoder2.DecodeString(1580579365);
        this.charToName[new char?('±')] = StringDecoder2.DecodeString(1580596277);
        this.nameToChar[StringDecoder2.DecodeString(1580596277)] = new char?('±');
        this.nameToCode[StringDecoder2.DecodeString(1580596277)] = new int?(177);
        this.codeToName[177] = StringDecoder2.DecodeString(1580596277);
        this.charToName[new char?('q')] = StringDecoder2.DecodeString(1580565555);
        this.nameToChar[StringDecoder2.DecodeString(1580565555)] = new char?('q');
        this.nameToCode[StringDecoder2.DecodeString(1580565555)] = new int?(113);
        this.codeToName[113] = StringDecoder2.DecodeString(1580565555);
        // '?' stores code 63, and the inverted form after it stores 191. Both equal their UTF-16
        // values and use separate slots.
        this.charToName[new char?('?')] = StringDecoder2.DecodeString(1580565770);
        this.nameToChar[StringDecoder2.DecodeString(1580565770)] = new char?('?');
        this.nameToCode[StringDecoder2.DecodeString(1580565770)] = new int?(63);
        this.codeToName[63] = StringDecoder2.DecodeString(1580565770);
        this.charToName[new char?('¿')] = StringDecoder2.DecodeString(1580566021);
        this.nameToChar[StringDecoder2.DecodeString(1580566021)] = new char?('¿');
        this.nameToCode[StringDecoder2.DecodeString(1580566021)] = new int?(191);
        this.codeToName[191] = StringDecoder2.DecodeString(1580566021);
        // The double quote stores code 34. The three curly and low quotes that follow are
        // code-less, so of these four quote characters only this one is reachable from a code.
        this.charToName[new char?('"')] = StringDecoder2.DecodeString(1580579729);
        this.nameToChar[StringDecoder2.DecodeString(1580579729)] = new char?('"');
        this.nameToCode[StringDecoder2.DecodeString(1580579729)] = new int?(34);
        this.codeToName[34] = StringDecoder2.DecodeString(1580579729);
        // Three code-less quote blocks in a row. Each adds one character and name pair to the two
        // dictionaries, and nothing to the code stores.
        this.charToName[new char?('„')] = StringDecoder2.DecodeString(1580566438);
        this.nameToChar[StringDecoder2.DecodeString(1580566438)] = new char?('„');
        this.charToName[new char?('“')] = StringDecoder2.DecodeString(1580566391);
        this.nameToChar[StringDecoder2.DecodeString(1580566391)] = new char?('“');
        this.charToName[new char?('”')] = StringDecoder2.DecodeString(1580566451);
        this.nameToChar[StringDecoder2.DecodeString(1580566451)] = new char?('”');
        // The later of the two '`' blocks. Because it runs last for that character, its name is
        // the one NameForCode('`') returns. Slot 96 gets this name as well.
        this.charToName[new char?('`')] = StringDecoder2.DecodeString(1580565515);
        this.nameToChar[StringDecoder2.DecodeString(1580565515)] = new char?('`');
        this.nameToCode[StringDecoder2.DecodeString(1580565515)] = new int?(96);
        this.codeToName[96] = StringDecoder2.DecodeString(1580565515);
        // '\'' is also the key in a later code-less block. charToName keeps that later name, so
        // NameForCode('\'') returns a name for which LookupCode gives -1. NameForCode(39) still
        // returns this block's name, and LookupChar on either name gives '\''.
        this.charToName[new char?('\'')] = StringDecoder2.DecodeString(1580579434);
        this.nameToChar[StringDecoder2.DecodeString(1580579434)] = new char?('\'');
        this.nameToCode[StringDecoder2.DecodeString(1580579434)] = new int?(39);
        this.codeToName[39] = StringDecoder2.DecodeString(1580579434);
        this.charToName[new char?('‚')] = StringDecoder2.DecodeString(1580566427);
        this.nameToChar[StringDecoder2.DecodeString(1580566427)] = new char?('‚');
        // The later '\'' block. It replaces the charToName entry for '\'' and adds a second name
        // for that character to nameToChar.
        this.charToName[new char?('\'')] = StringDecoder2.DecodeString(1580566373);
        this.nameToChar[StringDecoder2.DecodeString(1580566373)] = new char?('\'');
        this.charToName[new char?('r')] = StringDecoder2.DecodeString(1580717644);
        this.nameToChar[StringDecoder2.DecodeString(1580717644)] = new char?('r');
        this.nameToCode[StringDecoder2.DecodeString(1580717644)] = new int?(114);
        this.codeToName[114] = StringDecoder2.DecodeString(1580717644);
        this.charToName[new char?('®')] = StringDecoder2.DecodeString(1580564673);
        this.nameToChar[StringDecoder2.DecodeString(1580564673)] = new char?('®');
        this.nameToCode[StringDecoder2.DecodeString(1580564673)] = new int?(174);
        this.codeToName[174] = StringDecoder2.DecodeString(1580564673);
        // Code 154 is not this accent's UTF-16 value (U+02DA). The name gives the code, but
        // casting the character does not.
        this.charToName[new char?('˚')] = StringDecoder2.DecodeString(1580566149);
        this.nameToChar[StringDecoder2.DecodeString(1580566149)] = new char?('˚');
        this.nameToCode[StringDecoder2.DecodeString(1580566149)] = new int?(154);
        this.codeToName[154] = StringDecoder2.DecodeString(1580566149);
        this.charToName[new char?('s')] = StringDecoder2.DecodeString(1580565707);
        this.nameToChar[StringDecoder2.DecodeString(1580565707)] = new char?('s');
        this.nameToCode[StringDecoder2.DecodeString(1580565707)] = new int?(115);
        this.codeToName[115] = StringDecoder2.DecodeString(1580565707);
        // Code-less lowercase counterpart of the 'Š' block.
        this.charToName[new char?('š')] = StringDecoder2.DecodeString(1580568048);
        this.nameToChar[StringDecoder2.DecodeString(1580568048)] = new char?('š');
        this.charToName[new char?('§')] = StringDecoder2.DecodeString(1580716436);
        this.nameToChar[StringDecoder2.DecodeString(1580716436)] = new char?('§');
        this.nameToCode[StringDecoder2.DecodeString(1580716436)] = new int?(167);
        this.codeToName[167] = StringDecoder2.DecodeString(1580716436);
        this.charToName[new char?(';')] = StringDecoder2.DecodeString(1580565855);
        this.nameToChar[StringDecoder2.DecodeString(1580565855)] = new char?(';');
        this.nameToCode[StringDecoder2.DecodeString(1580565855)] = new int?(59);
        this.codeToName[59] = StringDecoder2.DecodeString(1580565855);
        this.charToName[new char?('7')] = StringDecoder2.DecodeString(1580579502);
        this.nameToChar[StringDecoder2.DecodeString(1580579502)] = new char?('7');
        this.nameToCode[StringDecoder2.DecodeString(1580579502)] = new int?(55);
        this.codeToName[55] = StringDecoder2.DecodeString(1580579502);
        this.charToName[new char?('6')] = StringDecoder2.DecodeString(1580579476);
        this.nameToChar[StringDecoder2.DecodeString(1580579476)] = new char?('6');
        this.nameToCode[StringDecoder2.DecodeString(1580579476)] = new int?(54);
        this.codeToName[54] = StringDecoder2.DecodeString(1580579476);
        this.charToName[new char?('/')] = StringDecoder2.DecodeString(1580579521);
        this.nameToChar[StringDecoder2.DecodeString(1580579521)] = new char?('/');
        this.nameToCode[StringDecoder2.DecodeString(1580579521)] = new int?(47);
        this.codeToName[47] = StringDecoder2.DecodeString(1580579521);
        // Space stores code 32. Code 0 can never be reached through NameForCode(int): that method
        // returns null for 0 before it looks at the array. Slot 0 is left unused.
        this.charToName[new char?(' ')] = StringDecoder2.DecodeString(1580719199);
        this.nameToChar[StringDecoder2.DecodeString(1580719199)] = new char?(' ');
        this.nameToCode[StringDecoder2.DecodeString(1580719199)] = new int?(32);
        this.codeToName[32] = StringDecoder2.DecodeString(1580719199);
        this.charToName[new char?('£')] = StringDecoder2.DecodeString(1580565673);
        this.nameToChar[StringDecoder2.DecodeString(1580565673)] = new char?('£');
        this.nameToCode[StringDecoder2.DecodeString(1580565673)] = new int?(163);
        this.codeToName[163] = StringDecoder2.DecodeString(1580565673);
        this.charToName[new char?('t')] = StringDecoder2.DecodeString(1580719090);
        this.nameToChar[StringDecoder2.DecodeString(1580719090)] = new char?('t');
        this.nameToCode[StringDecoder2.DecodeString(1580719090)] = new int?(116);
        this.codeToName[116] = StringDecoder2.DecodeString(1580719090);
        this.charToName[new char?('þ')] = StringDecoder2.DecodeString(1580564503);
        this.nameToChar[StringDecoder2.DecodeString(1580564503)] = new char?('þ');
        this.nameToCode[StringDecoder2.DecodeString(1580564503)] = new int?(254);
        this.codeToName[254] = StringDecoder2.DecodeString(1580564503);
        this.charToName[new char?('3')] = StringDecoder2.DecodeString(1580579578);
        this.nameToChar[StringDecoder2.DecodeString(1580579578)] = new char?('3');
        this.nameToCode[StringDecoder2.DecodeString(1580579578)] = new int?(51);
        this.codeToName[51] = StringDecoder2.DecodeString(1580579578);
        this.charToName[new char?('¾')] = StringDecoder2.DecodeString(1580564523);
        this.nameToChar[StringDecoder2.DecodeString(1580564523)] = new char?('¾');
        this.nameToCode[StringDecoder2.DecodeString(1580564523)] = new int?(190);
        this.codeToName[190] = StringDecoder2.DecodeString(1580564523);
        this.charToName[new char?('³')] = StringDecoder2.DecodeString(1580564623);
        this.nameToChar[StringDecoder2.DecodeString(1580564623)] = new char?('³');
        this.nameToCode[StringDecoder2.DecodeString(1580564623)] = new int?(179);
        this.codeToName[179] = StringDecoder2.DecodeString(1580564623);
        // Code 148 is not this character's UTF-16 value. It sits in the same low part of the upper
        // half as the other spacing accents.
        this.charToName[new char?('˜')] = StringDecoder2.DecodeString(1580566217);
        this.nameToChar[StringDecoder2.DecodeString(1580566217)] = new char?('˜');
        this.nameToCode[StringDecoder2.DecodeString(1580566217)] = new int?(148);
        this.codeToName[148] = StringDecoder2.DecodeString(1580566217);
        // Code-less block. The name maps to its character, and LookupCode on it returns -1.
        this.charToName[new char?('™')] = StringDecoder2.DecodeString(1580564887);
        this.nameToChar[StringDecoder2.DecodeString(1580564887)] = new char?('™');
        this.charToName[new char?('2')] = StringDecoder2.DecodeString(1580579552);
        this.nameToChar[StringDecoder2.DecodeString(1580579552)] = new char?('2');
        this.nameToCode[StringDecoder2.DecodeString(1580579552)] = new int?(50);
        this.codeToName[50] = StringDecoder2.DecodeString(1580579552);
        this.charToName[new char?('²')] = StringDecoder2.DecodeString(1580564535);
        this.nameToChar[StringDecoder2.DecodeString(1580564535)] = new char?('²');
        this.nameToCode[StringDecoder2.DecodeString(1580564535)] = new int?(178);
        this.codeToName[178] = StringDecoder2.DecodeString(1580564535);
        this.charToName[new char?('u')] = StringDecoder2.DecodeString(1580674482);
        this.nameToChar[StringDecoder2.DecodeString(1580674482)] = new char?('u');
        this.nameToCode[StringDecoder2.DecodeString(1580674482)] = new int?(117);
        this.codeToName[117] = StringDecoder2.DecodeString(1580674482);
        this.charToName[new char?('ú')] = StringDecoder2.DecodeString(1580567943);
        this.nameToChar[StringDecoder2.DecodeString(1580567943)] = new char?('ú');
        this.nameToCode[StringDecoder2.DecodeString(1580567943)] = new int?(250);
        this.codeToName[250] = StringDecoder2.DecodeString(1580567943);
        this.charToName[new char?('û')] = StringDecoder2.DecodeString(1580567962);
        this.nameToChar[StringDecoder2.DecodeString(1580567962)] = new char?('û');
        this.nameToCode[StringDecoder2.DecodeString(1580567962)] = new int?(251);
        this.codeToName[251] = StringDecoder2.DecodeString(1580567962);
        this.charToName[new char?('ü')] = StringDecoder2.DecodeString(1580567972);
        this.nameToChar[StringDecoder2.DecodeString(1580567972)] = new char?('ü');
        this.nameToCode[StringDecoder2.DecodeString(1580567972)] = new int?(252);
        this.codeToName[252] = StringDecoder2.DecodeString(1580567972);
        this.charToName[new char?('ù')] = StringDecoder2.DecodeString(1580567988);
        this.nameToChar[StringDecoder2.DecodeString(1580567988)] = new char?('ù');
        this.nameToCode[StringDecoder2.DecodeString(1580567988)] = new int?(249);
        this.codeToName[249] = StringDecoder2.DecodeString(1580567988);
        this.charToName[new char?('_')] = StringDecoder2.DecodeString(1580671735);
        this.nameToChar[StringDecoder2.DecodeString(1580671735)] = new char?('_');
        this.nameToCode[StringDecoder2.DecodeString(1580671735)] = new int?(95);
        this.codeToName[95] = StringDecoder2.DecodeString(1580671735);
        this.charToName[new char?('v')] = StringDecoder2.DecodeString(1580717684);
        this.nameToChar[StringDecoder2.DecodeString(1580717684)] = new char?('v');
        this.nameToCode[StringDecoder2.DecodeString(1580717684)] = new int?(118);
        this.codeToName[118] = StringDecoder2.DecodeString(1580717684);
        this.charToName[new char?('w')] = StringDecoder2.DecodeString(1580719115);
        this.nameToChar[StringDecoder2.DecodeString(1580719115)] = new char?('w');
        this.nameToCode[StringDecoder2.DecodeString(1580719115)] = new int?(119);
        this.codeToName[119] = StringDecoder2.DecodeString(1580719115);
        this.charToName[new char?('x')] = StringDecoder2.DecodeString(1580719855);
        this.nameToChar[StringDecoder2.DecodeString(1580719855)] = new char?('x');
        this.nameToCode[StringDecoder2.DecodeString(1580719855)] = new int?(120);
        this.codeToName[120] = StringDecoder2.DecodeString(1580719855);
        this.charToName[new char?('y')] = StringDecoder2.DecodeString(1580719866);
        this.nameToChar[StringDecoder2.DecodeString(1580719866)] = new char?('y');
        this.nameToCode[StringDecoder2.DecodeString(1580719866)] = new int?(121);
        this.codeToName[121] = StringDecoder2.DecodeString(1580719866);
        this.charToName[new char?('ý')] = StringDecoder2.DecodeString(1580567627);
        this.nameToChar[StringDecoder2.DecodeString(1580567627)] = new char?('ý');
        this.nameToCode[StringDecoder2.DecodeString(1580567627)] = new int?(253);
        this.codeToName[253] = StringDecoder2.DecodeString(1580567627);
        // Code 255 is the highest index the 256-slot array allows. A higher code in any block
        // would throw during construction.
        this.charToName[new char?('ÿ')] = StringDecoder2.DecodeString(1580567646);
        this.nameToChar[StringDecoder2.DecodeString(1580567646)] = new char?('ÿ');
        this.nameToCode[StringDecoder2.DecodeString(1580567646)] = new int?(255);
        this.codeToName[255] = StringDecoder2.DecodeString(1580567646);
        this.charToName[new char?('¥')] = StringDecoder2.DecodeString(1580566351);
        this.nameToChar[StringDecoder2.DecodeString(1580566351)] = new char?('¥');
        this.nameToCode[StringDecoder2.DecodeString(1580566351)] = new int?(165);
        this.codeToName[165] = StringDecoder2.DecodeString(1580566351);
        this.charToName[new char?('z')] = StringDecoder2.DecodeString(1580565699);
        this.nameToChar[StringDecoder2.DecodeString(1580565699)] = new char?('z');
        this.nameToCode[StringDecoder2.DecodeString(1580565699)] = new int?(122);
        this.codeToName[122] = StringDecoder2.DecodeString(1580565699);
        // Code-less block, the lowercase counterpart of the 'Ž' block.
        this.charToName[new char?('ž')] = StringDecoder2.DecodeString(1580567662);
        this.nameToChar[StringDecoder2.DecodeString(1580567662)] = new char?('ž');
        // The final block, with code 48, the lowest of the digit codes. None of the methods below
        // write to the stores, so every lookup sees the table exactly as the constructor left it.
        this.charToName[new char?('0')] = StringDecoder2.DecodeString(1580579541);
        this.nameToChar[StringDecoder2.DecodeString(1580579541)] = new char?('0');
        this.nameToCode[StringDecoder2.DecodeString(1580579541)] = new int?(48);
        this.codeToName[48] = StringDecoder2.DecodeString(1580579541);
    }

    /// <summary>
    /// Character-to-name lookup. Unlike the name-based lookups below, it has no missing-key branch.
    /// A character with no block throws KeyNotFoundException. A null argument also throws, because
    /// a Dictionary rejects a null key even when the key type is nullable.
    /// </summary>
    public override string NameForCode(char? character)
    {
        // The indexer gives the name from the last block that wrote this character. For '-' that
        // is the code-45 block, as traced at the '-' blocks.
        string name = this.charToName[character];
        return name;
    }

    /// <summary>
    /// Code-to-name lookup through the 256-slot array. Results: 0 gives null; a code written by
    /// some block gives that block's name, or the last block's name if several wrote it; an
    /// in-range code that no block wrote gives null, the array's default; a negative code or one of
    /// 256 and up throws IndexOutOfRangeException. Example: 65 gives the 'A' name, 1 gives null,
    /// and -1 throws.
    /// </summary>
    public override string NameForCode(int code)
    {
        // Code 0 is handled before the array is touched, so a caller gets null for it without any
        // indexing.
        bool hasCode = code != 0;
        string text;
        if (hasCode)
        {
            // Any non-zero code reaches the array unchecked, so the 0 to 255 range is the caller's
            // job. This is why a -1 from LookupCode must not be passed straight in here.
            text = this.codeToName[code];
        }
        else
        {
            // Same result as an unwritten slot, so the caller cannot tell code 0 apart from an
            // unused code.
            text = null;
        }
        return text;
    }

    /// <summary>
    /// Name-to-code lookup. A name that only code-less blocks wrote gives -1, as does a name no
    /// block wrote. A null name throws, because ContainsKey rejects null. Example: the 'B' name
    /// gives 66; the '€' name gives -1.
    /// </summary>
    public override int LookupCode(string glyphName)
    {
        // Testing for the key first means an unknown name returns a value instead of throwing
        // KeyNotFoundException.
        bool missing = !this.nameToCode.ContainsKey(glyphName);
        int num;
        if (missing)
        {
            // -1 cannot be a stored code, since every code written in the constructor is an array
            // index from 0 to 255.
            num = -1;
        }
        else
        {
            // .Value is safe here: every value placed in nameToCode is built as new int?(...) with
            // a number, so none is null.
            num = this.nameToCode[glyphName].Value;
        }
        return num;
    }

    /// <summary>
    /// Name-to-character lookup. It covers every block, with or without a code. Example: LookupChar
    /// on the '€' name gives '€', even though LookupCode on that name gives -1.
    /// </summary>
    public override char LookupChar(string glyphName)
    {
        // Same guard as in LookupCode, so an unknown name returns a value instead of throwing. A
        // null name still throws in ContainsKey.
        bool missing = !this.nameToChar.ContainsKey(glyphName);
        char c;
        if (missing)
        {
            c = '\uffff';
        }
        else
        {
            // Every nameToChar value is written as new char?(...) with a character, so .Value
            // cannot meet a null here.
            c = this.nameToChar[glyphName].Value;
        }
        return c;
    }

    /// <summary>
    /// SpecialName sets the metadata flag used for special members such as property accessors. It
    /// does not change what the call returns.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetGlyphPrefix()
    {
        // Decoded anew on every call, so the result depends only on StringDecoder2 and its fixed
        // key, never on the stores.
        return StringDecoder2.DecodeString(1580208910);
    }

    /// <summary>
    /// Carries the same SpecialName flag as GetGlyphPrefix, with no effect on the result.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetEncodingName()
    {
        // Like the prefix, this reads none of the four stores. It returns whatever the decoder
        // yields for its key.
        return StringDecoder2.DecodeString(1580208925);
    }

    /// <summary>
    /// Character to name. Where a character appears in several blocks, the last block's name is
    /// kept. NameForCode(char?) reads this store with no missing-key guard.
    /// </summary>
    private Dictionary<char?, string> charToName = new Dictionary<char?, string>();

    /// <summary>
    /// Name to character. Several names may map to one character, such as the three '-' names.
    /// LookupChar reads this store and covers both coded and code-less blocks.
    /// </summary>
    private Dictionary<string, char?> nameToChar = new Dictionary<string, char?>();

    /// <summary>
    /// Name to code. Only the full four-write blocks add to it. LookupCode reads it and returns -1
    /// for any name not found here.
    /// </summary>
    private Dictionary<string, int?> nameToCode = new Dictionary<string, int?>();

    /// <summary>
    /// Code to name, indexed directly by code. Its length of 256 bounds every code the constructor
    /// may write to slots 0 through 255. Slots no block writes stay null, and NameForCode(int)
    /// returns that null as is.
    /// </summary>
    private string[] codeToName = new string[256];
}
