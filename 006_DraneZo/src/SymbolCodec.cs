using System.Collections.Generic;

/// <summary>
/// Normal encoding for ZapfDingbats.
/// </summary>
internal sealed class SymbolCodec : GlyphNameTable2
{
    /// <summary>
    /// Holds character-to-name entries for NameForCode(char?). The key is nullable only to match
    /// that method's parameter, and every stored key is a real character.
    /// </summary>
    private Dictionary<char?, string> nameBySymbol = new Dictionary<char?, string>();

    /// <summary>
    /// Holds the reverse name-to-character entries read by LookupChar. Every stored value is
    /// non-null, so reading .Value after a successful ContainsKey cannot fail.
    /// </summary>
    private Dictionary<string, char?> symbolByName = new Dictionary<string, char?>();

    /// <summary>
    /// Holds the name-to-code entries read by LookupCode. As in symbolByName, Register never stores
    /// a null value.
    /// </summary>
    private Dictionary<string, int?> codeByName = new Dictionary<string, int?>();

    /// <summary>
    /// Indexed directly by byte code, so valid indices are 0 to 255. Slots that Register never
    /// fills stay null, and NameForCode(int) returns that null unchanged.
    /// </summary>
    private string[] nameByCode = new string[256];

    /// <summary>
    /// Fills the tables in ascending code order. If two identifiers ever decoded to the same name,
    /// the later call would overwrite the earlier one in symbolByName and codeByName, while both
    /// codes would keep that name in nameByCode.
    /// </summary>
    public SymbolCodec()
    {
        // Code 32 maps the ordinary space character. Codes 0 to 31 are never registered, so their
        // slots in nameByCode stay null.
        this.Register(' ', 32, 1580719199);
        this.Register('✁', 33, 1580596029);
        this.Register('✂', 34, 1580596020);
        this.Register('✃', 35, 1580596175);
        this.Register('✄', 36, 1580596160);
        this.Register('☎', 37, 1580596187);
        this.Register('✆', 38, 1580596178);
        this.Register('✇', 39, 1580596197);
        this.Register('✈', 40, 1580596222);
        this.Register('✉', 41, 1580596211);
        this.Register('☛', 42, 1580596100);
        this.Register('☞', 43, 1580596126);
        this.Register('✌', 44, 1580596112);
        this.Register('✍', 45, 1580596138);
        this.Register('✎', 46, 1580596156);
        this.Register('✏', 47, 1580596150);
        this.Register('✐', 48, 1580595784);
        this.Register('✑', 49, 1580595805);
        this.Register('✒', 50, 1580595799);
        this.Register('✓', 51, 1580595817);
        this.Register('✔', 52, 1580595811);
        this.Register('✕', 53, 1580595829);
        this.Register('✖', 54, 1580595727);
        this.Register('✗', 55, 1580595713);
        this.Register('✘', 56, 1580595739);
        this.Register('✙', 57, 1580595757);
        this.Register('✚', 58, 1580595751);
        this.Register('✛', 59, 1580595769);
        this.Register('✜', 60, 1580595763);
        this.Register('✝', 61, 1580595909);
        this.Register('✞', 62, 1580595932);
        this.Register('✟', 63, 1580595927);
        this.Register('✠', 64, 1580595950);
        this.Register('✡', 65, 1580595937);
        this.Register('✢', 66, 1580595963);
        this.Register('✣', 67, 1580595853);
        this.Register('✤', 68, 1580595847);
        this.Register('✥', 69, 1580595865);
        this.Register('✦', 70, 1580595859);
        this.Register('✧', 71, 1580595877);
        this.Register('★', 72, 1580595903);
        this.Register('✩', 73, 1580595889);
        this.Register('✪', 74, 1580582219);
        this.Register('✫', 75, 1580582237);
        this.Register('✬', 76, 1580582231);
        this.Register('✭', 77, 1580582249);
        this.Register('✮', 78, 1580582243);
        this.Register('✯', 79, 1580582261);
        this.Register('✰', 80, 1580582159);
        this.Register('✱', 81, 1580582145);
        this.Register('✲', 82, 1580582171);
        this.Register('✳', 83, 1580582189);
        this.Register('✴', 84, 1580582183);
        this.Register('✵', 85, 1580582201);
        this.Register('✶', 86, 1580582195);
        this.Register('✷', 87, 1580582341);
        this.Register('✸', 88, 1580582367);
        this.Register('✹', 89, 1580582353);
        this.Register('✺', 90, 1580582379);
        this.Register('✻', 91, 1580582397);
        this.Register('✼', 92, 1580582391);
        this.Register('✽', 93, 1580582281);
        this.Register('✾', 94, 1580582275);
        this.Register('✿', 95, 1580582293);
        this.Register('❀', 96, 1580582319);
        this.Register('❁', 97, 1580582305);
        this.Register('❂', 98, 1580582331);
        this.Register('❃', 99, 1580581965);
        this.Register('❄', 100, 1580581959);
        this.Register('❅', 101, 1580581977);
        this.Register('❆', 102, 1580581971);
        this.Register('❇', 103, 1580581989);
        this.Register('❈', 104, 1580582015);
        this.Register('❉', 105, 1580582001);
        this.Register('❊', 106, 1580581899);
        this.Register('❋', 107, 1580581917);
        this.Register('●', 108, 1580581911);
        this.Register('❍', 109, 1580581929);
        this.Register('■', 110, 1580581923);
        this.Register('❏', 111, 1580581941);
        this.Register('❐', 112, 1580582095);
        this.Register('❑', 113, 1580582080);
        this.Register('❒', 114, 1580582106);
        this.Register('▲', 115, 1580582127);
        this.Register('▼', 116, 1580582113);
        this.Register('◆', 117, 1580582139);
        this.Register('❖', 118, 1580582029);
        this.Register('◗', 119, 1580582023);
        this.Register('❘', 120, 1580582041);
        this.Register('❙', 121, 1580582035);
        this.Register('❚', 122, 1580582053);
        this.Register('❛', 123, 1580582079);
        this.Register('❜', 124, 1580582065);
        this.Register('❝', 125, 1580582731);
        this.Register('❞', 126, 1580582749);
        // The codes jump from 126 to 161, so codes 127 to 160 have no name. For example,
        // NameForCode(130) returns null.
        this.Register('❡', 161, 1580582742);
        this.Register('❢', 162, 1580582763);
        this.Register('❣', 163, 1580582780);
        this.Register('❤', 164, 1580582769);
        this.Register('❥', 165, 1580582666);
        this.Register('❦', 166, 1580582687);
        this.Register('❧', 167, 1580582672);
        this.Register('♣', 168, 1580582693);
        this.Register('♦', 169, 1580582718);
        this.Register('♥', 170, 1580582707);
        this.Register('♠', 171, 1580582852);
        this.Register('①', 172, 1580582873);
        this.Register('②', 173, 1580582866);
        this.Register('③', 174, 1580582887);
        this.Register('④', 175, 1580582904);
        this.Register('⑤', 176, 1580582797);
        this.Register('⑥', 177, 1580582790);
        this.Register('⑦', 178, 1580582811);
        this.Register('⑧', 179, 1580582828);
        this.Register('⑨', 180, 1580582817);
        this.Register('⑩', 181, 1580582842);
        this.Register('❶', 182, 1580582479);
        this.Register('❷', 183, 1580582464);
        this.Register('❸', 184, 1580582485);
        this.Register('❹', 185, 1580582510);
        this.Register('❺', 186, 1580582499);
        this.Register('❻', 187, 1580582516);
        this.Register('❼', 188, 1580582409);
        this.Register('❽', 189, 1580582402);
        this.Register('❾', 190, 1580582423);
        this.Register('❿', 191, 1580582440);
        this.Register('➀', 192, 1580582461);
        this.Register('➁', 193, 1580582454);
        this.Register('➂', 194, 1580582603);
        this.Register('➃', 195, 1580582620);
        this.Register('➄', 196, 1580582609);
        this.Register('➅', 197, 1580582634);
        this.Register('➆', 198, 1580582655);
        this.Register('➇', 199, 1580582640);
        this.Register('➈', 200, 1580582533);
        this.Register('➉', 201, 1580582558);
        this.Register('➊', 202, 1580582547);
        this.Register('➋', 203, 1580582564);
        this.Register('➌', 204, 1580582585);
        this.Register('➍', 205, 1580582578);
        this.Register('➎', 206, 1580581191);
        this.Register('➏', 207, 1580581208);
        this.Register('➐', 208, 1580581229);
        this.Register('➑', 209, 1580581222);
        this.Register('➒', 210, 1580581243);
        this.Register('➓', 211, 1580581132);
        this.Register('➔', 212, 1580581121);
        this.Register('→', 213, 1580581146);
        this.Register('↔', 214, 1580581167);
        this.Register('↕', 215, 1580581152);
        this.Register('➘', 216, 1580581173);
        this.Register('➙', 217, 1580581326);
        this.Register('➚', 218, 1580581315);
        this.Register('➛', 219, 1580581332);
        this.Register('➜', 220, 1580581353);
        this.Register('➝', 221, 1580581346);
        this.Register('➞', 222, 1580581367);
        this.Register('➟', 223, 1580581256);
        this.Register('➠', 224, 1580581277);
        this.Register('➡', 225, 1580581270);
        this.Register('➢', 226, 1580581291);
        this.Register('➣', 227, 1580581308);
        this.Register('➤', 228, 1580581297);
        this.Register('➥', 229, 1580580938);
        this.Register('➦', 230, 1580580959);
        this.Register('➧', 231, 1580580944);
        this.Register('➨', 232, 1580580965);
        this.Register('➩', 233, 1580580990);
        this.Register('➪', 234, 1580580979);
        this.Register('➫', 235, 1580580868);
        this.Register('➬', 236, 1580580889);
        this.Register('➭', 237, 1580580882);
        this.Register('➮', 238, 1580580903);
        this.Register('➯', 239, 1580580920);
        // Code 240 is skipped, as is 255 after the last call. Both stay null in nameByCode.
        this.Register('➱', 241, 1580581069);
        this.Register('➲', 242, 1580581062);
        this.Register('➳', 243, 1580581083);
        this.Register('➴', 244, 1580581100);
        this.Register('➵', 245, 1580581089);
        this.Register('➶', 246, 1580581114);
        this.Register('➷', 247, 1580581007);
        this.Register('➸', 248, 1580580992);
        this.Register('➹', 249, 1580581013);
        this.Register('➺', 250, 1580581038);
        this.Register('➻', 251, 1580581027);
        this.Register('➼', 252, 1580581044);
        this.Register('➽', 253, 1580581705);
        this.Register('➾', 254, 1580581698);
    }

