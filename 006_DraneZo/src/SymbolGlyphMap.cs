/// <summary>
/// Holds a fixed table that ties each listed character to a glyph name and a one-byte code, and
/// answers lookups in both directions through the members it overrides from GlyphNameTable2. The
/// constructor fills four structures in step. charToName and nameToChar link a character with its
/// name, while nameToCode and codeToName link that name with a code that must fit the 256-slot
/// array. Every name is whatever StringDecoder2.GetString returns for an integer id, so the tables
/// hold only that call's output. No member of this class writes to the tables after construction,
/// so every lookup reads state the constructor fixed. A missing entry is reported differently by
/// each lookup: a character throws, a code gives null, a name's code is -1 and a name's character
/// is U+FFFF.
/// </summary>
internal sealed class SymbolGlyphMap : GlyphNameTable2
{
    /// <summary>
    /// Keyed by the character a caller holds, which may be Greek, mathematical, private-use or
    /// plain ASCII. The key type is nullable, but every key added below wraps a real char, so no
    /// null key is ever stored. A null argument to NameForCode(char?) reaches the Dictionary
    /// indexer, which throws ArgumentNullException.
    /// </summary>
    private System.Collections.Generic.Dictionary<System.Nullable<char>, string> charToName = new System.Collections.Generic.Dictionary<System.Nullable<char>, string>();
    /// <summary>
    /// Reverse of charToName, keyed by name. Each stored value is built from a real char, so
    /// LookupChar can read .Value on any value it finds without that read failing.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, System.Nullable<char>> nameToChar = new System.Collections.Generic.Dictionary<string, System.Nullable<char>>();
    /// <summary>
    /// Second reverse map, from name to code. LookupCode returns -1 for names that are not keys
    /// here. Each stored value carries a number, so .Value on a found entry does not throw.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, System.Nullable<int>> nameToCode = new System.Collections.Generic.Dictionary<string, System.Nullable<int>>();
    /// <summary>
    /// Indexed directly by code, so its length of 256 bounds every code an entry may use. An entry
    /// with code 256 or more would throw IndexOutOfRangeException while the constructor runs. Slots
    /// that no block fills, such as 0 through 31, keep the default null, and NameForCode(int)
    /// returns that null.
    /// </summary>
    private string[] codeToName = new string[256];
    /// <summary>
    /// Each group of four statements registers one entry in all four tables.
    /// StringDecoder2.GetString is called again for each table with the same id.
    /// Dictionary&lt;string, ...&gt; compares string keys by value, so the separate calls still
    /// produce matching keys as long as equal ids give equal text. The indexer is used instead of
    /// Add, so a repeated character, name or code replaces the earlier value without throwing, and
    /// the later block wins.
    /// </summary>
    public SymbolGlyphMap()
    {
        // The key is Greek capital alpha (U+0391), not Latin 'A', yet the code is 65, the numeric
        // value of Latin 'A'. So NameForCode(65) yields this name, while NameForCode(new
        // char?('A')) finds no key and throws KeyNotFoundException.
        charToName[new System.Nullable<char>('Α')] = StringDecoder2.GetString(1580593946);
        this.nameToChar[StringDecoder2.GetString(1580593946)] = new System.Nullable<char>('Α');
        this.nameToCode[StringDecoder2.GetString(1580593946)] = new System.Nullable<int>(65);
        this.codeToName[65] = StringDecoder2.GetString(1580593946);

        
        // Greek capital beta follows the same pattern on code 66. LookupCode on its name returns
        // 66, and LookupChar returns U+0392 rather than 'B'.
        this.charToName[new System.Nullable<char>('Β')] = StringDecoder2.GetString(1580593966);
        this.nameToChar[StringDecoder2.GetString(1580593966)] = new System.Nullable<char>('Β');
        this.nameToCode[StringDecoder2.GetString(1580593966)] = new System.Nullable<int>(66);
        this.codeToName[66] = StringDecoder2.GetString(1580593966);

        
        // Greek capital chi takes code 67, ahead of delta at 68. Codes here follow their own order
        // rather than Greek alphabet order, so a maintainer cannot derive a code from a letter's
        // alphabet position.
        this.charToName[new System.Nullable<char>('Χ')] = StringDecoder2.GetString(1580593955);
        this.nameToChar[StringDecoder2.GetString(1580593955)] = new System.Nullable<char>('Χ');
        this.nameToCode[StringDecoder2.GetString(1580593955)] = new System.Nullable<int>(67);
        this.codeToName[67] = StringDecoder2.GetString(1580593955);

        
        // Delta at code 68. As with the other capitals, casting the char to int gives 0x0394, not
        // 68, so callers must go through the tables to get the code.
        this.charToName[new System.Nullable<char>('Δ')] = StringDecoder2.GetString(1580593973);
        this.nameToChar[StringDecoder2.GetString(1580593973)] = new System.Nullable<char>('Δ');
        this.nameToCode[StringDecoder2.GetString(1580593973)] = new System.Nullable<int>(68);
        this.codeToName[68] = StringDecoder2.GetString(1580593973);

        
        // Epsilon fills code 69. Code 70 is filled further down by phi, so neighbouring codes are
        // not always set by neighbouring blocks.
        this.charToName[new System.Nullable<char>('Ε')] = StringDecoder2.GetString(1580594121);
        this.nameToChar[StringDecoder2.GetString(1580594121)] = new System.Nullable<char>('Ε');
        this.nameToCode[StringDecoder2.GetString(1580594121)] = new System.Nullable<int>(69);
        this.codeToName[69] = StringDecoder2.GetString(1580594121);

        
        // Eta lands on 72, and gamma two blocks later on 71. Blocks are not in code order, and
        // only the index written matters for codeToName, so the order of blocks changes nothing
        // unless two of them share a key.
        this.charToName[new System.Nullable<char>('Η')] = StringDecoder2.GetString(1580594149);
        this.nameToChar[StringDecoder2.GetString(1580594149)] = new System.Nullable<char>('Η');
        this.nameToCode[StringDecoder2.GetString(1580594149)] = new System.Nullable<int>(72);
        this.codeToName[72] = StringDecoder2.GetString(1580594149);

        
        // The euro sign is paired with code 160, far from its UTF-16 value 0x20AC. A caller
        // therefore cannot turn this char into its code by casting. The char must go through
        // charToName and then LookupCode, which gives 160.
        this.charToName[new System.Nullable<char>('€')] = StringDecoder2.GetString(1580583361);
        this.nameToChar[StringDecoder2.GetString(1580583361)] = new System.Nullable<char>('€');
        this.nameToCode[StringDecoder2.GetString(1580583361)] = new System.Nullable<int>(160);
        this.codeToName[160] = StringDecoder2.GetString(1580583361);

        
        // Gamma at 71 fills the gap left between epsilon's 69 and eta's 72. Phi supplies 70
        // further down.
        this.charToName[new System.Nullable<char>('Γ')] = StringDecoder2.GetString(1580594129);
        this.nameToChar[StringDecoder2.GetString(1580594129)] = new System.Nullable<char>('Γ');
        this.nameToCode[StringDecoder2.GetString(1580594129)] = new System.Nullable<int>(71);
        this.codeToName[71] = StringDecoder2.GetString(1580594129);

        
        this.charToName[new System.Nullable<char>('ℑ')] = StringDecoder2.GetString(1580597003);
        this.nameToChar[StringDecoder2.GetString(1580597003)] = new System.Nullable<char>('ℑ');
        this.nameToCode[StringDecoder2.GetString(1580597003)] = new System.Nullable<int>(193);
        this.codeToName[193] = StringDecoder2.GetString(1580597003);

        
        // Iota at 73. Code 74 is not taken by a capital letter but by the theta symbol variant
        // near the end of the constructor.
        this.charToName[new System.Nullable<char>('Ι')] = StringDecoder2.GetString(1580594175);
        this.nameToChar[StringDecoder2.GetString(1580594175)] = new System.Nullable<char>('Ι');
        this.nameToCode[StringDecoder2.GetString(1580594175)] = new System.Nullable<int>(73);
        this.codeToName[73] = StringDecoder2.GetString(1580594175);

        
        // Kappa at 75. Example round trip: NameForCode(75) returns a name N, LookupChar(N) returns
        // U+039A and LookupCode(N) returns 75 again.
        this.charToName[new System.Nullable<char>('Κ')] = StringDecoder2.GetString(1580594055);
        this.nameToChar[StringDecoder2.GetString(1580594055)] = new System.Nullable<char>('Κ');
        this.nameToCode[StringDecoder2.GetString(1580594055)] = new System.Nullable<int>(75);
        this.codeToName[75] = StringDecoder2.GetString(1580594055);

        
        // Lambda at 76. Both directions agree only because this block writes all four tables with
        // the same id and the same code.
        this.charToName[new System.Nullable<char>('Λ')] = StringDecoder2.GetString(1580594075);
        this.nameToChar[StringDecoder2.GetString(1580594075)] = new System.Nullable<char>('Λ');
        this.nameToCode[StringDecoder2.GetString(1580594075)] = new System.Nullable<int>(76);
        this.codeToName[76] = StringDecoder2.GetString(1580594075);

        
        // Mu at 77. The lowercase micro-style mu below uses code 109 with a different key
        // character, so the two never collide.
        this.charToName[new System.Nullable<char>('Μ')] = StringDecoder2.GetString(1580594094);
        this.nameToChar[StringDecoder2.GetString(1580594094)] = new System.Nullable<char>('Μ');
        this.nameToCode[StringDecoder2.GetString(1580594094)] = new System.Nullable<int>(77);
        this.codeToName[77] = StringDecoder2.GetString(1580594094);

        
        // Nu at 78, continuing the capitals through the 65 to 90 range.
        this.charToName[new System.Nullable<char>('Ν')] = StringDecoder2.GetString(1580594081);
        this.nameToChar[StringDecoder2.GetString(1580594081)] = new System.Nullable<char>('Ν');
        this.nameToCode[StringDecoder2.GetString(1580594081)] = new System.Nullable<int>(78);
        this.codeToName[78] = StringDecoder2.GetString(1580594081);

        
        // Capital omega is placed at 87, between the codes of other letters and far from where it
        // sits in the Greek alphabet.
        this.charToName[new System.Nullable<char>('Ω')] = StringDecoder2.GetString(1580593694);
        this.nameToChar[StringDecoder2.GetString(1580593694)] = new System.Nullable<char>('Ω');
        this.nameToCode[StringDecoder2.GetString(1580593694)] = new System.Nullable<int>(87);
        this.codeToName[87] = StringDecoder2.GetString(1580593694);

        
        // Omicron at 79. Greek omicron U+039F is the key, so Latin 'O' finds no key in charToName.
        this.charToName[new System.Nullable<char>('Ο')] = StringDecoder2.GetString(1580594104);
        this.nameToChar[StringDecoder2.GetString(1580594104)] = new System.Nullable<char>('Ο');
        this.nameToCode[StringDecoder2.GetString(1580594104)] = new System.Nullable<int>(79);
        this.codeToName[79] = StringDecoder2.GetString(1580594104);

        
        // Capital phi takes code 70. The two lowercase phi forms registered later use 102 and 106.
        this.charToName[new System.Nullable<char>('Φ')] = StringDecoder2.GetString(1580594143);
        this.nameToChar[StringDecoder2.GetString(1580594143)] = new System.Nullable<char>('Φ');
        this.nameToCode[StringDecoder2.GetString(1580594143)] = new System.Nullable<int>(70);
        this.codeToName[70] = StringDecoder2.GetString(1580594143);

        
        // Pi at 80. Lowercase pi later uses 112, which keeps the 32 offset the capitals and
        // lowercase letters share here.
        this.charToName[new System.Nullable<char>('Π')] = StringDecoder2.GetString(1580593742);
        this.nameToChar[StringDecoder2.GetString(1580593742)] = new System.Nullable<char>('Π');
        this.nameToCode[StringDecoder2.GetString(1580593742)] = new System.Nullable<int>(80);
        this.codeToName[80] = StringDecoder2.GetString(1580593742);

        
        // Psi at 89. Lowercase psi at 121 keeps the same 32 offset.
        this.charToName[new System.Nullable<char>('Ψ')] = StringDecoder2.GetString(1580593701);
        this.nameToChar[StringDecoder2.GetString(1580593701)] = new System.Nullable<char>('Ψ');
        this.nameToCode[StringDecoder2.GetString(1580593701)] = new System.Nullable<int>(89);
        this.codeToName[89] = StringDecoder2.GetString(1580593701);

        
        // The real-part symbol at 194 sits next to the imaginary-part symbol at 193.
        this.charToName[new System.Nullable<char>('ℜ')] = StringDecoder2.GetString(1580597016);
        this.nameToChar[StringDecoder2.GetString(1580597016)] = new System.Nullable<char>('ℜ');
        this.nameToCode[StringDecoder2.GetString(1580597016)] = new System.Nullable<int>(194);
        this.codeToName[194] = StringDecoder2.GetString(1580597016);

        
        // Rho at 82. Greek rho U+03A1 is the key, not Latin 'P'.
        this.charToName[new System.Nullable<char>('Ρ')] = StringDecoder2.GetString(1580593749);
        this.nameToChar[StringDecoder2.GetString(1580593749)] = new System.Nullable<char>('Ρ');
        this.nameToCode[StringDecoder2.GetString(1580593749)] = new System.Nullable<int>(82);
        this.codeToName[82] = StringDecoder2.GetString(1580593749);

        
        // Capital sigma at 83. Its final lowercase form sits at code 86 and the regular lowercase
        // form at 115.
        this.charToName[new System.Nullable<char>('Σ')] = StringDecoder2.GetString(1580593775);
        this.nameToChar[StringDecoder2.GetString(1580593775)] = new System.Nullable<char>('Σ');
        this.nameToCode[StringDecoder2.GetString(1580593775)] = new System.Nullable<int>(83);
        this.codeToName[83] = StringDecoder2.GetString(1580593775);

        
        // Tau at 84. Lowercase tau later takes 116.
        this.charToName[new System.Nullable<char>('Τ')] = StringDecoder2.GetString(1580593763);
        this.nameToChar[StringDecoder2.GetString(1580593763)] = new System.Nullable<char>('Τ');
        this.nameToCode[StringDecoder2.GetString(1580593763)] = new System.Nullable<int>(84);
        this.codeToName[84] = StringDecoder2.GetString(1580593763);

        
        // Theta at 81, which completes the capitals between 80 and 84.
        this.charToName[new System.Nullable<char>('Θ')] = StringDecoder2.GetString(1580593729);
        this.nameToChar[StringDecoder2.GetString(1580593729)] = new System.Nullable<char>('Θ');
        this.nameToCode[StringDecoder2.GetString(1580593729)] = new System.Nullable<int>(81);
        this.codeToName[81] = StringDecoder2.GetString(1580593729);

        
        // This entry pairs the Greek capital upsilon with code 85, and charToName uses that Greek
        // character as its key.
        this.charToName[new System.Nullable<char>('Υ')] = StringDecoder2.GetString(1580593781);
        // Example: LookupCode on this entry's name returns 85, and NameForCode(85) returns that
        // same name.
        this.nameToChar[StringDecoder2.GetString(1580593781)] = new System.Nullable<char>('Υ');
        this.nameToCode[StringDecoder2.GetString(1580593781)] = new System.Nullable<int>(85);
        this.codeToName[85] = StringDecoder2.GetString(1580593781);

        
        // Code 161 is tied to the hooked upsilon symbol, which is separate from the entry just above.
        // Because the characters differ, both survive in charToName.
        this.charToName[new System.Nullable<char>('ϒ')] = StringDecoder2.GetString(1580596720);
        // NameForCode(161) returns this entry's name, while NameForCode(85) still returns the one
        // above, because each code has its own slot in codeToName.
        this.nameToChar[StringDecoder2.GetString(1580596720)] = new System.Nullable<char>('ϒ');
        this.nameToCode[StringDecoder2.GetString(1580596720)] = new System.Nullable<int>(161);
        this.codeToName[161] = StringDecoder2.GetString(1580596720);

        
        // Xi at 88. Together with the capitals above, it fills most of 65 to 90; 74 and 86 are
        // left for the theta variant and final sigma.
        this.charToName[new System.Nullable<char>('Ξ')] = StringDecoder2.GetString(1580593682);
        this.nameToChar[StringDecoder2.GetString(1580593682)] = new System.Nullable<char>('Ξ');
        this.nameToCode[StringDecoder2.GetString(1580593682)] = new System.Nullable<int>(88);
        this.codeToName[88] = StringDecoder2.GetString(1580593682);

        
        // Zeta closes the capital range at 90, the value of Latin 'Z'. Lowercase zeta is the last
        // entry the constructor adds, at 122.
        this.charToName[new System.Nullable<char>('Ζ')] = StringDecoder2.GetString(1580593727);
        this.nameToChar[StringDecoder2.GetString(1580593727)] = new System.Nullable<char>('Ζ');
        this.nameToCode[StringDecoder2.GetString(1580593727)] = new System.Nullable<int>(90);
        this.codeToName[90] = StringDecoder2.GetString(1580593727);

        
        // Alef at 192, the lowest of the 192 to 195 group of letter-like symbols.
        this.charToName[new System.Nullable<char>('ℵ')] = StringDecoder2.GetString(1580597111);
        this.nameToChar[StringDecoder2.GetString(1580597111)] = new System.Nullable<char>('ℵ');
        this.nameToCode[StringDecoder2.GetString(1580597111)] = new System.Nullable<int>(192);
        this.codeToName[192] = StringDecoder2.GetString(1580597111);

        
        // Lowercase alpha starts the lowercase Greek run at 97, 32 above capital alpha's 65.
        this.charToName[new System.Nullable<char>('α')] = StringDecoder2.GetString(1580593916);
        this.nameToChar[StringDecoder2.GetString(1580593916)] = new System.Nullable<char>('α');
        this.nameToCode[StringDecoder2.GetString(1580593916)] = new System.Nullable<int>(97);
        this.codeToName[97] = StringDecoder2.GetString(1580593916);

        
        // The ampersand keeps its own value as its code, 38. NameForCode('&') and NameForCode(38)
        // therefore return the same name, and a plain cast would give the right code for this
        // character.
        this.charToName[new System.Nullable<char>('&')] = StringDecoder2.GetString(1580579418);
        this.nameToChar[StringDecoder2.GetString(1580579418)] = new System.Nullable<char>('&');
        this.nameToCode[StringDecoder2.GetString(1580579418)] = new System.Nullable<int>(38);
        this.codeToName[38] = StringDecoder2.GetString(1580579418);

        
        // The angle sign goes to 208, among the operator codes in the 200s.
        this.charToName[new System.Nullable<char>('∠')] = StringDecoder2.GetString(1580596740);
        this.nameToChar[StringDecoder2.GetString(1580596740)] = new System.Nullable<char>('∠');
        this.nameToCode[StringDecoder2.GetString(1580596740)] = new System.Nullable<int>(208);
        this.codeToName[208] = StringDecoder2.GetString(1580596740);

        
        // The left angle bracket (U+2329) is placed at 225. Its right partner at 241 is sixteen
        // codes away, so paired brackets do not sit on adjacent codes.
        this.charToName[new System.Nullable<char>('〈')] = StringDecoder2.GetString(1580595476);
        this.nameToChar[StringDecoder2.GetString(1580595476)] = new System.Nullable<char>('〈');
        this.nameToCode[StringDecoder2.GetString(1580595476)] = new System.Nullable<int>(225);
        this.codeToName[225] = StringDecoder2.GetString(1580595476);

        
        // Right angle bracket at 241. Its key is U+232A, not the ASCII '>' that owns code 62.
        this.charToName[new System.Nullable<char>('〉')] = StringDecoder2.GetString(1580595238);
        this.nameToChar[StringDecoder2.GetString(1580595238)] = new System.Nullable<char>('〉');
        this.nameToCode[StringDecoder2.GetString(1580595238)] = new System.Nullable<int>(241);
        this.codeToName[241] = StringDecoder2.GetString(1580595238);

        
        // Almost-equal at 187, next to the identical-to sign at 186 and the not-equal sign at 185.
        this.charToName[new System.Nullable<char>('≈')] = StringDecoder2.GetString(1580596387);
        this.nameToChar[StringDecoder2.GetString(1580596387)] = new System.Nullable<char>('≈');
        this.nameToCode[StringDecoder2.GetString(1580596387)] = new System.Nullable<int>(187);
        this.codeToName[187] = StringDecoder2.GetString(1580596387);

        
        // The single-line arrows occupy 171 to 175: left-right here, then left 172, up 173, right
        // 174 and down 175.
        this.charToName[new System.Nullable<char>('↔')] = StringDecoder2.GetString(1580596324);
        this.nameToChar[StringDecoder2.GetString(1580596324)] = new System.Nullable<char>('↔');
        this.nameToCode[StringDecoder2.GetString(1580596324)] = new System.Nullable<int>(171);
        this.codeToName[171] = StringDecoder2.GetString(1580596324);

        
        // The double-line arrows occupy 219 to 223, with left-right at 219 and the four directions
        // after it.
        this.charToName[new System.Nullable<char>('⇔')] = StringDecoder2.GetString(1580596896);
        this.nameToChar[StringDecoder2.GetString(1580596896)] = new System.Nullable<char>('⇔');
        this.nameToCode[StringDecoder2.GetString(1580596896)] = new System.Nullable<int>(219);
        this.codeToName[219] = StringDecoder2.GetString(1580596896);

        
        // Double down arrow at 223, the top of the double-arrow run.
        this.charToName[new System.Nullable<char>('⇓')] = StringDecoder2.GetString(1580595573);
        this.nameToChar[StringDecoder2.GetString(1580595573)] = new System.Nullable<char>('⇓');
        this.nameToCode[StringDecoder2.GetString(1580595573)] = new System.Nullable<int>(223);
        this.codeToName[223] = StringDecoder2.GetString(1580595573);

        
        // Double left arrow at 220.
        this.charToName[new System.Nullable<char>('⇐')] = StringDecoder2.GetString(1580595533);
        this.nameToChar[StringDecoder2.GetString(1580595533)] = new System.Nullable<char>('⇐');
        this.nameToCode[StringDecoder2.GetString(1580595533)] = new System.Nullable<int>(220);
        this.codeToName[220] = StringDecoder2.GetString(1580595533);

        
        // Double right arrow at 222.
        this.charToName[new System.Nullable<char>('⇒')] = StringDecoder2.GetString(1580595561);
        this.nameToChar[StringDecoder2.GetString(1580595561)] = new System.Nullable<char>('⇒');
        this.nameToCode[StringDecoder2.GetString(1580595561)] = new System.Nullable<int>(222);
        this.codeToName[222] = StringDecoder2.GetString(1580595561);

        
        // Double up arrow at 221.
        this.charToName[new System.Nullable<char>('⇑')] = StringDecoder2.GetString(1580595550);
        this.nameToChar[StringDecoder2.GetString(1580595550)] = new System.Nullable<char>('⇑');
        this.nameToCode[StringDecoder2.GetString(1580595550)] = new System.Nullable<int>(221);
        this.codeToName[221] = StringDecoder2.GetString(1580595550);

        
        // Single down arrow at 175. Code 176 goes to the degree sign.
        this.charToName[new System.Nullable<char>('↓')] = StringDecoder2.GetString(1580596261);
        this.nameToChar[StringDecoder2.GetString(1580596261)] = new System.Nullable<char>('↓');
        this.nameToCode[StringDecoder2.GetString(1580596261)] = new System.Nullable<int>(175);
        this.codeToName[175] = StringDecoder2.GetString(1580596261);

        
        // U+F8E7 is a private-use character, so a lookup by character succeeds only when the
        // caller passes exactly this value. A visually similar standard character is not a key and
        // throws.
        this.charToName[new System.Nullable<char>('\uF8E7')] = StringDecoder2.GetString(1580597087);
        this.nameToChar[StringDecoder2.GetString(1580597087)] = new System.Nullable<char>('\uF8E7');
        this.nameToCode[StringDecoder2.GetString(1580597087)] = new System.Nullable<int>(190);
        this.codeToName[190] = StringDecoder2.GetString(1580597087);

        
        // Single left arrow at 172.
        this.charToName[new System.Nullable<char>('←')] = StringDecoder2.GetString(1580596340);
        this.nameToChar[StringDecoder2.GetString(1580596340)] = new System.Nullable<char>('←');
        this.nameToCode[StringDecoder2.GetString(1580596340)] = new System.Nullable<int>(172);
        this.codeToName[172] = StringDecoder2.GetString(1580596340);

        
        // Single right arrow at 174.
        this.charToName[new System.Nullable<char>('→')] = StringDecoder2.GetString(1580596250);
        this.nameToChar[StringDecoder2.GetString(1580596250)] = new System.Nullable<char>('→');
        this.nameToCode[StringDecoder2.GetString(1580596250)] = new System.Nullable<int>(174);
        this.codeToName[174] = StringDecoder2.GetString(1580596250);

        
        // Single up arrow at 173. The four single arrows are registered out of code order, and the
        // result is the same.
        this.charToName[new System.Nullable<char>('↑')] = StringDecoder2.GetString(1580596228);
        this.nameToChar[StringDecoder2.GetString(1580596228)] = new System.Nullable<char>('↑');
        this.nameToCode[StringDecoder2.GetString(1580596228)] = new System.Nullable<int>(173);
        this.codeToName[173] = StringDecoder2.GetString(1580596228);

        
        // Code 189 uses U+F8E6. The character U+F8E8 belongs to code 226 further down, so each
        // of the two has its own key in charToName.
        this.charToName[new System.Nullable<char>('\uF8E6')] = StringDecoder2.GetString(1580597069);
        this.nameToChar[StringDecoder2.GetString(1580597069)] = new System.Nullable<char>('\uF8E6');
        this.nameToCode[StringDecoder2.GetString(1580597069)] = new System.Nullable<int>(189);
        this.codeToName[189] = StringDecoder2.GetString(1580597069);

        
        // The key is the asterisk operator U+2217, not ASCII '*', although the code is 42, the
        // value of '*'. NameForCode(new char?('*')) throws KeyNotFoundException.
        this.charToName[new System.Nullable<char>('∗')] = StringDecoder2.GetString(1580594041);
        this.nameToChar[StringDecoder2.GetString(1580594041)] = new System.Nullable<char>('∗');
        this.nameToCode[StringDecoder2.GetString(1580594041)] = new System.Nullable<int>(42);
        this.codeToName[42] = StringDecoder2.GetString(1580594041);

        
        // The vertical bar keeps its own value, 124, as its code.
        this.charToName[new System.Nullable<char>('|')] = StringDecoder2.GetString(1580672223);
        this.nameToChar[StringDecoder2.GetString(1580672223)] = new System.Nullable<char>('|');
        this.nameToCode[StringDecoder2.GetString(1580672223)] = new System.Nullable<int>(124);
        this.codeToName[124] = StringDecoder2.GetString(1580672223);

        
        // Lowercase beta at 98.
        this.charToName[new System.Nullable<char>('β')] = StringDecoder2.GetString(1580593904);
        this.nameToChar[StringDecoder2.GetString(1580593904)] = new System.Nullable<char>('β');
        this.nameToCode[StringDecoder2.GetString(1580593904)] = new System.Nullable<int>(98);
        this.codeToName[98] = StringDecoder2.GetString(1580593904);

        
        // The left brace keeps its own value, 123. The right brace below keeps 125, and the bar
        // between them holds 124.
        this.charToName[new System.Nullable<char>('{')] = StringDecoder2.GetString(1580565723);
        this.nameToChar[StringDecoder2.GetString(1580565723)] = new System.Nullable<char>('{');
        this.nameToCode[StringDecoder2.GetString(1580565723)] = new System.Nullable<int>(123);
        this.codeToName[123] = StringDecoder2.GetString(1580565723);

        
        this.charToName[new System.Nullable<char>('}')] = StringDecoder2.GetString(1580565739);
        this.nameToChar[StringDecoder2.GetString(1580565739)] = new System.Nullable<char>('}');
        this.nameToCode[StringDecoder2.GetString(1580565739)] = new System.Nullable<int>(125);
        this.codeToName[125] = StringDecoder2.GetString(1580565739);

        
        // Private-use U+F8F1 to U+F8F3 take codes 236 to 238. U+F8F4 takes 239, but U+F8F5 jumps
        // to 244, so no single offset turns these characters into codes. Each must stay listed.
        this.charToName[new System.Nullable<char>('\uF8F1')] = StringDecoder2.GetString(1580595307);
        this.nameToChar[StringDecoder2.GetString(1580595307)] = new System.Nullable<char>('\uF8F1');
        this.nameToCode[StringDecoder2.GetString(1580595307)] = new System.Nullable<int>(236);
        this.codeToName[236] = StringDecoder2.GetString(1580595307);

        
        // U+F8F2 at 237.
        this.charToName[new System.Nullable<char>('\uF8F2')] = StringDecoder2.GetString(1580595317);
        this.nameToChar[StringDecoder2.GetString(1580595317)] = new System.Nullable<char>('\uF8F2');
        this.nameToCode[StringDecoder2.GetString(1580595317)] = new System.Nullable<int>(237);
        this.codeToName[237] = StringDecoder2.GetString(1580595317);

        
        // U+F8F3 at 238.
        this.charToName[new System.Nullable<char>('\uF8F3')] = StringDecoder2.GetString(1580595206);
        this.nameToChar[StringDecoder2.GetString(1580595206)] = new System.Nullable<char>('\uF8F3');
        this.nameToCode[StringDecoder2.GetString(1580595206)] = new System.Nullable<int>(238);
        this.codeToName[238] = StringDecoder2.GetString(1580595206);

        
        // Private-use U+F8FC to U+F8FE take the top codes 252 to 254. No entry uses 255, so
        // NameForCode(255) returns null.
        this.charToName[new System.Nullable<char>('\uF8FC')] = StringDecoder2.GetString(1580596091);
        this.nameToChar[StringDecoder2.GetString(1580596091)] = new System.Nullable<char>('\uF8FC');
        this.nameToCode[StringDecoder2.GetString(1580596091)] = new System.Nullable<int>(252);
        this.codeToName[252] = StringDecoder2.GetString(1580596091);

        
        // U+F8FD at 253.
        this.charToName[new System.Nullable<char>('\uF8FD')] = StringDecoder2.GetString(1580595972);
        this.nameToChar[StringDecoder2.GetString(1580595972)] = new System.Nullable<char>('\uF8FD');
        this.nameToCode[StringDecoder2.GetString(1580595972)] = new System.Nullable<int>(253);
        this.codeToName[253] = StringDecoder2.GetString(1580595972);

        
        // U+F8FE at 254, the highest code any entry here writes.
        this.charToName[new System.Nullable<char>('\uF8FE')] = StringDecoder2.GetString(1580595984);
        this.nameToChar[StringDecoder2.GetString(1580595984)] = new System.Nullable<char>('\uF8FE');
        this.nameToCode[StringDecoder2.GetString(1580595984)] = new System.Nullable<int>(254);
        this.codeToName[254] = StringDecoder2.GetString(1580595984);

        
        // U+F8F4 is registered after the 252 to 254 group but belongs to 239, right after 236 to
        // 238.
        this.charToName[new System.Nullable<char>('\uF8F4')] = StringDecoder2.GetString(1580595216);
        this.nameToChar[StringDecoder2.GetString(1580595216)] = new System.Nullable<char>('\uF8F4');
        this.nameToCode[StringDecoder2.GetString(1580595216)] = new System.Nullable<int>(239);
        this.codeToName[239] = StringDecoder2.GetString(1580595216);

        
        // The left bracket keeps its own value, 91. Code 92, which ASCII would give to the
        // backslash, goes to the therefore sign.
        this.charToName[new System.Nullable<char>('[')] = StringDecoder2.GetString(1580565938);
        this.nameToChar[StringDecoder2.GetString(1580565938)] = new System.Nullable<char>('[');
        this.nameToCode[StringDecoder2.GetString(1580565938)] = new System.Nullable<int>(91);
        this.codeToName[91] = StringDecoder2.GetString(1580565938);

        
        // The right bracket keeps its own value, 93.
        this.charToName[new System.Nullable<char>(']')] = StringDecoder2.GetString(1580565612);
        this.nameToChar[StringDecoder2.GetString(1580565612)] = new System.Nullable<char>(']');
        this.nameToCode[StringDecoder2.GetString(1580565612)] = new System.Nullable<int>(93);
        this.codeToName[93] = StringDecoder2.GetString(1580565612);

        
        // Private-use U+F8EE to U+F8F0 take 233 to 235, next to the 230 to 232 group added later.
        this.charToName[new System.Nullable<char>('\uF8EE')] = StringDecoder2.GetString(1580595623);
        this.nameToChar[StringDecoder2.GetString(1580595623)] = new System.Nullable<char>('\uF8EE');
        this.nameToCode[StringDecoder2.GetString(1580595623)] = new System.Nullable<int>(233);
        this.codeToName[233] = StringDecoder2.GetString(1580595623);

        
        this.charToName[new System.Nullable<char>('\uF8EF')] = StringDecoder2.GetString(1580595635);
        this.nameToChar[StringDecoder2.GetString(1580595635)] = new System.Nullable<char>('\uF8EF');
        this.nameToCode[StringDecoder2.GetString(1580595635)] = new System.Nullable<int>(234);
        this.codeToName[234] = StringDecoder2.GetString(1580595635);

        
        this.charToName[new System.Nullable<char>('\uF8F0')] = StringDecoder2.GetString(1580595295);
        this.nameToChar[StringDecoder2.GetString(1580595295)] = new System.Nullable<char>('\uF8F0');
        this.nameToCode[StringDecoder2.GetString(1580595295)] = new System.Nullable<int>(235);
        this.codeToName[235] = StringDecoder2.GetString(1580595295);

        
        // Private-use U+F8F9 to U+F8FB take 249 to 251, just below the 252 to 254 group.
        this.charToName[new System.Nullable<char>('\uF8F9')] = StringDecoder2.GetString(1580595386);
        this.nameToChar[StringDecoder2.GetString(1580595386)] = new System.Nullable<char>('\uF8F9');
        this.nameToCode[StringDecoder2.GetString(1580595386)] = new System.Nullable<int>(249);
        this.codeToName[249] = StringDecoder2.GetString(1580595386);

        
        this.charToName[new System.Nullable<char>('\uF8FA')] = StringDecoder2.GetString(1580596033);
        this.nameToChar[StringDecoder2.GetString(1580596033)] = new System.Nullable<char>('\uF8FA');
        this.nameToCode[StringDecoder2.GetString(1580596033)] = new System.Nullable<int>(250);
        this.codeToName[250] = StringDecoder2.GetString(1580596033);

        
        this.charToName[new System.Nullable<char>('\uF8FB')] = StringDecoder2.GetString(1580596076);
        this.nameToChar[StringDecoder2.GetString(1580596076)] = new System.Nullable<char>('\uF8FB');
        this.nameToCode[StringDecoder2.GetString(1580596076)] = new System.Nullable<int>(251);
        this.codeToName[251] = StringDecoder2.GetString(1580596076);

        
        // The bullet operator U+2219 is placed at 183.
        this.charToName[new System.Nullable<char>('∙')] = StringDecoder2.GetString(1580566404);
        this.nameToChar[StringDecoder2.GetString(1580566404)] = new System.Nullable<char>('∙');
        this.nameToCode[StringDecoder2.GetString(1580566404)] = new System.Nullable<int>(183);
        this.codeToName[183] = StringDecoder2.GetString(1580566404);

        
        // The carriage-return arrow at 191 finishes the 189 to 191 group of private-use and arrow
        // entries.
        this.charToName[new System.Nullable<char>('↵')] = StringDecoder2.GetString(1580597096);
        this.nameToChar[StringDecoder2.GetString(1580597096)] = new System.Nullable<char>('↵');
        this.nameToCode[StringDecoder2.GetString(1580597096)] = new System.Nullable<int>(191);
        this.codeToName[191] = StringDecoder2.GetString(1580597096);

        
        // Lowercase chi at 99, 32 above capital chi's 67.
        this.charToName[new System.Nullable<char>('χ')] = StringDecoder2.GetString(1580647822);
        this.nameToChar[StringDecoder2.GetString(1580647822)] = new System.Nullable<char>('χ');
        this.nameToCode[StringDecoder2.GetString(1580647822)] = new System.Nullable<int>(99);
        this.codeToName[99] = StringDecoder2.GetString(1580647822);

        
        // Circled times at 196 and circled plus at 197, after the letter-like symbols at 192 to
        // 195.
        this.charToName[new System.Nullable<char>('⊗')] = StringDecoder2.GetString(1580597051);
        this.nameToChar[StringDecoder2.GetString(1580597051)] = new System.Nullable<char>('⊗');
        this.nameToCode[StringDecoder2.GetString(1580597051)] = new System.Nullable<int>(196);
        this.codeToName[196] = StringDecoder2.GetString(1580597051);

        
        this.charToName[new System.Nullable<char>('⊕')] = StringDecoder2.GetString(1580597190);
        this.nameToChar[StringDecoder2.GetString(1580597190)] = new System.Nullable<char>('⊕');
        this.nameToCode[StringDecoder2.GetString(1580597190)] = new System.Nullable<int>(197);
        this.codeToName[197] = StringDecoder2.GetString(1580597190);

        
        // The four card suits take 167 to 170: club here, diamond at 168, heart at 169 and spade
        // at 170.
        this.charToName[new System.Nullable<char>('♣')] = StringDecoder2.GetString(1580596661);
        this.nameToChar[StringDecoder2.GetString(1580596661)] = new System.Nullable<char>('♣');
        this.nameToCode[StringDecoder2.GetString(1580596661)] = new System.Nullable<int>(167);
        this.codeToName[167] = StringDecoder2.GetString(1580596661);

        
        // The colon keeps its own value, 58.
        this.charToName[new System.Nullable<char>(':')] = StringDecoder2.GetString(1580565835);
        this.nameToChar[StringDecoder2.GetString(1580565835)] = new System.Nullable<char>(':');
        this.nameToCode[StringDecoder2.GetString(1580565835)] = new System.Nullable<int>(58);
        this.codeToName[58] = StringDecoder2.GetString(1580565835);

        
        // The comma keeps its own value, 44.
        this.charToName[new System.Nullable<char>(',')] = StringDecoder2.GetString(1580579390);
        this.nameToChar[StringDecoder2.GetString(1580579390)] = new System.Nullable<char>(',');
        this.nameToCode[StringDecoder2.GetString(1580579390)] = new System.Nullable<int>(44);
        this.codeToName[44] = StringDecoder2.GetString(1580579390);

        
        // Approximately-equal (U+2245) takes 64, the ASCII value of '@', and '@' itself is not a
        // key.
        this.charToName[new System.Nullable<char>('≅')] = StringDecoder2.GetString(1580593930);
        this.nameToChar[StringDecoder2.GetString(1580593930)] = new System.Nullable<char>('≅');
        this.nameToCode[StringDecoder2.GetString(1580593930)] = new System.Nullable<int>(64);
        this.codeToName[64] = StringDecoder2.GetString(1580593930);

        
        // Private-use U+F8E9 at 227, between U+F8E8 at 226 and U+F8EA at 228.
        this.charToName[new System.Nullable<char>('\uF8E9')] = StringDecoder2.GetString(1580595505);
        this.nameToChar[StringDecoder2.GetString(1580595505)] = new System.Nullable<char>('\uF8E9');
        this.nameToCode[StringDecoder2.GetString(1580595505)] = new System.Nullable<int>(227);
        this.codeToName[227] = StringDecoder2.GetString(1580595505);

        
        // Private-use U+F6D9 at 211. U+F6DA takes 210 and U+F6DB takes 212, so this small group is
        // also not in character order.
        this.charToName[new System.Nullable<char>('\uF6D9')] = StringDecoder2.GetString(1580596789);
        this.nameToChar[StringDecoder2.GetString(1580596789)] = new System.Nullable<char>('\uF6D9');
        this.nameToCode[StringDecoder2.GetString(1580596789)] = new System.Nullable<int>(211);
        this.codeToName[211] = StringDecoder2.GetString(1580596789);

        
        // The degree sign at 176, directly after the single arrows.
        this.charToName[new System.Nullable<char>('°')] = StringDecoder2.GetString(1580564480);
        this.nameToChar[StringDecoder2.GetString(1580564480)] = new System.Nullable<char>('°');
        this.nameToCode[StringDecoder2.GetString(1580564480)] = new System.Nullable<int>(176);
        this.codeToName[176] = StringDecoder2.GetString(1580564480);

        
        // Lowercase delta at 100.
        this.charToName[new System.Nullable<char>('δ')] = StringDecoder2.GetString(1580593797);
        this.nameToChar[StringDecoder2.GetString(1580593797)] = new System.Nullable<char>('δ');
        this.nameToCode[StringDecoder2.GetString(1580593797)] = new System.Nullable<int>(100);
        this.codeToName[100] = StringDecoder2.GetString(1580593797);

        
        // The diamond suit at 168.
        this.charToName[new System.Nullable<char>('♦')] = StringDecoder2.GetString(1580596302);
        this.nameToChar[StringDecoder2.GetString(1580596302)] = new System.Nullable<char>('♦');
        this.nameToCode[StringDecoder2.GetString(1580596302)] = new System.Nullable<int>(168);
        this.codeToName[168] = StringDecoder2.GetString(1580596302);

        
        // The division sign at 184. Its char value 0xF7 is unrelated to the code, so only the
        // table gives it.
        this.charToName[new System.Nullable<char>('÷')] = StringDecoder2.GetString(1580564605);
        this.nameToChar[StringDecoder2.GetString(1580564605)] = new System.Nullable<char>('÷');
        this.nameToCode[StringDecoder2.GetString(1580564605)] = new System.Nullable<int>(184);
        this.codeToName[184] = StringDecoder2.GetString(1580564605);

        
        // The dot operator U+22C5 at 215, separate from the bullet operator at 183.
        this.charToName[new System.Nullable<char>('⋅')] = StringDecoder2.GetString(1580596979);
        this.nameToChar[StringDecoder2.GetString(1580596979)] = new System.Nullable<char>('⋅');
        this.nameToCode[StringDecoder2.GetString(1580596979)] = new System.Nullable<int>(215);
        this.codeToName[215] = StringDecoder2.GetString(1580596979);

        
        // Digit '8' keeps its own value, 56. All ten digits in this constructor keep their ASCII
        // values 48 to 57.
        this.charToName[new System.Nullable<char>('8')] = StringDecoder2.GetString(1580579490);
        this.nameToChar[StringDecoder2.GetString(1580579490)] = new System.Nullable<char>('8');
        this.nameToCode[StringDecoder2.GetString(1580579490)] = new System.Nullable<int>(56);
        this.codeToName[56] = StringDecoder2.GetString(1580579490);

        
        // Element-of at 206 and not-element-of at 207, added later, sit side by side.
        this.charToName[new System.Nullable<char>('∈')] = StringDecoder2.GetString(1580596839);
        this.nameToChar[StringDecoder2.GetString(1580596839)] = new System.Nullable<char>('∈');
        this.nameToCode[StringDecoder2.GetString(1580596839)] = new System.Nullable<int>(206);
        this.codeToName[206] = StringDecoder2.GetString(1580596839);

        
        // The ellipsis at 188.
        this.charToName[new System.Nullable<char>('…')] = StringDecoder2.GetString(1580566122);
        this.nameToChar[StringDecoder2.GetString(1580566122)] = new System.Nullable<char>('…');
        this.nameToCode[StringDecoder2.GetString(1580566122)] = new System.Nullable<int>(188);
        this.codeToName[188] = StringDecoder2.GetString(1580566122);

        
        // The empty-set sign at 198, inside the 196 to 200 group of set and circle operators.
        this.charToName[new System.Nullable<char>('∅')] = StringDecoder2.GetString(1580597201);
        this.nameToChar[StringDecoder2.GetString(1580597201)] = new System.Nullable<char>('∅');
        this.nameToCode[StringDecoder2.GetString(1580597201)] = new System.Nullable<int>(198);
        this.codeToName[198] = StringDecoder2.GetString(1580597201);

        
        // Lowercase epsilon at 101.
        this.charToName[new System.Nullable<char>('ε')] = StringDecoder2.GetString(1580593817);
        this.nameToChar[StringDecoder2.GetString(1580593817)] = new System.Nullable<char>('ε');
        this.nameToCode[StringDecoder2.GetString(1580593817)] = new System.Nullable<int>(101);
        this.codeToName[101] = StringDecoder2.GetString(1580593817);

        
        // The equals sign keeps its own value, 61.
        this.charToName[new System.Nullable<char>('=')] = StringDecoder2.GetString(1580565856);
        this.nameToChar[StringDecoder2.GetString(1580565856)] = new System.Nullable<char>('=');
        this.nameToCode[StringDecoder2.GetString(1580565856)] = new System.Nullable<int>(61);
        this.codeToName[61] = StringDecoder2.GetString(1580565856);

        
        // Identical-to at 186.
        this.charToName[new System.Nullable<char>('≡')] = StringDecoder2.GetString(1580596369);
        this.nameToChar[StringDecoder2.GetString(1580596369)] = new System.Nullable<char>('≡');
        this.nameToCode[StringDecoder2.GetString(1580596369)] = new System.Nullable<int>(186);
        this.codeToName[186] = StringDecoder2.GetString(1580596369);

        
        // Lowercase eta at 104, 32 above capital eta's 72.
        this.charToName[new System.Nullable<char>('η')] = StringDecoder2.GetString(1580593827);
        this.nameToChar[StringDecoder2.GetString(1580593827)] = new System.Nullable<char>('η');
        this.nameToCode[StringDecoder2.GetString(1580593827)] = new System.Nullable<int>(104);
        this.codeToName[104] = StringDecoder2.GetString(1580593827);

        
        // The exclamation mark keeps its own value, 33, one above the space at 32, which is the
        // lowest code registered.
        this.charToName[new System.Nullable<char>('!')] = StringDecoder2.GetString(1580579714);
        this.nameToChar[StringDecoder2.GetString(1580579714)] = new System.Nullable<char>('!');
        this.nameToCode[StringDecoder2.GetString(1580579714)] = new System.Nullable<int>(33);
        this.codeToName[33] = StringDecoder2.GetString(1580579714);

        
        // There-exists (U+2203) takes 36, the ASCII value of '$'. NameForCode(36) returns this
        // name, and '$' is not a key.
        this.charToName[new System.Nullable<char>('∃')] = StringDecoder2.GetString(1580594014);
        this.nameToChar[StringDecoder2.GetString(1580594014)] = new System.Nullable<char>('∃');
        this.nameToCode[StringDecoder2.GetString(1580594014)] = new System.Nullable<int>(36);
        this.codeToName[36] = StringDecoder2.GetString(1580594014);

        
        // Digit '5' at 53.
        this.charToName[new System.Nullable<char>('5')] = StringDecoder2.GetString(1580579459);
        this.nameToChar[StringDecoder2.GetString(1580579459)] = new System.Nullable<char>('5');
        this.nameToCode[StringDecoder2.GetString(1580579459)] = new System.Nullable<int>(53);
        this.codeToName[53] = StringDecoder2.GetString(1580579459);

        
        // The florin sign U+0192 at 166.
        this.charToName[new System.Nullable<char>('ƒ')] = StringDecoder2.GetString(1580566337);
        this.nameToChar[StringDecoder2.GetString(1580566337)] = new System.Nullable<char>('ƒ');
        this.nameToCode[StringDecoder2.GetString(1580566337)] = new System.Nullable<int>(166);
        this.codeToName[166] = StringDecoder2.GetString(1580566337);

        
        // Digit '4' at 52.
        this.charToName[new System.Nullable<char>('4')] = StringDecoder2.GetString(1580579470);
        this.nameToChar[StringDecoder2.GetString(1580579470)] = new System.Nullable<char>('4');
        this.nameToCode[StringDecoder2.GetString(1580579470)] = new System.Nullable<int>(52);
        this.codeToName[52] = StringDecoder2.GetString(1580579470);

        
        // The key is the fraction slash U+2044 at code 164. ASCII '/' is a separate entry at 47,
        // so the two characters resolve to different names.
        this.charToName[new System.Nullable<char>('⁄')] = StringDecoder2.GetString(1580565694);
        this.nameToChar[StringDecoder2.GetString(1580565694)] = new System.Nullable<char>('⁄');
        this.nameToCode[StringDecoder2.GetString(1580565694)] = new System.Nullable<int>(164);
        this.codeToName[164] = StringDecoder2.GetString(1580565694);

        
        // Lowercase gamma at 103.
        this.charToName[new System.Nullable<char>('γ')] = StringDecoder2.GetString(1580593839);
        this.nameToChar[StringDecoder2.GetString(1580593839)] = new System.Nullable<char>('γ');
        this.nameToCode[StringDecoder2.GetString(1580593839)] = new System.Nullable<int>(103);
        this.codeToName[103] = StringDecoder2.GetString(1580593839);

        
        // Nabla at 209, next to the angle sign at 208.
        this.charToName[new System.Nullable<char>('∇')] = StringDecoder2.GetString(1580596760);
        this.nameToChar[StringDecoder2.GetString(1580596760)] = new System.Nullable<char>('∇');
        this.nameToCode[StringDecoder2.GetString(1580596760)] = new System.Nullable<int>(209);
        this.codeToName[209] = StringDecoder2.GetString(1580596760);

        
        // The greater-than sign keeps 62. Greater-or-equal follows at 179.
        this.charToName[new System.Nullable<char>('>')] = StringDecoder2.GetString(1580565876);
        this.nameToChar[StringDecoder2.GetString(1580565876)] = new System.Nullable<char>('>');
        this.nameToCode[StringDecoder2.GetString(1580565876)] = new System.Nullable<int>(62);
        this.codeToName[62] = StringDecoder2.GetString(1580565876);

        
        // Greater-or-equal at 179. Less-or-equal sits at 163, so the two comparison signs are not
        // paired on adjacent codes.
        this.charToName[new System.Nullable<char>('≥')] = StringDecoder2.GetString(1580596440);
        this.nameToChar[StringDecoder2.GetString(1580596440)] = new System.Nullable<char>('≥');
        this.nameToCode[StringDecoder2.GetString(1580596440)] = new System.Nullable<int>(179);
        this.codeToName[179] = StringDecoder2.GetString(1580596440);

        
        // '♥' is assigned here for code 169 and '♠' below for code 170, so each character has
        // its own entry in charToName. Both names keep their own codes in nameToCode and
        // codeToName.
        this.charToName[new System.Nullable<char>('♥')] = StringDecoder2.GetString(1580596316);
        this.nameToChar[StringDecoder2.GetString(1580596316)] = new System.Nullable<char>('♥');
        this.nameToCode[StringDecoder2.GetString(1580596316)] = new System.Nullable<int>(169);
        this.codeToName[169] = StringDecoder2.GetString(1580596316);

        
        // Infinity at 165.
        this.charToName[new System.Nullable<char>('∞')] = StringDecoder2.GetString(1580596644);
        this.nameToChar[StringDecoder2.GetString(1580596644)] = new System.Nullable<char>('∞');
        this.nameToCode[StringDecoder2.GetString(1580596644)] = new System.Nullable<int>(165);
        this.codeToName[165] = StringDecoder2.GetString(1580596644);

        
        // The integral pieces take 242 to 245: the full integral here, the top piece at 243,
        // private-use U+F8F5 at 244 and the bottom piece at 245.
        this.charToName[new System.Nullable<char>('∫')] = StringDecoder2.GetString(1580595249);
        this.nameToChar[StringDecoder2.GetString(1580595249)] = new System.Nullable<char>('∫');
        this.nameToCode[StringDecoder2.GetString(1580595249)] = new System.Nullable<int>(242);
        this.codeToName[242] = StringDecoder2.GetString(1580595249);

        
        this.charToName[new System.Nullable<char>('⌠')] = StringDecoder2.GetString(1580595398);
        this.nameToChar[StringDecoder2.GetString(1580595398)] = new System.Nullable<char>('⌠');
        this.nameToCode[StringDecoder2.GetString(1580595398)] = new System.Nullable<int>(243);
        this.codeToName[243] = StringDecoder2.GetString(1580595398);

        
        // U+F8F5 sits between the two integral pieces at 244, breaking the private-use run that
        // ended at 239.
        this.charToName[new System.Nullable<char>('\uF8F5')] = StringDecoder2.GetString(1580595409);
        this.nameToChar[StringDecoder2.GetString(1580595409)] = new System.Nullable<char>('\uF8F5');
        this.nameToCode[StringDecoder2.GetString(1580595409)] = new System.Nullable<int>(244);
        this.codeToName[244] = StringDecoder2.GetString(1580595409);

        
        // Bottom integral piece at 245. Codes 246 to 248 go to further private-use characters
        // added later.
        this.charToName[new System.Nullable<char>('⌡')] = StringDecoder2.GetString(1580595424);
        this.nameToChar[StringDecoder2.GetString(1580595424)] = new System.Nullable<char>('⌡');
        this.nameToCode[StringDecoder2.GetString(1580595424)] = new System.Nullable<int>(245);
        this.codeToName[245] = StringDecoder2.GetString(1580595424);

        
        // Intersection at 199. Union is registered near the end at 200.
        this.charToName[new System.Nullable<char>('∩')] = StringDecoder2.GetString(1580597222);
        this.nameToChar[StringDecoder2.GetString(1580597222)] = new System.Nullable<char>('∩');
        this.nameToCode[StringDecoder2.GetString(1580597222)] = new System.Nullable<int>(199);
        this.codeToName[199] = StringDecoder2.GetString(1580597222);

        
        // Lowercase iota at 105.
        this.charToName[new System.Nullable<char>('ι')] = StringDecoder2.GetString(1580593845);
        this.nameToChar[StringDecoder2.GetString(1580593845)] = new System.Nullable<char>('ι');
        this.nameToCode[StringDecoder2.GetString(1580593845)] = new System.Nullable<int>(105);
        this.codeToName[105] = StringDecoder2.GetString(1580593845);

        
        // Lowercase kappa at 107. Code 106 goes to one of the two lowercase phi forms.
        this.charToName[new System.Nullable<char>('κ')] = StringDecoder2.GetString(1580596547);
        this.nameToChar[StringDecoder2.GetString(1580596547)] = new System.Nullable<char>('κ');
        this.nameToCode[StringDecoder2.GetString(1580596547)] = new System.Nullable<int>(107);
        this.codeToName[107] = StringDecoder2.GetString(1580596547);

        
        // Lowercase lambda at 108.
        this.charToName[new System.Nullable<char>('λ')] = StringDecoder2.GetString(1580596567);
        this.nameToChar[StringDecoder2.GetString(1580596567)] = new System.Nullable<char>('λ');
        this.nameToCode[StringDecoder2.GetString(1580596567)] = new System.Nullable<int>(108);
        this.codeToName[108] = StringDecoder2.GetString(1580596567);

        
        // The less-than sign keeps its own value, 60.
        this.charToName[new System.Nullable<char>('<')] = StringDecoder2.GetString(1580565871);
        this.nameToChar[StringDecoder2.GetString(1580565871)] = new System.Nullable<char>('<');
        this.nameToCode[StringDecoder2.GetString(1580565871)] = new System.Nullable<int>(60);
        this.codeToName[60] = StringDecoder2.GetString(1580565871);

        
        // Less-or-equal at 163.
        this.charToName[new System.Nullable<char>('≤')] = StringDecoder2.GetString(1580596628);
        this.nameToChar[StringDecoder2.GetString(1580596628)] = new System.Nullable<char>('≤');
        this.nameToCode[StringDecoder2.GetString(1580596628)] = new System.Nullable<int>(163);
        this.codeToName[163] = StringDecoder2.GetString(1580596628);

        
        // Logical and at 217, not at 216 (logical not) or 218 (logical or).
        this.charToName[new System.Nullable<char>('∧')] = StringDecoder2.GetString(1580596865);
        this.nameToChar[StringDecoder2.GetString(1580596865)] = new System.Nullable<char>('∧');
        this.nameToCode[StringDecoder2.GetString(1580596865)] = new System.Nullable<int>(217);
        this.codeToName[217] = StringDecoder2.GetString(1580596865);

        
        // Logical not U+00AC at 216. Its char value 0xAC differs from the code.
        this.charToName[new System.Nullable<char>('¬')] = StringDecoder2.GetString(1580564877);
        this.nameToChar[StringDecoder2.GetString(1580564877)] = new System.Nullable<char>('¬');
        this.nameToCode[StringDecoder2.GetString(1580564877)] = new System.Nullable<int>(216);
        this.codeToName[216] = StringDecoder2.GetString(1580564877);

        
        // Logical or at 218.
        this.charToName[new System.Nullable<char>('∨')] = StringDecoder2.GetString(1580596880);
        this.nameToChar[StringDecoder2.GetString(1580596880)] = new System.Nullable<char>('∨');
        this.nameToCode[StringDecoder2.GetString(1580596880)] = new System.Nullable<int>(218);
        this.codeToName[218] = StringDecoder2.GetString(1580596880);

        
        // The lozenge at 224, just above the double arrows that end at 223.
        this.charToName[new System.Nullable<char>('◊')] = StringDecoder2.GetString(1580595462);
        this.nameToChar[StringDecoder2.GetString(1580595462)] = new System.Nullable<char>('◊');
        this.nameToCode[StringDecoder2.GetString(1580595462)] = new System.Nullable<int>(224);
        this.codeToName[224] = StringDecoder2.GetString(1580595462);

        
        // The key is the minus sign U+2212 at code 45, the ASCII value of the hyphen. The hyphen
        // '-' is not a key, so NameForCode('-') throws, and LookupChar on this name returns U+2212
        // rather than '-'.
        this.charToName[new System.Nullable<char>('−')] = StringDecoder2.GetString(1580564688);
        this.nameToChar[StringDecoder2.GetString(1580564688)] = new System.Nullable<char>('−');
        this.nameToCode[StringDecoder2.GetString(1580564688)] = new System.Nullable<int>(45);
        this.codeToName[45] = StringDecoder2.GetString(1580564688);

        
        // The prime at 162. The double prime is registered later at 178.
        this.charToName[new System.Nullable<char>('′')] = StringDecoder2.GetString(1580596609);
        this.nameToChar[StringDecoder2.GetString(1580596609)] = new System.Nullable<char>('′');
        this.nameToCode[StringDecoder2.GetString(1580596609)] = new System.Nullable<int>(162);
        this.codeToName[162] = StringDecoder2.GetString(1580596609);

        
        // Greek small mu U+03BC at 109, not the micro sign U+00B5. A caller holding U+00B5 finds
        // no key.
        this.charToName[new System.Nullable<char>('μ')] = StringDecoder2.GetString(1580564892);
        this.nameToChar[StringDecoder2.GetString(1580564892)] = new System.Nullable<char>('μ');
        this.nameToCode[StringDecoder2.GetString(1580564892)] = new System.Nullable<int>(109);
        this.codeToName[109] = StringDecoder2.GetString(1580564892);

        
        // The multiplication sign at 180.
        this.charToName[new System.Nullable<char>('×')] = StringDecoder2.GetString(1580564734);
        this.nameToChar[StringDecoder2.GetString(1580564734)] = new System.Nullable<char>('×');
        this.nameToCode[StringDecoder2.GetString(1580564734)] = new System.Nullable<int>(180);
        this.codeToName[180] = StringDecoder2.GetString(1580564734);

        
        // Digit '9' at 57, the top of the digit run.
        this.charToName[new System.Nullable<char>('9')] = StringDecoder2.GetString(1580579510);
        this.nameToChar[StringDecoder2.GetString(1580579510)] = new System.Nullable<char>('9');
        this.nameToCode[StringDecoder2.GetString(1580579510)] = new System.Nullable<int>(57);
        this.codeToName[57] = StringDecoder2.GetString(1580579510);

        
        // Not-element-of at 207.
        this.charToName[new System.Nullable<char>('∉')] = StringDecoder2.GetString(1580596853);
        this.nameToChar[StringDecoder2.GetString(1580596853)] = new System.Nullable<char>('∉');
        this.nameToCode[StringDecoder2.GetString(1580596853)] = new System.Nullable<int>(207);
        this.codeToName[207] = StringDecoder2.GetString(1580596853);

        
        // Not-equal at 185.
        this.charToName[new System.Nullable<char>('≠')] = StringDecoder2.GetString(1580596352);
        this.nameToChar[StringDecoder2.GetString(1580596352)] = new System.Nullable<char>('≠');
        this.nameToCode[StringDecoder2.GetString(1580596352)] = new System.Nullable<int>(185);
        this.codeToName[185] = StringDecoder2.GetString(1580596352);

        
        // Not-subset at 203, between superset at 201 and subset at 204.
        this.charToName[new System.Nullable<char>('⊄')] = StringDecoder2.GetString(1580597177);
        this.nameToChar[StringDecoder2.GetString(1580597177)] = new System.Nullable<char>('⊄');
        this.nameToCode[StringDecoder2.GetString(1580597177)] = new System.Nullable<int>(203);
        this.codeToName[203] = StringDecoder2.GetString(1580597177);

        
        // Lowercase nu at 110.
        this.charToName[new System.Nullable<char>('ν')] = StringDecoder2.GetString(1580596586);
        this.nameToChar[StringDecoder2.GetString(1580596586)] = new System.Nullable<char>('ν');
        this.nameToCode[StringDecoder2.GetString(1580596586)] = new System.Nullable<int>(110);
        this.codeToName[110] = StringDecoder2.GetString(1580596586);

        
        // The number sign keeps its own value, 35, between for-all at 34 and there-exists at 36.
        this.charToName[new System.Nullable<char>('#')] = StringDecoder2.GetString(1580579750);
        this.nameToChar[StringDecoder2.GetString(1580579750)] = new System.Nullable<char>('#');
        this.nameToCode[StringDecoder2.GetString(1580579750)] = new System.Nullable<int>(35);
        this.codeToName[35] = StringDecoder2.GetString(1580579750);

        
        // Lowercase omega at 119. The pi symbol variant takes 118, so omega does not share the 32
        // offset from capital omega's 87.
        this.charToName[new System.Nullable<char>('ω')] = StringDecoder2.GetString(1580596680);
        this.nameToChar[StringDecoder2.GetString(1580596680)] = new System.Nullable<char>('ω');
        this.nameToCode[StringDecoder2.GetString(1580596680)] = new System.Nullable<int>(119);
        this.codeToName[119] = StringDecoder2.GetString(1580596680);

        
        // The pi symbol variant U+03D6 at 118. It is a separate key from lowercase pi at 112.
        this.charToName[new System.Nullable<char>('ϖ')] = StringDecoder2.GetString(1580596533);
        this.nameToChar[StringDecoder2.GetString(1580596533)] = new System.Nullable<char>('ϖ');
        this.nameToCode[StringDecoder2.GetString(1580596533)] = new System.Nullable<int>(118);
        this.codeToName[118] = StringDecoder2.GetString(1580596533);

        
        // Lowercase omicron at 111.
        this.charToName[new System.Nullable<char>('ο')] = StringDecoder2.GetString(1580596605);
        this.nameToChar[StringDecoder2.GetString(1580596605)] = new System.Nullable<char>('ο');
        this.nameToCode[StringDecoder2.GetString(1580596605)] = new System.Nullable<int>(111);
        this.codeToName[111] = StringDecoder2.GetString(1580596605);

        
        // Digit '1' at 49.
        this.charToName[new System.Nullable<char>('1')] = StringDecoder2.GetString(1580579566);
        this.nameToChar[StringDecoder2.GetString(1580579566)] = new System.Nullable<char>('1');
        this.nameToCode[StringDecoder2.GetString(1580579566)] = new System.Nullable<int>(49);
        this.codeToName[49] = StringDecoder2.GetString(1580579566);

        
        // The parentheses keep their own values, 40 and 41.
        this.charToName[new System.Nullable<char>('(')] = StringDecoder2.GetString(1580579445);
        this.nameToChar[StringDecoder2.GetString(1580579445)] = new System.Nullable<char>('(');
        this.nameToCode[StringDecoder2.GetString(1580579445)] = new System.Nullable<int>(40);
        this.codeToName[40] = StringDecoder2.GetString(1580579445);

        
        this.charToName[new System.Nullable<char>(')')] = StringDecoder2.GetString(1580579333);
        this.nameToChar[StringDecoder2.GetString(1580579333)] = new System.Nullable<char>(')');
        this.nameToCode[StringDecoder2.GetString(1580579333)] = new System.Nullable<int>(41);
        this.codeToName[41] = StringDecoder2.GetString(1580579333);

        
        // Private-use U+F8EB to U+F8ED take 230 to 232.
        this.charToName[new System.Nullable<char>('\uF8EB')] = StringDecoder2.GetString(1580595705);
        this.nameToChar[StringDecoder2.GetString(1580595705)] = new System.Nullable<char>('\uF8EB');
        this.nameToCode[StringDecoder2.GetString(1580595705)] = new System.Nullable<int>(230);
        this.codeToName[230] = StringDecoder2.GetString(1580595705);

        
        this.charToName[new System.Nullable<char>('\uF8EC')] = StringDecoder2.GetString(1580595595);
        this.nameToChar[StringDecoder2.GetString(1580595595)] = new System.Nullable<char>('\uF8EC');
        this.nameToCode[StringDecoder2.GetString(1580595595)] = new System.Nullable<int>(231);
        this.codeToName[231] = StringDecoder2.GetString(1580595595);

        
        this.charToName[new System.Nullable<char>('\uF8ED')] = StringDecoder2.GetString(1580595605);
        this.nameToChar[StringDecoder2.GetString(1580595605)] = new System.Nullable<char>('\uF8ED');
        this.nameToCode[StringDecoder2.GetString(1580595605)] = new System.Nullable<int>(232);
        this.codeToName[232] = StringDecoder2.GetString(1580595605);

        
        // Private-use U+F8F6 to U+F8F8 take 246 to 248.
        this.charToName[new System.Nullable<char>('\uF8F6')] = StringDecoder2.GetString(1580595443);
        this.nameToChar[StringDecoder2.GetString(1580595443)] = new System.Nullable<char>('\uF8F6');
        this.nameToCode[StringDecoder2.GetString(1580595443)] = new System.Nullable<int>(246);
        this.codeToName[246] = StringDecoder2.GetString(1580595443);

        
        this.charToName[new System.Nullable<char>('\uF8F7')] = StringDecoder2.GetString(1580595356);
        this.nameToChar[StringDecoder2.GetString(1580595356)] = new System.Nullable<char>('\uF8F7');
        this.nameToCode[StringDecoder2.GetString(1580595356)] = new System.Nullable<int>(247);
        this.codeToName[247] = StringDecoder2.GetString(1580595356);

        
        this.charToName[new System.Nullable<char>('\uF8F8')] = StringDecoder2.GetString(1580595369);
        this.nameToChar[StringDecoder2.GetString(1580595369)] = new System.Nullable<char>('\uF8F8');
        this.nameToCode[StringDecoder2.GetString(1580595369)] = new System.Nullable<int>(248);
        this.codeToName[248] = StringDecoder2.GetString(1580595369);

        
        // Partial differential at 182.
        this.charToName[new System.Nullable<char>('∂')] = StringDecoder2.GetString(1580596470);
        this.nameToChar[StringDecoder2.GetString(1580596470)] = new System.Nullable<char>('∂');
        this.nameToCode[StringDecoder2.GetString(1580596470)] = new System.Nullable<int>(182);
        this.codeToName[182] = StringDecoder2.GetString(1580596470);

        
        // The percent sign keeps its own value, 37.
        this.charToName[new System.Nullable<char>('%')] = StringDecoder2.GetString(1580579396);
        this.nameToChar[StringDecoder2.GetString(1580579396)] = new System.Nullable<char>('%');
        this.nameToCode[StringDecoder2.GetString(1580579396)] = new System.Nullable<int>(37);
        this.codeToName[37] = StringDecoder2.GetString(1580579396);

        
        // The full stop keeps its own value, 46.
        this.charToName[new System.Nullable<char>('.')] = StringDecoder2.GetString(1580579378);
        this.nameToChar[StringDecoder2.GetString(1580579378)] = new System.Nullable<char>('.');
        this.nameToCode[StringDecoder2.GetString(1580579378)] = new System.Nullable<int>(46);
        this.codeToName[46] = StringDecoder2.GetString(1580579378);

        
        // Up tack (U+22A5) takes 94, the ASCII value of '^', and '^' is not a key.
        this.charToName[new System.Nullable<char>('⊥')] = StringDecoder2.GetString(1580593856);
        this.nameToChar[StringDecoder2.GetString(1580593856)] = new System.Nullable<char>('⊥');
        this.nameToCode[StringDecoder2.GetString(1580593856)] = new System.Nullable<int>(94);
        this.codeToName[94] = StringDecoder2.GetString(1580593856);

        
        // Two phi forms get separate entries: U+03D5 here at 102 and U+03C6 at 106 below. Each
        // char has its own key and its own code.
        this.charToName[new System.Nullable<char>('ϕ')] = StringDecoder2.GetString(1580659227);
        this.nameToChar[StringDecoder2.GetString(1580659227)] = new System.Nullable<char>('ϕ');
        this.nameToCode[StringDecoder2.GetString(1580659227)] = new System.Nullable<int>(102);
        this.codeToName[102] = StringDecoder2.GetString(1580659227);

        
        // Lowercase phi U+03C6 at 106.
        this.charToName[new System.Nullable<char>('φ')] = StringDecoder2.GetString(1580596558);
        this.nameToChar[StringDecoder2.GetString(1580596558)] = new System.Nullable<char>('φ');
        this.nameToCode[StringDecoder2.GetString(1580596558)] = new System.Nullable<int>(106);
        this.codeToName[106] = StringDecoder2.GetString(1580596558);

        
        // Lowercase pi at 112.
        this.charToName[new System.Nullable<char>('π')] = StringDecoder2.GetString(1580608891);
        this.nameToChar[StringDecoder2.GetString(1580608891)] = new System.Nullable<char>('π');
        this.nameToCode[StringDecoder2.GetString(1580608891)] = new System.Nullable<int>(112);
        this.codeToName[112] = StringDecoder2.GetString(1580608891);

        
        // The plus sign keeps its own value, 43.
        this.charToName[new System.Nullable<char>('+')] = StringDecoder2.GetString(1580579365);
        this.nameToChar[StringDecoder2.GetString(1580579365)] = new System.Nullable<char>('+');
        this.nameToCode[StringDecoder2.GetString(1580579365)] = new System.Nullable<int>(43);
        this.codeToName[43] = StringDecoder2.GetString(1580579365);

        
        // Plus-minus U+00B1 at 177. Its char value 0xB1 differs from the code by four.
        this.charToName[new System.Nullable<char>('±')] = StringDecoder2.GetString(1580596277);
        this.nameToChar[StringDecoder2.GetString(1580596277)] = new System.Nullable<char>('±');
        this.nameToCode[StringDecoder2.GetString(1580596277)] = new System.Nullable<int>(177);
        this.codeToName[177] = StringDecoder2.GetString(1580596277);

        
        // N-ary product at 213.
        this.charToName[new System.Nullable<char>('∏')] = StringDecoder2.GetString(1580596975);
        this.nameToChar[StringDecoder2.GetString(1580596975)] = new System.Nullable<char>('∏');
        this.nameToCode[StringDecoder2.GetString(1580596975)] = new System.Nullable<int>(213);
        this.codeToName[213] = StringDecoder2.GetString(1580596975);

        
        // Subset at 204 and superset at 201. Their codes are not adjacent, and not-subset at 203
        // lies between them.
        this.charToName[new System.Nullable<char>('⊂')] = StringDecoder2.GetString(1580596809);
        this.nameToChar[StringDecoder2.GetString(1580596809)] = new System.Nullable<char>('⊂');
        this.nameToCode[StringDecoder2.GetString(1580596809)] = new System.Nullable<int>(204);
        this.codeToName[204] = StringDecoder2.GetString(1580596809);

        
        this.charToName[new System.Nullable<char>('⊃')] = StringDecoder2.GetString(1580597127);
        this.nameToChar[StringDecoder2.GetString(1580597127)] = new System.Nullable<char>('⊃');
        this.nameToCode[StringDecoder2.GetString(1580597127)] = new System.Nullable<int>(201);
        this.codeToName[201] = StringDecoder2.GetString(1580597127);

        
        // Proportional-to at 181.
        this.charToName[new System.Nullable<char>('∝')] = StringDecoder2.GetString(1580596453);
        this.nameToChar[StringDecoder2.GetString(1580596453)] = new System.Nullable<char>('∝');
        this.nameToCode[StringDecoder2.GetString(1580596453)] = new System.Nullable<int>(181);
        this.codeToName[181] = StringDecoder2.GetString(1580596453);

        
        // Lowercase psi at 121.
        this.charToName[new System.Nullable<char>('ψ')] = StringDecoder2.GetString(1580596695);
        this.nameToChar[StringDecoder2.GetString(1580596695)] = new System.Nullable<char>('ψ');
        this.nameToCode[StringDecoder2.GetString(1580596695)] = new System.Nullable<int>(121);
        this.codeToName[121] = StringDecoder2.GetString(1580596695);

        
        // The question mark keeps its own value, 63.
        this.charToName[new System.Nullable<char>('?')] = StringDecoder2.GetString(1580565770);
        this.nameToChar[StringDecoder2.GetString(1580565770)] = new System.Nullable<char>('?');
        this.nameToCode[StringDecoder2.GetString(1580565770)] = new System.Nullable<int>(63);
        this.codeToName[63] = StringDecoder2.GetString(1580565770);

        
        // Square root at 214.
        this.charToName[new System.Nullable<char>('√')] = StringDecoder2.GetString(1580596989);
        this.nameToChar[StringDecoder2.GetString(1580596989)] = new System.Nullable<char>('√');
        this.nameToCode[StringDecoder2.GetString(1580596989)] = new System.Nullable<int>(214);
        this.codeToName[214] = StringDecoder2.GetString(1580596989);

        
        // Private-use U+F8E5 at 96, the only private-use entry below 189.
        this.charToName[new System.Nullable<char>('\uF8E5')] = StringDecoder2.GetString(1580593900);
        this.nameToChar[StringDecoder2.GetString(1580593900)] = new System.Nullable<char>('\uF8E5');
        this.nameToCode[StringDecoder2.GetString(1580593900)] = new System.Nullable<int>(96);
        this.codeToName[96] = StringDecoder2.GetString(1580593900);

        
        // Subset-or-equal at 205 and superset-or-equal at 202.
        this.charToName[new System.Nullable<char>('⊆')] = StringDecoder2.GetString(1580596826);
        this.nameToChar[StringDecoder2.GetString(1580596826)] = new System.Nullable<char>('⊆');
        this.nameToCode[StringDecoder2.GetString(1580596826)] = new System.Nullable<int>(205);
        this.codeToName[205] = StringDecoder2.GetString(1580596826);

        
        this.charToName[new System.Nullable<char>('⊇')] = StringDecoder2.GetString(1580597138);
        this.nameToChar[StringDecoder2.GetString(1580597138)] = new System.Nullable<char>('⊇');
        this.nameToCode[StringDecoder2.GetString(1580597138)] = new System.Nullable<int>(202);
        this.codeToName[202] = StringDecoder2.GetString(1580597138);

        
        // This is the only assignment of U+F8E8, for code 226, so that character resolves to
        // this name.
        this.charToName[new System.Nullable<char>('\uF8E8')] = StringDecoder2.GetString(1580595492);
        this.nameToChar[StringDecoder2.GetString(1580595492)] = new System.Nullable<char>('\uF8E8');
        this.nameToCode[StringDecoder2.GetString(1580595492)] = new System.Nullable<int>(226);
        this.codeToName[226] = StringDecoder2.GetString(1580595492);

        
        // Private-use U+F6DA at 210.
        this.charToName[new System.Nullable<char>('\uF6DA')] = StringDecoder2.GetString(1580596777);
        this.nameToChar[StringDecoder2.GetString(1580596777)] = new System.Nullable<char>('\uF6DA');
        this.nameToCode[StringDecoder2.GetString(1580596777)] = new System.Nullable<int>(210);
        this.codeToName[210] = StringDecoder2.GetString(1580596777);

        
        // Lowercase rho at 114.
        this.charToName[new System.Nullable<char>('ρ')] = StringDecoder2.GetString(1580596487);
        this.nameToChar[StringDecoder2.GetString(1580596487)] = new System.Nullable<char>('ρ');
        this.nameToCode[StringDecoder2.GetString(1580596487)] = new System.Nullable<int>(114);
        this.codeToName[114] = StringDecoder2.GetString(1580596487);

        
        // Double prime at 178.
        this.charToName[new System.Nullable<char>('″')] = StringDecoder2.GetString(1580596421);
        this.nameToChar[StringDecoder2.GetString(1580596421)] = new System.Nullable<char>('″');
        this.nameToCode[StringDecoder2.GetString(1580596421)] = new System.Nullable<int>(178);
        this.codeToName[178] = StringDecoder2.GetString(1580596421);

        
        // The semicolon keeps its own value, 59.
        this.charToName[new System.Nullable<char>(';')] = StringDecoder2.GetString(1580565855);
        this.nameToChar[StringDecoder2.GetString(1580565855)] = new System.Nullable<char>(';');
        this.nameToCode[StringDecoder2.GetString(1580565855)] = new System.Nullable<int>(59);
        this.codeToName[59] = StringDecoder2.GetString(1580565855);

        
        // Digit '7' at 55.
        this.charToName[new System.Nullable<char>('7')] = StringDecoder2.GetString(1580579502);
        this.nameToChar[StringDecoder2.GetString(1580579502)] = new System.Nullable<char>('7');
        this.nameToCode[StringDecoder2.GetString(1580579502)] = new System.Nullable<int>(55);
        this.codeToName[55] = StringDecoder2.GetString(1580579502);

        
        // Lowercase sigma at 115.
        this.charToName[new System.Nullable<char>('σ')] = StringDecoder2.GetString(1580596505);
        this.nameToChar[StringDecoder2.GetString(1580596505)] = new System.Nullable<char>('σ');
        this.nameToCode[StringDecoder2.GetString(1580596505)] = new System.Nullable<int>(115);
        this.codeToName[115] = StringDecoder2.GetString(1580596505);

        
        // Final sigma U+03C2 at 86. It fills the slot between capital upsilon's 85 and capital
        // omega's 87.
        this.charToName[new System.Nullable<char>('ς')] = StringDecoder2.GetString(1580593675);
        this.nameToChar[StringDecoder2.GetString(1580593675)] = new System.Nullable<char>('ς');
        this.nameToCode[StringDecoder2.GetString(1580593675)] = new System.Nullable<int>(86);
        this.codeToName[86] = StringDecoder2.GetString(1580593675);

        
        // The key is the tilde operator U+223C at code 126, the ASCII value of '~'. A plain '~' is
        // not a key.
        this.charToName[new System.Nullable<char>('∼')] = StringDecoder2.GetString(1580596706);
        this.nameToChar[StringDecoder2.GetString(1580596706)] = new System.Nullable<char>('∼');
        this.nameToCode[StringDecoder2.GetString(1580596706)] = new System.Nullable<int>(126);
        this.codeToName[126] = StringDecoder2.GetString(1580596706);

        
        // Digit '6' at 54.
        this.charToName[new System.Nullable<char>('6')] = StringDecoder2.GetString(1580579476);
        this.nameToChar[StringDecoder2.GetString(1580579476)] = new System.Nullable<char>('6');
        this.nameToCode[StringDecoder2.GetString(1580579476)] = new System.Nullable<int>(54);
        this.codeToName[54] = StringDecoder2.GetString(1580579476);

        
        // The slash keeps its own value, 47. The fraction slash above uses 164.
        this.charToName[new System.Nullable<char>('/')] = StringDecoder2.GetString(1580579521);
        this.nameToChar[StringDecoder2.GetString(1580579521)] = new System.Nullable<char>('/');
        this.nameToCode[StringDecoder2.GetString(1580579521)] = new System.Nullable<int>(47);
        this.codeToName[47] = StringDecoder2.GetString(1580579521);

        
        // The space keeps its own value, 32, the lowest code any block writes. NameForCode with
        // any code from 1 to 31 returns null.
        this.charToName[new System.Nullable<char>(' ')] = StringDecoder2.GetString(1580719199);
        this.nameToChar[StringDecoder2.GetString(1580719199)] = new System.Nullable<char>(' ');
        this.nameToCode[StringDecoder2.GetString(1580719199)] = new System.Nullable<int>(32);
        this.codeToName[32] = StringDecoder2.GetString(1580719199);

        
        // This '♠' entry, for code 170, is the only one that determines charToName's value
        // for '♠'.
        this.charToName[new System.Nullable<char>('♠')] = StringDecoder2.GetString(1580596304);
        this.nameToChar[StringDecoder2.GetString(1580596304)] = new System.Nullable<char>('♠');
        this.nameToCode[StringDecoder2.GetString(1580596304)] = new System.Nullable<int>(170);
        this.codeToName[170] = StringDecoder2.GetString(1580596304);

        
        // Contains-as-member (U+220B) takes 39, the ASCII value of the apostrophe.
        this.charToName[new System.Nullable<char>('∋')] = StringDecoder2.GetString(1580594024);
        this.nameToChar[StringDecoder2.GetString(1580594024)] = new System.Nullable<char>('∋');
        this.nameToCode[StringDecoder2.GetString(1580594024)] = new System.Nullable<int>(39);
        this.codeToName[39] = StringDecoder2.GetString(1580594024);

        
        // N-ary summation at 229.
        this.charToName[new System.Nullable<char>('∑')] = StringDecoder2.GetString(1580595689);
        this.nameToChar[StringDecoder2.GetString(1580595689)] = new System.Nullable<char>('∑');
        this.nameToCode[StringDecoder2.GetString(1580595689)] = new System.Nullable<int>(229);
        this.codeToName[229] = StringDecoder2.GetString(1580595689);

        
        // Lowercase tau at 116.
        this.charToName[new System.Nullable<char>('τ')] = StringDecoder2.GetString(1580596525);
        this.nameToChar[StringDecoder2.GetString(1580596525)] = new System.Nullable<char>('τ');
        this.nameToCode[StringDecoder2.GetString(1580596525)] = new System.Nullable<int>(116);
        this.codeToName[116] = StringDecoder2.GetString(1580596525);

        
        // Therefore (U+2234) takes 92, the ASCII value of the backslash. NameForCode(92) returns
        // this name.
        this.charToName[new System.Nullable<char>('∴')] = StringDecoder2.GetString(1580593712);
        this.nameToChar[StringDecoder2.GetString(1580593712)] = new System.Nullable<char>('∴');
        this.nameToCode[StringDecoder2.GetString(1580593712)] = new System.Nullable<int>(92);
        this.codeToName[92] = StringDecoder2.GetString(1580593712);

        
        // Lowercase theta at 113.
        this.charToName[new System.Nullable<char>('θ')] = StringDecoder2.GetString(1580596595);
        this.nameToChar[StringDecoder2.GetString(1580596595)] = new System.Nullable<char>('θ');
        this.nameToCode[StringDecoder2.GetString(1580596595)] = new System.Nullable<int>(113);
        this.codeToName[113] = StringDecoder2.GetString(1580596595);

        
        // The theta symbol variant U+03D1 takes 74, the slot left open among the capitals.
        this.charToName[new System.Nullable<char>('ϑ')] = StringDecoder2.GetString(1580594160);
        this.nameToChar[StringDecoder2.GetString(1580594160)] = new System.Nullable<char>('ϑ');
        this.nameToCode[StringDecoder2.GetString(1580594160)] = new System.Nullable<int>(74);
        this.codeToName[74] = StringDecoder2.GetString(1580594160);

        
        // Digit '3' at 51.
        this.charToName[new System.Nullable<char>('3')] = StringDecoder2.GetString(1580579578);
        this.nameToChar[StringDecoder2.GetString(1580579578)] = new System.Nullable<char>('3');
        this.nameToCode[StringDecoder2.GetString(1580579578)] = new System.Nullable<int>(51);
        this.codeToName[51] = StringDecoder2.GetString(1580579578);

        
        // Private-use U+F8EA at 228, next to U+F8E9 at 227.
        this.charToName[new System.Nullable<char>('\uF8EA')] = StringDecoder2.GetString(1580595677);
        this.nameToChar[StringDecoder2.GetString(1580595677)] = new System.Nullable<char>('\uF8EA');
        this.nameToCode[StringDecoder2.GetString(1580595677)] = new System.Nullable<int>(228);
        this.codeToName[228] = StringDecoder2.GetString(1580595677);

        
        // Private-use U+F6DB at 212.
        this.charToName[new System.Nullable<char>('\uF6DB')] = StringDecoder2.GetString(1580596928);
        this.nameToChar[StringDecoder2.GetString(1580596928)] = new System.Nullable<char>('\uF6DB');
        this.nameToCode[StringDecoder2.GetString(1580596928)] = new System.Nullable<int>(212);
        this.codeToName[212] = StringDecoder2.GetString(1580596928);

        
        // Digit '2' at 50.
        this.charToName[new System.Nullable<char>('2')] = StringDecoder2.GetString(1580579552);
        this.nameToChar[StringDecoder2.GetString(1580579552)] = new System.Nullable<char>('2');
        this.nameToCode[StringDecoder2.GetString(1580579552)] = new System.Nullable<int>(50);
        this.codeToName[50] = StringDecoder2.GetString(1580579552);

        
        // The underscore keeps its own value, 95.
        this.charToName[new System.Nullable<char>('_')] = StringDecoder2.GetString(1580671735);
        this.nameToChar[StringDecoder2.GetString(1580671735)] = new System.Nullable<char>('_');
        this.nameToCode[StringDecoder2.GetString(1580671735)] = new System.Nullable<int>(95);
        this.codeToName[95] = StringDecoder2.GetString(1580671735);

        
        // Union at 200.
        this.charToName[new System.Nullable<char>('∪')] = StringDecoder2.GetString(1580597235);
        this.nameToChar[StringDecoder2.GetString(1580597235)] = new System.Nullable<char>('∪');
        this.nameToCode[StringDecoder2.GetString(1580597235)] = new System.Nullable<int>(200);
        this.codeToName[200] = StringDecoder2.GetString(1580597235);

        
        // For-all (U+2200) takes 34, the ASCII value of the double quote.
        this.charToName[new System.Nullable<char>('∀')] = StringDecoder2.GetString(1580593998);
        this.nameToChar[StringDecoder2.GetString(1580593998)] = new System.Nullable<char>('∀');
        this.nameToCode[StringDecoder2.GetString(1580593998)] = new System.Nullable<int>(34);
        this.codeToName[34] = StringDecoder2.GetString(1580593998);

        
        // Lowercase upsilon at 117.
        this.charToName[new System.Nullable<char>('υ')] = StringDecoder2.GetString(1580596519);
        this.nameToChar[StringDecoder2.GetString(1580596519)] = new System.Nullable<char>('υ');
        this.nameToCode[StringDecoder2.GetString(1580596519)] = new System.Nullable<int>(117);
        this.codeToName[117] = StringDecoder2.GetString(1580596519);

        
        // The script capital P at 195.
        this.charToName[new System.Nullable<char>('℘')] = StringDecoder2.GetString(1580597033);
        this.nameToChar[StringDecoder2.GetString(1580597033)] = new System.Nullable<char>('℘');
        this.nameToCode[StringDecoder2.GetString(1580597033)] = new System.Nullable<int>(195);
        this.codeToName[195] = StringDecoder2.GetString(1580597033);

        
        // Lowercase xi at 120.
        this.charToName[new System.Nullable<char>('ξ')] = StringDecoder2.GetString(1580596700);
        this.nameToChar[StringDecoder2.GetString(1580596700)] = new System.Nullable<char>('ξ');
        this.nameToCode[StringDecoder2.GetString(1580596700)] = new System.Nullable<int>(120);
        this.codeToName[120] = StringDecoder2.GetString(1580596700);

        
        // Digit '0' at 48, the bottom of the digit run.
        this.charToName[new System.Nullable<char>('0')] = StringDecoder2.GetString(1580579541);
        this.nameToChar[StringDecoder2.GetString(1580579541)] = new System.Nullable<char>('0');
        this.nameToCode[StringDecoder2.GetString(1580579541)] = new System.Nullable<int>(48);
        this.codeToName[48] = StringDecoder2.GetString(1580579541);

        
        // Lowercase zeta at 122 is the last entry. Once it is written, all four tables are
        // complete, and every lookup after construction reads this final state.
        this.charToName[new System.Nullable<char>('ζ')] = StringDecoder2.GetString(1580596713);
        this.nameToChar[StringDecoder2.GetString(1580596713)] = new System.Nullable<char>('ζ');
        this.nameToCode[StringDecoder2.GetString(1580596713)] = new System.Nullable<int>(122);
        this.codeToName[122] = StringDecoder2.GetString(1580596713);
    }

    
    /// <summary>
    /// Looks the character up with the Dictionary indexer and has no fallback. A character with no
    /// entry throws KeyNotFoundException, and a null argument throws ArgumentNullException, so
    /// unlike the int overload this one never returns null. Example: U+0391 returns the name stored
    /// with code 65, while Latin 'A' throws.
    /// </summary>
    public override string NameForCode(System.Nullable<char> a)
    {
        // The name is returned as stored. GetGlyphPrefix is not applied here, so any prefixing is
        // left to the caller.
        string b = charToName[a];
        return b;
    }

    
    /// <summary>
    /// Maps a code to its name through codeToName. Code 0 short-circuits to null. Codes 1 to 255
    /// read the array and return null for slots no entry filled. A negative code, or one of 256 or
    /// more, falls outside the array and throws IndexOutOfRangeException.
    /// </summary>
    public override string NameForCode(int a)
    {
        // No entry writes slot 0, so the array would also give null there. The test only answers
        // code 0 without reading the array.
        bool b = a != 0;
        string c;
        if (b)
        {
            // Example: a = 65 returns the name set with Greek capital alpha, a = 10 returns null,
            // and a = 300 throws.
            c = this.codeToName[a];
        }
        else
        {
            c = null;
        }
        return c;
    }

    
    /// <summary>
    /// Returns the code stored for a name, or -1 when the name is absent. Lookup is exact and
    /// case-sensitive, since the Dictionary uses default string comparison. A null name makes
    /// ContainsKey throw ArgumentNullException. Example: the name registered with '∀' returns 34.
    /// </summary>
    public override int LookupCode(string a)
    {
        bool b = !this.nameToCode.ContainsKey(a);
        int c;
        if (b)
        {
            // -1 lies outside the 0 to 255 range that codeToName can index, so callers can tell it
            // apart from any stored code.
            c = -1;
        }
        else
        {
            // Every stored value was built with a number, so .Value does not throw here. A found
            // name costs two hash lookups, ContainsKey and then the indexer.
            c = this.nameToCode[a].Value;
        }
        return c;
    }

    
    /// <summary>
    /// Returns the character stored for a name, or U+FFFF when the name is absent. U+FFFF is never
    /// a key in charToName, so feeding the sentinel back into NameForCode(char?) throws
    /// KeyNotFoundException. Callers should test for it first. Example: the name registered with
    /// code 170 returns U+2660.
    /// </summary>
    public override char LookupChar(string a)
    {
        bool b = !this.nameToChar.ContainsKey(a);
        char c;
        if (b)
        {
            // U+FFFF is a Unicode noncharacter, so it cannot match any character registered in the
            // constructor.
            c = '\uFFFF';
        }
        else
        {
            // As with LookupCode, each stored value holds a char, so .Value does not fail for a
            // name that passed ContainsKey.
            c = nameToChar[a].Value;
        }
        return c;
    }

    
    /// <summary>
    /// Decodes the same fixed id on every call, so it returns equal text each time. Nothing in this
    /// class joins this text to the stored names. Whether callers combine the two is up to them.
    /// </summary>
    public override string GetGlyphPrefix()
    {
        return StringDecoder2.GetString(1580719029);
    }

    
    /// <summary>
    /// Returns an empty string rather than null, so a caller that checks only for null receives a
    /// value. The class itself holds no encoding name.
    /// </summary>
    public override string GetEncodingName()
    {
        return string.Empty;
    }
}
