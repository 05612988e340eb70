internal sealed class GlyphNameTable : GlyphNameTable2 {
    /// <summary>
    /// Character-to-name map, read only by NameForCode(char?).
    /// </summary>
    private System.Collections.Generic.Dictionary<System.Nullable<char>, string> charToName = new System.Collections.Generic.Dictionary<System.Nullable<char>, string>();
    /// <summary>
    /// Name-to-character map used by LookupChar; a repeated name keeps the character of its last
    /// registration.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, System.Nullable<char>> nameToChar = new System.Collections.Generic.Dictionary<string, System.Nullable<char>>();
    /// <summary>
    /// Name-to-code map used by LookupCode; values are always set with a value, so .Value on a
    /// found entry does not throw.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, System.Nullable<int>> nameToCode = new System.Collections.Generic.Dictionary<string, System.Nullable<int>>();
    /// <summary>
    /// Indexed directly by code, so only codes 0 to 255 can be stored; slots never registered stay
    /// null, which NameForCode(int) returns as "no name".
    /// </summary>
    private string[] codeToName = new string[256];
    public GlyphNameTable() {
        // Order matters only for repeated keys: each AddGlyph overwrites through indexers instead
        // of throwing, so the last call for a character, name or code wins.
        AddGlyph('\uF7E6', 190, 1580569837);
        AddGlyph('\uF7E1', 135, 1580569714);
        AddGlyph('\uF7E2', 137, 1580569628);
        AddGlyph('\uF7B4', 39, 1580567764);
        AddGlyph('\uF7E4', 138, 1580569655);
        AddGlyph('\uF7E0', 136, 1580569696);
        AddGlyph('\uF7E5', 140, 1580569794);
        AddGlyph('\uF761', 97, 1580566819);
        AddGlyph('\uF7E3', 139, 1580569637);
        AddGlyph('\uF6F4', 243, 1580567352);
        AddGlyph('\uF762', 98, 1580566838);
        AddGlyph('\uF6F5', 174, 1580567499);
        AddGlyph('\uF7E7', 141, 1580569827);
        AddGlyph('\uF7B8', 201, 1580567115);
        AddGlyph('\uF6F6', 94, 1580566911);
        AddGlyph('\uF763', 99, 1580566981);
        AddGlyph('\uF7A8', 172, 1580567340);
        AddGlyph('\uF6F7', 250, 1580567514);
        AddGlyph('\uF764', 100, 1580567000);
        AddGlyph('\uF7E9', 142, 1580569753);
        AddGlyph('\uF7EA', 144, 1580569771);
        AddGlyph('\uF7EB', 145, 1580569776);
        AddGlyph('\uF7E8', 143, 1580569743);
        AddGlyph('\uF765', 101, 1580567023);
        AddGlyph('\uF7F0', 68, 1580570415);
        AddGlyph('\uF766', 102, 1580567010);
        AddGlyph('\uF760', 96, 1580566800);
        AddGlyph('\uF767', 103, 1580567025);
        AddGlyph('\uF768', 104, 1580566916);
        AddGlyph('\uF6F8', 34, 1580567567);
        AddGlyph('\uF7ED', 146, 1580570473);
        AddGlyph('\uF7EE', 148, 1580570491);
        AddGlyph('\uF7EF', 149, 1580570368);
        AddGlyph('\uF7EC', 147, 1580570463);
        AddGlyph('\uF769', 105, 1580566939);
        AddGlyph('\uF76A', 106, 1580566958);
        AddGlyph('\uF76B', 107, 1580566973);
        AddGlyph('\uF6F9', 194, 1580567398);
        AddGlyph('\uF76C', 108, 1580566960);
        AddGlyph('\uF7AF', 244, 1580567521);
        AddGlyph('\uF76D', 109, 1580566599);
        AddGlyph('\uF76E', 110, 1580566618);
        AddGlyph('\uF7F1', 150, 1580570428);
        AddGlyph('\uF6FA', 207, 1580570536);
        AddGlyph('\uF7F3', 151, 1580570584);
        AddGlyph('\uF7F4', 153, 1580570602);
        AddGlyph('\uF7F6', 154, 1580570525);
        AddGlyph('\uF6FB', 242, 1580567465);
        AddGlyph('\uF7F2', 152, 1580570574);
        AddGlyph('\uF7F8', 191, 1580570558);
        AddGlyph('\uF76F', 111, 1580566633);
        AddGlyph('\uF7F5', 155, 1580570611);
        AddGlyph('\uF770', 112, 1580566652);
        AddGlyph('\uF771', 113, 1580566643);
        AddGlyph('\uF6FC', 251, 1580567483);
        AddGlyph('\uF772', 114, 1580566534);
        AddGlyph('\uF6FD', 167, 1580567408);
        AddGlyph('\uF773', 115, 1580566549);
        AddGlyph('\uF7FE', 185, 1580570154);
        AddGlyph('\uF6FE', 126, 1580566716);
        AddGlyph('\uF774', 116, 1580566568);
        AddGlyph('\uF7FA', 156, 1580570202);
        AddGlyph('\uF7FB', 158, 1580570212);
        AddGlyph('\uF7FC', 159, 1580570125);
        AddGlyph('\uF7F9', 157, 1580570184);
        AddGlyph('\uF775', 117, 1580566591);
        AddGlyph('\uF776', 118, 1580566578);
        AddGlyph('\uF777', 119, 1580566721);
        AddGlyph('\uF778', 120, 1580566740);
        AddGlyph('\uF7FD', 180, 1580570136);
        AddGlyph('\uF7FF', 216, 1580570165);
        AddGlyph('\uF779', 121, 1580566763);
        AddGlyph('\uF6FF', 189, 1580567298);
        AddGlyph('\uF77A', 122, 1580566782);
        // Non-private characters such as this small ampersand, the ligatures and the super- and
        // subscript digits below are registered the same way as the private-use ones.
        AddGlyph('﹠', 38, 1580567753);
        AddGlyph('\uF6E9', 129, 1580568151);
        AddGlyph('\uF6EA', 245, 1580568167);
        AddGlyph('\uF6DF', 169, 1580570001);
        AddGlyph('\uF7A2', 35, 1580567381);
        AddGlyph('\uF6E0', 130, 1580568183);
        AddGlyph(':', 58, 1580565835);
        AddGlyph('₡', 123, 1580566669);
        AddGlyph(',', 44, 1580579390);
        AddGlyph('\uF6E1', 178, 1580569684);
        AddGlyph('\uF6E2', 248, 1580568462);
        AddGlyph('\uF6E3', 182, 1580570018);
        AddGlyph('\uF724', 36, 1580567575);
        AddGlyph('\uF6E4', 37, 1580567586);
        AddGlyph('\uF6EB', 235, 1580568064);
        AddGlyph('₈', 165, 1580570104);
        AddGlyph('\uF738', 56, 1580568529);
        AddGlyph('⁸', 161, 1580567226);
        AddGlyph('\uF6EC', 228, 1580568080);
        AddGlyph('\uF7A1', 214, 1580567375);
        AddGlyph('﹗', 33, 1580567677);
        AddGlyph('ﬀ', 86, 1580711517);
        AddGlyph('ﬃ', 89, 1580568224);
        AddGlyph('ﬄ', 90, 1580568250);
        AddGlyph('ﬁ', 87, 1580711544);
        AddGlyph('‒', 208, 1580567539);
        AddGlyph('⅝', 76, 1580567065);
        AddGlyph('₅', 176, 1580569905);
        AddGlyph('\uF735', 53, 1580568366);
        AddGlyph('⁵', 222, 1580567283);
        AddGlyph('ﬂ', 88, 1580711447);
        AddGlyph('₄', 162, 1580569892);
        AddGlyph('\uF734', 52, 1580568349);
        AddGlyph('⁴', 221, 1580567270);
        AddGlyph('⁄', 47, 1580565694);
        AddGlyph('-', 45, 1580671622);
        AddGlyph('₋', 95, 1580567426);
        AddGlyph('⁻', 209, 1580566789);
        AddGlyph('\uF6ED', 233, 1580568096);
        AddGlyph('\uF6EE', 241, 1580568112);
        AddGlyph('\uF6EF', 247, 1580568256);
        AddGlyph('₉', 187, 1580569988);
        AddGlyph('\uF739', 57, 1580568573);
        AddGlyph('⁹', 225, 1580569926);
        AddGlyph('ⁿ', 246, 1580568272);
        AddGlyph('․', 43, 1580567741);
        AddGlyph('⅛', 74, 1580209017);
        AddGlyph('\uF6DC', 124, 1580566681);
        AddGlyph('½', 72, 1580564921);
        AddGlyph('₁', 193, 1580569980);
        AddGlyph('\uF731', 49, 1580568405);
        AddGlyph('¼', 71, 1580564562);
        AddGlyph('¹', 218, 1580564963);
        AddGlyph('⅓', 78, 1580567092);
        AddGlyph('\uF6F0', 175, 1580568288);
        AddGlyph('₍', 91, 1580566860);
        AddGlyph('⁽', 40, 1580567783);
        AddGlyph('₎', 93, 1580566868);
        AddGlyph('⁾', 41, 1580567695);
        AddGlyph('.', 46, 1580579378);
        AddGlyph('\uF6E7', 179, 1580569673);
        AddGlyph('\uF6E8', 249, 1580568508);
        AddGlyph('\uF7BF', 192, 1580567124);
        AddGlyph('﹖', 63, 1580568139);
        AddGlyph('\uF6F1', 229, 1580568304);
        AddGlyph('\uF6DD', 125, 1580566697);
        AddGlyph(';', 59, 1580565855);
        AddGlyph('⅞', 77, 1580567083);
        AddGlyph('₇', 166, 1580570092);
        AddGlyph('\uF737', 55, 1580568517);
        AddGlyph('⁷', 224, 1580567214);
        AddGlyph('₆', 164, 1580570050);
        AddGlyph('\uF736', 54, 1580568379);
        AddGlyph('⁶', 223, 1580567196);
        AddGlyph(' ', 32, 1580719199);
        AddGlyph('\uF6F2', 234, 1580568192);
        AddGlyph('⅜', 75, 1580567052);
        AddGlyph('₃', 163, 1580569880);
        AddGlyph('\uF733', 51, 1580568433);
        AddGlyph('¾', 73, 1580564523);
        AddGlyph('﹘', 61, 1580568474);
        AddGlyph('³', 220, 1580564623);
        AddGlyph('\uF6F3', 230, 1580568208);
        AddGlyph('‥', 42, 1580567702);
        AddGlyph('₂', 170, 1580569870);
        AddGlyph('\uF732', 50, 1580568423);
        AddGlyph('²', 219, 1580564535);
        AddGlyph('⅔', 79, 1580567237);
        AddGlyph('₀', 188, 1580569939);
        AddGlyph('\uF730', 48, 1580568392);
        AddGlyph('⁰', 226, 1580567253);
    }
    /// <summary>
    /// Writes one entry into all four structures. For example, AddGlyph(':', 58, id) makes
    /// codeToName[58] the name for id, LookupCode(name) return 58 and LookupChar(name) return ':'.
    /// A code above 255 or below 0 throws IndexOutOfRangeException on the array write, after the
    /// three dictionary writes have already been made.
    /// </summary>
    private void AddGlyph(char character, int code, int nameId) {
        // The same id always goes through this call, so the name is whatever StringDecoder2 yields
        // for it; two ids giving equal names would collide in nameToChar and nameToCode.
        string name = StringDecoder2.GetString(nameId);
        charToName[new System.Nullable<char>(character)] = name;
        nameToChar[name] = new System.Nullable<char>(character);
        nameToCode[name] = new System.Nullable<int>(code);
        codeToName[code] = name;
    }
    /// <summary>
    /// Despite the overload's name, this maps a character to its name. It uses the dictionary
    /// indexer, so a character that was never registered throws KeyNotFoundException instead of
    /// returning null.
    /// </summary>
    public override string NameForCode(System.Nullable<char> a) {
        string b = charToName[a];
        return b;
    }
    /// <summary>
    /// Code 0 is treated as "no glyph" and returns null without touching the array. An unregistered
    /// code in 1 to 255 also gives null, because that array slot was never set. A code outside 0 to
    /// 255 throws IndexOutOfRangeException.
    /// </summary>
    public override string NameForCode(int a) {
        bool b = a != 0;
        string c;
        if (b) {
            c = codeToName[a];
        } else {
            c = null;
        }
        return c;
    }
    /// <summary>
    /// Returns -1 for an unknown name, so callers must test for it before using the result as an
    /// index; a null name makes ContainsKey throw ArgumentNullException.
    /// </summary>
    public override int LookupCode(string a) {
        bool b = !nameToCode.ContainsKey(a);
        int c;
        if (b) {
            c = -1;
        } else {
            // Reading with ContainsKey then the indexer performs two lookups; the check guarantees
            // the indexer finds the key.
            c = nameToCode[a].Value;
        }
        return c;
    }
    public override char LookupChar(string a) {
        bool b = !nameToChar.ContainsKey(a);
        char c;
        if (b) {
            c = '\uFFFF';
        } else {
            c = nameToChar[a].Value;
        }
        return c;
    }
    /// <summary>
    /// The prefix comes from a fixed id, so every call yields StringDecoder2's result for that same
    /// id.
    /// </summary>
    public override string GetGlyphPrefix() {
        return StringDecoder2.GetString(1580208276);
    }
    /// <summary>
    /// Always reports an empty encoding name for this table.
    /// </summary>
    public override string GetEncodingName() {
        return string.Empty;
    }
}