    /// <summary>
    /// Adds a symbol with its code and glyph name to all lookup tables.
    /// </summary>
    /// <param name="symbol">The symbol character.</param>
    /// <param name="code">The one-byte code of the symbol.</param>
    /// <param name="nameId">The identifier of the glyph name string.</param>
    private void Register(char symbol, int code, int nameId)
    {
        // Resolves the glyph name once and reuses it as both key and value in the four writes
        // below. For Register('✁', 33, id), the name maps to '✁' and to 33, and nameByCode[33]
        // holds the same name.
        string name = StringDecoder2.GetString(nameId);
        this.nameBySymbol[symbol] = name;
        this.symbolByName[name] = symbol;
        this.codeByName[name] = code;
        this.nameByCode[code] = name;
    }

    /// <summary>
    /// Gets the name given character.
    /// </summary>
    /// <param name="symbol">A nullable char, containing a character.</param>
    /// <returns>Returns the name of the given character.</returns>
    public override string NameForCode(char? symbol)
    {
        // Uses the dictionary indexer without a ContainsKey check, so a character that was never
        // registered raises KeyNotFoundException instead of returning a sentinel. A null argument
        // raises ArgumentNullException.
        string name = this.nameBySymbol[symbol];
        return name;
    }

    /// <summary>
    /// Gets the name given character code.
    /// </summary>
    /// <param name="code">The character code.</param>
    /// <returns>Returns the name of the given code, or null for code 0.</returns>
    public override string NameForCode(int code)
    {
        // Code 0 is answered as null before the array is touched. Codes 1 to 255 also give null
        // when unregistered.
        bool hasCode = code != 0;
        string name;
        if (hasCode)
        {
            // The array is read without a range check, so a negative code or one above 255 throws
            // IndexOutOfRangeException. For example, code 33 returns the name registered with '✁',
            // and code 240 returns null.
            name = this.nameByCode[code];
        }
        else
        {
            name = null;
        }
        return name;
    }

