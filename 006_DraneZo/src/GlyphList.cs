using System.Text;
using System.Collections.Generic;

/// <summary>
/// Every query method is an override, so callers reach this table through the GlyphNameTable2 type.
/// </summary>
internal sealed class GlyphList : GlyphNameTable2 {
    /// <summary>
    /// Maps a character to its name. When a character is registered twice, as '`' and '\'' are, the
    /// later call's name replaces the earlier one here.
    /// </summary>
    private Dictionary<char?, string> namesByChar = new Dictionary<char?, string>();
    /// <summary>
    /// Maps a name to its character. Every stored value is non-null, so the .Value read in
    /// LookupChar cannot fail once ContainsKey has found the name.
    /// </summary>
    private Dictionary<string, char?> charsByName = new Dictionary<string, char?>();
    /// <summary>
    /// Only the three-argument Register fills this map. Names registered without a code are absent,
    /// so LookupCode returns -1 for them.
    /// </summary>
    private Dictionary<string, int?> codesByName = new Dictionary<string, int?>();
    /// <summary>
    /// Indexed by code 0 to 255. Slots that no Register call fills stay null, for example every
    /// code from 0 to 31.
    /// </summary>
    private string[] namesByCode = new string[256];
    /// <summary>
    /// Call order matters only for duplicates. '`' is registered with codes 193 and 96 under two
    /// keys, so NameForCode(193) and NameForCode(96) give different names, both names map back to
    /// '`', and namesByChar keeps the second.
    /// </summary>
    public GlyphList() {
        // Trace: this call stores the name under 'A' in namesByChar, maps it back to 'A' in
        // charsByName, and files it under 65 in codesByName and namesByCode. Afterwards
        // LookupCode(name) is 65, NameForCode(65) is that name and LookupChar(name) is 'A'.
        Register('A', 1580727373, 65);
        Register('Æ', 1580564823, 225);
        // Entries without a code, such as this one, can be found by character and by name but have
        // no place in codesByName or namesByCode.
        Register('Á', 1580564651);
        Register('Â', 1580564670);
        Register('Ä', 1580565320);
        Register('À', 1580565336);
        Register('Å', 1580565359);
        Register('Ã', 1580565347);
        Register('B', 1580727562, 66);
        Register('C', 1580565778, 67);
        Register('Ç', 1580565366);
        Register('D', 1580717241, 68);
        Register('E', 1580565802, 69);
        Register('É', 1580565255);
        Register('Ê', 1580565274);
        Register('Ë', 1580565284);
        Register('È', 1580565300);
        Register('Ð', 1580564903);
        Register('€', 1580583361);
        Register('F', 1580565794, 70);
        Register('G', 1580565818, 71);
        Register('H', 1580565810, 72);
        Register('I', 1580727643, 73);
        Register('Í', 1580565451);
        Register('Î', 1580565470);
        Register('Ï', 1580565480);
        Register('Ì', 1580565496);
        Register('J', 1580565962, 74);
        Register('K', 1580565954, 75);
        Register('L', 1580565978, 76);
        Register('Ł', 1580564856, 232);
        Register('M', 1580565970, 77);
        Register('N', 1580565994, 78);
        Register('Ñ', 1580565391);
        Register('O', 1580565986, 79);
        Register('Œ', 1580564738, 234);
        Register('Ò', 1580565378);
        Register('Ô', 1580565393);
        Register('Ö', 1580565411);
        Register('Ó', 1580565427);
        Register('Ø', 1580564751, 233);
        Register('Õ', 1580565062);
        Register('P', 1580727666, 80);
        Register('Q', 1580566010, 81);
        Register('R', 1580666656, 82);
        Register('S', 1580566002, 83);
        Register('Š', 1580565077);
        Register('T', 1580565898, 84);
        Register('Þ', 1580564574);
        Register('U', 1580565890, 85);
        Register('Ú', 1580565096);
        Register('Û', 1580565119);
        Register('Ü', 1580565001);
        Register('Ù', 1580565017);
        Register('V', 1580565914, 86);
        Register('W', 1580565906, 87);
        Register('X', 1580565930, 88);
        Register('Y', 1580565922, 89);
        Register('Ý', 1580565036);
        Register('Ÿ', 1580565027);
        Register('Z', 1580565946, 90);
        Register('Ž', 1580565043);
        Register('a', 1580565531, 97);
        Register('á', 1580565190);
        Register('â', 1580565205);
        Register('´', 1580566058, 194);
        Register('ä', 1580565223);
        Register('æ', 1580605739, 241);
        Register('à', 1580565239);
        Register('&', 1580579418, 38);
        Register('å', 1580565130);
        Register('^', 1580565625, 94);
        Register('~', 1580565754, 126);
        Register('*', 1580579348, 42);
        Register('@', 1580565787, 64);
        Register('ã', 1580565150);
        Register('b', 1580711592, 98);
        Register('\\', 1580565596, 92);
        Register('|', 1580672223, 124);
        Register('{', 1580565723, 123);
        Register('}', 1580565739, 125);
        Register('[', 1580565938, 91);
        Register(']', 1580565612, 93);
        Register('˘', 1580566224, 198);
        Register('¦', 1580564592);
        Register('•', 1580566404, 183);
        Register('c', 1580665465, 99);
        Register('ˇ', 1580564812, 207);
        Register('ç', 1580565165);
        Register('¸', 1580566174, 203);
        Register('¢', 1580565652, 162);
        Register('ˆ', 1580566078, 195);
        Register(':', 1580565835, 58);
        Register(',', 1580579390, 44);
        Register('©', 1580564635);
        Register('¤', 1580566356, 168);
        Register('d', 1580565523, 100);
        Register('†', 1580566490, 178);
        Register('‡', 1580566505, 179);
        Register('°', 1580564480);
        Register('¨', 1580566260, 200);
        Register('÷', 1580564605);
        Register('$', 1580579761, 36);
        Register('˙', 1580566244, 199);
        Register('ı', 1580564774, 245);
        Register('e', 1580565547, 101);
        Register('é', 1580565154);
        Register('ê', 1580565169);
        Register('ë', 1580567875);
        Register('è', 1580567891);
        Register('8', 1580579490, 56);
        Register('…', 1580566122, 188);
        Register('—', 1580564800, 208);
        Register('–', 1580566471, 177);
        Register('=', 1580565856, 61);
        Register('ð', 1580564708);
        Register('!', 1580579714, 33);
        Register('¡', 1580565637, 161);
        Register('f', 1580565539, 102);
        Register('ﬁ', 1580711544, 174);
        Register('5', 1580579459, 53);
        Register('ﬂ', 1580711447, 175);
        Register('ƒ', 1580566337, 166);
        Register('4', 1580579470, 52);
        Register('⁄', 1580565694, 164);
        Register('g', 1580707625, 103);
        Register('ß', 1580564944, 251);
        Register('`', 1580566038, 193);
        Register('>', 1580565876, 62);
        Register('«', 1580566272, 171);
        Register('»', 1580566111, 187);
        Register('‹', 1580566316, 172);
        Register('›', 1580566328, 173);
        Register('h', 1580719636, 104);
        Register('ʺ', 1580566188, 205);
        Register('-', 1580671622, 45);
        Register('i', 1580674416, 105);
        Register('í', 1580567910);
        Register('î', 1580567925);
        Register('ï', 1580567815);
        Register('ì', 1580567831);
        Register('j', 1580565563, 106);
        Register('k', 1580711327, 107);
        Register('l', 1580665441, 108);
        Register('<', 1580565871, 60);
        Register('¬', 1580564877);
        Register('ł', 1580564791, 248);
        Register('m', 1580711584, 109);
        Register('¯', 1580566237, 197);
        Register('−', 1580564688);
        Register('μ', 1580564892);
        Register('×', 1580564734);
        Register('n', 1580711603, 110);
        Register('9', 1580579510, 57);
        Register('ñ', 1580567850);
        Register('#', 1580579750, 35);
        Register('o', 1580717662, 111);
        Register('ó', 1580567865);
        Register('ô', 1580568012);
        Register('ö', 1580568030);
        Register('œ', 1580564953, 250);
        Register('˛', 1580566201, 206);
        Register('ò', 1580568046);
        Register('1', 1580579566, 49);
        Register('½', 1580564921);
        Register('¼', 1580564562);
        Register('¹', 1580564963);
        Register('ª', 1580564846, 227);
        Register('º', 1580564757, 235);
        Register('ø', 1580564938, 249);
        Register('õ', 1580568061);
        Register('p', 1580716535, 112);
        Register('¶', 1580689217, 182);
        Register('(', 1580579445, 40);
        Register(')', 1580579333, 41);
        Register('%', 1580579396, 37);
        Register('.', 1580579378, 46);
        Register('·', 1580566521, 180);
        Register('‰', 1580566139, 189);
        Register('+', 1580579365, 43);
        Register('±', 1580596277);
        Register('q', 1580565555, 113);
        Register('?', 1580565770, 63);
        Register('¿', 1580566021, 191);
        Register('"', 1580579729, 34);
        Register('„', 1580566438, 185);
        Register('“', 1580566391, 170);
        Register('”', 1580566451, 186);
        Register('`', 1580565515, 96);
        Register('\'', 1580579434, 39);
        Register('‚', 1580566427, 184);
        Register('\'', 1580566373, 169);
        Register('r', 1580717644, 114);
        Register('®', 1580564673);
        Register('˚', 1580566149, 202);
        Register('s', 1580565707, 115);
        Register('š', 1580568048);
        Register('§', 1580716436, 167);
        Register(';', 1580565855, 59);
        Register('7', 1580579502, 55);
        Register('6', 1580579476, 54);
        Register('/', 1580579521, 47);
        Register(' ', 1580719199, 32);
        Register('£', 1580565673, 163);
        Register('t', 1580719090, 116);
        Register('þ', 1580564503);
        Register('3', 1580579578, 51);
        Register('¾', 1580564523);
        Register('³', 1580564623);
        Register('˜', 1580566217, 196);
        Register('™', 1580564887);
        Register('2', 1580579552, 50);
        Register('²', 1580564535);
        Register('u', 1580674482, 117);
        Register('ú', 1580567943);
        Register('û', 1580567962);
        Register('ü', 1580567972);
        Register('ù', 1580567988);
        Register('_', 1580671735, 95);
        Register('v', 1580717684, 118);
        Register('w', 1580719115, 119);
        Register('x', 1580719855, 120);
        Register('y', 1580719866, 121);
        Register('ý', 1580567627);
        Register('ÿ', 1580567646);
        Register('¥', 1580566351, 165);
        Register('z', 1580565699, 122);
        Register('ž', 1580567662);
        Register('0', 1580579541, 48);
        Register('Đ', 1580534903);
        Register('đ', 1580534866);
        Register('⁰', 1580567253);
        Register('⁴', 1580567270);
        Register('⁵', 1580567283);
        Register('⁶', 1580567196);
        Register('⁷', 1580567214);
        Register('⁸', 1580567226);
        Register('⁹', 1580569926);
        Register('\uF6E6', 1580566789);
        Register('⁽', 1580567783);
        Register('⁾', 1580567695);
        Register('₀', 1580569939);
        Register('₁', 1580569980);
        Register('₂', 1580569870);
        Register('₃', 1580569880);
        Register('₄', 1580569892);
        Register('₅', 1580569905);
        Register('₆', 1580570050);
        Register('₇', 1580570092);
        Register('₈', 1580570104);
        Register('₉', 1580569988);
        Register('\uF6E5', 1580567426);
        Register('₍', 1580566860);
        Register('₎', 1580566868);
    }
    /// <summary>
    /// Gets the name for the key and links it both ways with the character. The name is returned so
    /// the three-argument overload can key its code maps with it.
    /// </summary>
    private string Register(char glyph, int key) {
        string name = StringDecoder2.GetString(key);
        // Plain indexer assignment, so a repeated character or a repeated name overwrites the
        // earlier entry instead of throwing.
        namesByChar[glyph] = name;
        charsByName[name] = glyph;
        return name;
    }
    /// <summary>
    /// The code must be in 0..255, or the write to namesByCode throws IndexOutOfRangeException. All
    /// codes passed by the constructor lie between 32 and 251.
    /// </summary>
    private void Register(char glyph, int key, int code) {
        // The character links are made first; the returned name is then the key for both code
        // maps.
        string name = Register(glyph, key);
        codesByName[name] = code;
        namesByCode[code] = name;
    }
    /// <summary>
    /// Reads namesByChar with its indexer, so an unregistered character throws KeyNotFoundException
    /// and a null argument throws ArgumentNullException rather than returning null.
    /// </summary>
    public override string NameForCode(char? glyph) {
        string name = namesByChar[glyph];
        return name;
    }
    /// <summary>
    /// Code 0 returns null without touching the array. Codes 1 to 255 return the stored slot, which
    /// is null if no Register call used that code. Any other value throws IndexOutOfRangeException
    /// from the array access.
    /// </summary>
    public override string NameForCode(int code) {
        bool hasCode = code != 0;
        string name;
        if (hasCode) {
            name = namesByCode[code];
        } else {
            name = null;
        }
        return name;
    }
    /// <summary>
    /// Checks ContainsKey before indexing, so an unknown name yields -1 instead of an exception.
    /// For example, the name registered for 'A' gives 65, while the name for 'Á' gives -1 because
    /// it was registered without a code.
    /// </summary>
    public override int LookupCode(string name) {
        bool missing = !codesByName.ContainsKey(name);
        int code;
        if (missing) {
            code = -1;
        } else {
            // The stored int? always holds a value, because the only writer passes a plain int.
            code = codesByName[name].Value;
        }
        return code;
    }
    public override char LookupChar(string name) {
        bool missing = !charsByName.ContainsKey(name);
        char glyph;
        if (missing) {
            glyph = '\uFFFF';
        } else {
            glyph = charsByName[name].Value;
        }
        return glyph;
    }
    /// <summary>
    /// Calls StringDecoder2.GetString with a fixed key each time it runs; nothing is cached in this
    /// class.
    /// </summary>
    public override string GetGlyphPrefix() {
        return StringDecoder2.GetString(1580631092);
    }
    /// <summary>
    /// Like GetGlyphPrefix, it fetches its string anew from StringDecoder2 on each call with its
    /// own fixed key.
    /// </summary>
    public override string GetEncodingName() {
        return StringDecoder2.GetString(1580208919);
    }
}