    /// <summary>
    /// Gets the character code given character name.
    /// </summary>
    /// <param name="name">The name of the character.</param>
    /// <returns>Returns the code of the character, or -1 if the name is unknown.</returns>
    public override int LookupCode(string name)
    {
        // Checks membership first so that a missing name yields -1 instead of an exception. A null
        // name still throws ArgumentNullException from ContainsKey.
        bool unknown = !this.codeByName.ContainsKey(name);
        int code;
        if (unknown)
        {
            code = -1;
        }
        else
        {
            // Reads the table a second time after the check. .Value is safe here because Register
            // always stores a non-null code, so the result is in 32 to 254 for any known name.
            code = this.codeByName[name].Value;
        }
        return code;
    }

    /// <summary>
    /// Gets the character given glyph name.
    /// </summary>
    /// <param name="name">Name of the character.</param>
    /// <returns>Returns the character given from the name, and \uFFFF if no character is present.</returns>
    public override char LookupChar(string name)
    {
        bool unknown = !this.symbolByName.ContainsKey(name);
        char symbol;
        if (unknown)
        {
            symbol = '\uFFFF';
        }
        else
        {
            // The stored character is never null, so .Value cannot throw. A name registered at
            // code 33, for instance, gives back '✁'.
            symbol = this.symbolByName[name].Value;
        }
        return symbol;
    }

    public override string GetGlyphPrefix()
    {
        // Decodes the prefix through StringDecoder2 on every call instead of caching it in a
        // field.
        return StringDecoder2.GetString(1580208931);
    }

    public override string GetEncodingName()
    {
        // Always returns string.Empty, not null, so callers can use the result as a string without
        // a null check.
        return string.Empty;
    }
}
