/*
 * Holds a fixed table of 367 token, alias and group-flag triples and turns a token found in source
 * text into a short run of glyph layout elements. Lookups scan the static Entries array in index
 * order and stop at the first hit: by exact token, by token prefix, or by alias. ParseSymbol takes
 * the text from a given position, normalizes it, finds its exact entry and advances the position
 * past the token. It then asks CreateGlyphs to draw the entry's alias at the parse state's
 * coordinates, with a dot glyph on each side for a few listed tokens when the inherited cwhv flag
 * is set. Afterwards it writes the new x coordinate back into the parse state and records the
 * advanced position in the inherited cwhu field.
 */
using DraneZo.DocumentCompositionImpl;
using DraneZo.Text;
using System;
using System.Collections.Generic;

namespace DraneZo.DocumentCompositionImpl
{
    /// <summary>
    /// Symbol provider backed by the static Entries table. The static data is shared by every
    /// instance; each instance adds only its own glyph factory, and ParseSymbol reads and updates
    /// the inherited cwhv and cwhu fields and the caller's parse state.
    /// </summary>
    sealed class SymbolTable : SymbolProviderBase
    {
        /// <summary>
        /// Each SymbolTable instance fetches its factory once, during construction, from
        /// GlyphFactoryProvider.aiyp(). CreateGlyphs uses it for every glyph, so the same factory
        /// draws the alias glyph and the surrounding dot glyphs.
        /// </summary>
        private readonly IGraphicsFactory graphicsFactory = GlyphFactoryProvider.aiyp().__n4229fbbd40e226e75c3d570d();
        /// <summary>
        /// Adds no setup of its own beyond the field initializer above; the layout context goes
        /// straight to SymbolProviderBase.
        /// </summary>
        public SymbolTable(LayoutContext2 context) : base(context) { }
        /// <summary>
        /// Overrides the base class to report that this provider answers prefix lookups, which
        /// FindEntry supports when exactMatch is false.
        /// </summary>
        public override bool SupportsPrefixMatch()
        {
            return true;
        }
        /// <summary>
        /// Shared lookup table, filled once by the static constructor and scanned linearly by
        /// FindEntry and FindByAlias. readonly fixes only the array reference: elements could still
        /// be replaced in place, and any change of order changes which entry a lookup returns
        /// first.
        /// </summary>
        internal static readonly SymbolEntry[] Entries;
        /// <summary>
        /// Runs once, before the first use of Entries or the first SymbolTable instance, so every
        /// lookup sees the complete table. Index order here is part of the behaviour: both lookups
        /// return the first matching entry, so an entry placed earlier hides any later entry whose
        /// token or alias matches the same text.
        /// </summary>
        static SymbolTable()
        {
            // The size is fixed at 367 and indices 0 through 366 are each assigned once below. A
            // slot skipped when adding or removing entries would stay null, and the lookup loops
            // would then throw when they call GetToken or GetAlias on it.
            SymbolEntry[] array = new SymbolEntry[367];
            // Each entry pairs a token, the text matched against the source, with an alias, the
            // text that CreateGlyphs passes to the glyph factory. Both strings come from
            // StringTable2.ezih. The alias used for entry 1 is also the string that CreateGlyphs
            // draws as the dot glyph on either side of a symbol.
            array[0] = new SymbolEntry(StringTable2.ezih(935767996), StringTable2.ezih(936667323), isGroup: false);
            array[1] = new SymbolEntry(StringTable2.ezih(935767729), StringTable2.ezih(936672945), isGroup: false);
            array[2] = new SymbolEntry(StringTable2.ezih(935767883), StringTable2.ezih(936729914), isGroup: false);
            array[3] = new SymbolEntry(StringTable2.ezih(935767876), StringTable2.ezih(936722656), isGroup: false);
            array[4] = new SymbolEntry(StringTable2.ezih(935767889), StringTable2.ezih(936722676), isGroup: false);
            array[5] = new SymbolEntry(StringTable2.ezih(935767918), StringTable2.ezih(936722656), isGroup: false);
            array[6] = new SymbolEntry(StringTable2.ezih(935767908), StringTable2.ezih(936722676), isGroup: false);
            // The token of entry 7 is the one CreateGlyphs compares against to shift the glyph
            // down by a quarter of the style value before drawing.
            array[7] = new SymbolEntry(StringTable2.ezih(935767922), StringTable2.ezih(935767821), isGroup: false);
            array[8] = new SymbolEntry(StringTable2.ezih(935767812), StringTable2.ezih(936724281), isGroup: false);
            array[9] = new SymbolEntry(StringTable2.ezih(935767831), StringTable2.ezih(936724281), isGroup: false);
            array[10] = new SymbolEntry(StringTable2.ezih(935765777), StringTable2.ezih(936667652), isGroup: false);
            array[11] = new SymbolEntry(StringTable2.ezih(935767843), StringTable2.ezih(936724327), isGroup: false);
            // Entries 12 and 13 are the first built with isGroup set to true. The other true runs
            // are 123 through 142 and 192 through 231; every remaining entry is built with false.
            array[12] = new SymbolEntry(StringTable2.ezih(935767864), StringTable2.ezih(935767862), isGroup: true);
            array[13] = new SymbolEntry(StringTable2.ezih(935760077), StringTable2.ezih(935735212), isGroup: true);
            // Entries 15 and 16 are among the nine whose tokens ParseSymbol checks when it decides
            // whether to wrap the alias in dot glyphs. The others are 3, 4, 5, 6, 80, 88 and 89.
            array[14] = new SymbolEntry(StringTable2.ezih(935760091), StringTable2.ezih(936728117), isGroup: false);
            array[15] = new SymbolEntry(StringTable2.ezih(935760081), StringTable2.ezih(936728395), isGroup: false);
            array[16] = new SymbolEntry(StringTable2.ezih(935760109), StringTable2.ezih(936728707), isGroup: false);
            array[17] = new SymbolEntry(StringTable2.ezih(935760120), StringTable2.ezih(936730550), isGroup: false);
            array[18] = new SymbolEntry(StringTable2.ezih(935760117), StringTable2.ezih(935760000), isGroup: false);
            array[19] = new SymbolEntry(StringTable2.ezih(935760031), StringTable2.ezih(936730520), isGroup: false);
            array[20] = new SymbolEntry(StringTable2.ezih(935760020), StringTable2.ezih(936730520), isGroup: false);
            array[21] = new SymbolEntry(StringTable2.ezih(935760033), StringTable2.ezih(936722441), isGroup: false);
            array[22] = new SymbolEntry(StringTable2.ezih(935760060), StringTable2.ezih(935759944), isGroup: false);
            array[23] = new SymbolEntry(StringTable2.ezih(935759943), StringTable2.ezih(936722449), isGroup: false);
            array[24] = new SymbolEntry(StringTable2.ezih(935759953), StringTable2.ezih(935759972), isGroup: false);
            array[25] = new SymbolEntry(StringTable2.ezih(935759987), StringTable2.ezih(935759880), isGroup: false);
            array[26] = new SymbolEntry(StringTable2.ezih(935759879), StringTable2.ezih(935759890), isGroup: false);
            array[27] = new SymbolEntry(StringTable2.ezih(935759913), StringTable2.ezih(935759911), isGroup: false);
            array[28] = new SymbolEntry(StringTable2.ezih(935759934), StringTable2.ezih(936728724), isGroup: false);
            array[29] = new SymbolEntry(StringTable2.ezih(935760331), StringTable2.ezih(935760347), isGroup: false);
            array[30] = new SymbolEntry(StringTable2.ezih(935760338), StringTable2.ezih(936730531), isGroup: false);
            array[31] = new SymbolEntry(StringTable2.ezih(935760367), StringTable2.ezih(935760378), isGroup: false);
            array[32] = new SymbolEntry(StringTable2.ezih(935760369), StringTable2.ezih(936730612), isGroup: false);
            array[33] = new SymbolEntry(StringTable2.ezih(935760268), StringTable2.ezih(936730612), isGroup: false);
            array[34] = new SymbolEntry(StringTable2.ezih(935760280), StringTable2.ezih(935760298), isGroup: false);
            array[35] = new SymbolEntry(StringTable2.ezih(935760289), StringTable2.ezih(935760307), isGroup: false);
            array[36] = new SymbolEntry(StringTable2.ezih(935760202), StringTable2.ezih(937348777), isGroup: false);
            array[37] = new SymbolEntry(StringTable2.ezih(935760219), StringTable2.ezih(935760236), isGroup: false);
            array[38] = new SymbolEntry(StringTable2.ezih(935760251), StringTable2.ezih(935760240), isGroup: false);
            array[39] = new SymbolEntry(StringTable2.ezih(935760143), StringTable2.ezih(935760154), isGroup: false);
            array[40] = new SymbolEntry(StringTable2.ezih(935760145), StringTable2.ezih(935760165), isGroup: false);
            array[41] = new SymbolEntry(StringTable2.ezih(935760188), StringTable2.ezih(935760583), isGroup: false);
            array[42] = new SymbolEntry(StringTable2.ezih(935760606), StringTable2.ezih(935760618), isGroup: false);
            array[43] = new SymbolEntry(StringTable2.ezih(935760609), StringTable2.ezih(936730138), isGroup: false);
            array[44] = new SymbolEntry(StringTable2.ezih(935760638), StringTable2.ezih(935760522), isGroup: false);
            array[45] = new SymbolEntry(StringTable2.ezih(935760513), StringTable2.ezih(936724241), isGroup: false);
            array[46] = new SymbolEntry(StringTable2.ezih(935760531), StringTable2.ezih(935760556), isGroup: false);
            array[47] = new SymbolEntry(StringTable2.ezih(935760571), StringTable2.ezih(935760566), isGroup: false);
            array[48] = new SymbolEntry(StringTable2.ezih(935760461), StringTable2.ezih(935760472), isGroup: false);
            array[49] = new SymbolEntry(StringTable2.ezih(935760471), StringTable2.ezih(936724327), isGroup: false);
            array[50] = new SymbolEntry(StringTable2.ezih(935760481), StringTable2.ezih(936724239), isGroup: false);
            array[51] = new SymbolEntry(StringTable2.ezih(935760498), StringTable2.ezih(935760392), isGroup: false);
            array[52] = new SymbolEntry(StringTable2.ezih(935760391), StringTable2.ezih(935760413), isGroup: false);
            array[53] = new SymbolEntry(StringTable2.ezih(935760404), StringTable2.ezih(935760422), isGroup: false);
            array[54] = new SymbolEntry(StringTable2.ezih(935760445), StringTable2.ezih(935760841), isGroup: false);
            array[55] = new SymbolEntry(StringTable2.ezih(935760832), StringTable2.ezih(936722526), isGroup: false);
            array[56] = new SymbolEntry(StringTable2.ezih(935760848), StringTable2.ezih(936722591), isGroup: false);
            array[57] = new SymbolEntry(StringTable2.ezih(935760866), StringTable2.ezih(935760880), isGroup: false);
            array[58] = new SymbolEntry(StringTable2.ezih(935760783), StringTable2.ezih(935760799), isGroup: false);
            array[59] = new SymbolEntry(StringTable2.ezih(935760790), StringTable2.ezih(936730247), isGroup: false);
            array[60] = new SymbolEntry(StringTable2.ezih(935760812), StringTable2.ezih(935760831), isGroup: false);
            array[61] = new SymbolEntry(StringTable2.ezih(935760822), StringTable2.ezih(935760707), isGroup: false);
            array[62] = new SymbolEntry(StringTable2.ezih(935760730), StringTable2.ezih(935760725), isGroup: false);
            array[63] = new SymbolEntry(StringTable2.ezih(935760748), StringTable2.ezih(935760762), isGroup: false);
            array[64] = new SymbolEntry(StringTable2.ezih(935760753), StringTable2.ezih(935760643), isGroup: false);
            array[65] = new SymbolEntry(StringTable2.ezih(935760666), StringTable2.ezih(935760662), isGroup: false);
            array[66] = new SymbolEntry(StringTable2.ezih(935760685), StringTable2.ezih(935760691), isGroup: false);
            array[67] = new SymbolEntry(StringTable2.ezih(935761098), StringTable2.ezih(935761114), isGroup: false);
            array[68] = new SymbolEntry(StringTable2.ezih(935761105), StringTable2.ezih(936722528), isGroup: false);
            array[69] = new SymbolEntry(StringTable2.ezih(935761121), StringTable2.ezih(936722594), isGroup: false);
            array[70] = new SymbolEntry(StringTable2.ezih(935761139), StringTable2.ezih(936730300), isGroup: false);
            array[71] = new SymbolEntry(StringTable2.ezih(935761039), StringTable2.ezih(936730300), isGroup: false);
            array[72] = new SymbolEntry(StringTable2.ezih(935761029), StringTable2.ezih(935761040), isGroup: false);
            array[73] = new SymbolEntry(StringTable2.ezih(935761071), StringTable2.ezih(935761087), isGroup: false);
            array[74] = new SymbolEntry(StringTable2.ezih(935761078), StringTable2.ezih(935760961), isGroup: false);
            array[75] = new SymbolEntry(StringTable2.ezih(935760984), StringTable2.ezih(936730280), isGroup: false);
            array[76] = new SymbolEntry(StringTable2.ezih(935761003), StringTable2.ezih(936722652), isGroup: false);
            array[77] = new SymbolEntry(StringTable2.ezih(935760998), StringTable2.ezih(935761009), isGroup: false);
            array[78] = new SymbolEntry(StringTable2.ezih(935760904), StringTable2.ezih(935760923), isGroup: false);
            array[79] = new SymbolEntry(StringTable2.ezih(935760914), StringTable2.ezih(936730484), isGroup: false);
            array[80] = new SymbolEntry(StringTable2.ezih(935760943), StringTable2.ezih(936730407), isGroup: false);
            array[81] = new SymbolEntry(StringTable2.ezih(935760953), StringTable2.ezih(936730398), isGroup: false);
            array[82] = new SymbolEntry(StringTable2.ezih(935760949), StringTable2.ezih(935761345), isGroup: false);
            array[83] = new SymbolEntry(StringTable2.ezih(935761368), StringTable2.ezih(935761386), isGroup: false);
            array[84] = new SymbolEntry(StringTable2.ezih(935761377), StringTable2.ezih(936730165), isGroup: false);
            array[85] = new SymbolEntry(StringTable2.ezih(935761395), StringTable2.ezih(935761293), isGroup: false);
            array[86] = new SymbolEntry(StringTable2.ezih(935761284), StringTable2.ezih(936722491), isGroup: false);
            array[87] = new SymbolEntry(StringTable2.ezih(935761296), StringTable2.ezih(935761315), isGroup: false);
            array[88] = new SymbolEntry(StringTable2.ezih(935761338), StringTable2.ezih(936722635), isGroup: false);
            array[89] = new SymbolEntry(StringTable2.ezih(935761328), StringTable2.ezih(936722635), isGroup: false);
            array[90] = new SymbolEntry(StringTable2.ezih(935761229), StringTable2.ezih(936724489), isGroup: false);
            array[91] = new SymbolEntry(StringTable2.ezih(935761244), StringTable2.ezih(936724489), isGroup: false);
            array[92] = new SymbolEntry(StringTable2.ezih(935761256), StringTable2.ezih(936724517), isGroup: false);
            array[93] = new SymbolEntry(StringTable2.ezih(935761278), StringTable2.ezih(936724517), isGroup: false);
            array[94] = new SymbolEntry(StringTable2.ezih(935761268), StringTable2.ezih(936724945), isGroup: false);
            array[95] = new SymbolEntry(StringTable2.ezih(935761182), StringTable2.ezih(935710843), isGroup: false);
            array[96] = new SymbolEntry(StringTable2.ezih(935761197), StringTable2.ezih(935710739), isGroup: false);
            array[97] = new SymbolEntry(StringTable2.ezih(935761203), StringTable2.ezih(935711179), isGroup: false);
            array[98] = new SymbolEntry(StringTable2.ezih(935761605), StringTable2.ezih(935761623), isGroup: false);
            array[99] = new SymbolEntry(StringTable2.ezih(935761646), StringTable2.ezih(935761649), isGroup: false);
            array[100] = new SymbolEntry(StringTable2.ezih(935761544), StringTable2.ezih(935761555), isGroup: false);
            array[101] = new SymbolEntry(StringTable2.ezih(935761578), StringTable2.ezih(935761587), isGroup: false);
            array[102] = new SymbolEntry(StringTable2.ezih(935761482), StringTable2.ezih(935761500), isGroup: false);
            array[103] = new SymbolEntry(StringTable2.ezih(935761515), StringTable2.ezih(935761533), isGroup: false);
            array[104] = new SymbolEntry(StringTable2.ezih(935761524), StringTable2.ezih(935761436), isGroup: false);
            array[105] = new SymbolEntry(StringTable2.ezih(935761451), StringTable2.ezih(935761470), isGroup: false);
            array[106] = new SymbolEntry(StringTable2.ezih(935761461), StringTable2.ezih(935761887), isGroup: false);
            array[107] = new SymbolEntry(StringTable2.ezih(935761878), StringTable2.ezih(935761916), isGroup: false);
            array[108] = new SymbolEntry(StringTable2.ezih(935761803), StringTable2.ezih(935761822), isGroup: false);
            array[109] = new SymbolEntry(StringTable2.ezih(935761813), StringTable2.ezih(935761855), isGroup: false);
            array[110] = new SymbolEntry(StringTable2.ezih(935761846), StringTable2.ezih(935761756), isGroup: false);
            array[111] = new SymbolEntry(StringTable2.ezih(935761771), StringTable2.ezih(935761785), isGroup: false);
            array[112] = new SymbolEntry(StringTable2.ezih(935761776), StringTable2.ezih(936724499), isGroup: false);
            array[113] = new SymbolEntry(StringTable2.ezih(935761665), StringTable2.ezih(936724943), isGroup: false);
            array[114] = new SymbolEntry(StringTable2.ezih(935761680), StringTable2.ezih(935727298), isGroup: false);
            array[115] = new SymbolEntry(StringTable2.ezih(935761701), StringTable2.ezih(935710735), isGroup: false);
            array[116] = new SymbolEntry(StringTable2.ezih(935761718), StringTable2.ezih(935710759), isGroup: false);
            array[117] = new SymbolEntry(StringTable2.ezih(935762117), StringTable2.ezih(935762154), isGroup: false);
            array[118] = new SymbolEntry(StringTable2.ezih(935762145), StringTable2.ezih(935762162), isGroup: false);
            array[119] = new SymbolEntry(StringTable2.ezih(935762057), StringTable2.ezih(935762074), isGroup: false);
            array[120] = new SymbolEntry(StringTable2.ezih(935762065), StringTable2.ezih(935762082), isGroup: false);
            array[121] = new SymbolEntry(StringTable2.ezih(935762105), StringTable2.ezih(935761994), isGroup: false);
            array[122] = new SymbolEntry(StringTable2.ezih(935761985), StringTable2.ezih(935762002), isGroup: false);
            // From here through entry 142 the entries form the second run created with isGroup set
            // to true.
            array[123] = new SymbolEntry(StringTable2.ezih(935762025), StringTable2.ezih(935731823), isGroup: true);
            array[124] = new SymbolEntry(StringTable2.ezih(935762023), StringTable2.ezih(936729427), isGroup: true);
            array[125] = new SymbolEntry(StringTable2.ezih(935762045), StringTable2.ezih(935732249), isGroup: true);
            array[126] = new SymbolEntry(StringTable2.ezih(935762036), StringTable2.ezih(936723825), isGroup: true);
            array[127] = new SymbolEntry(StringTable2.ezih(935761922), StringTable2.ezih(936730082), isGroup: true);
            array[128] = new SymbolEntry(StringTable2.ezih(935761945), StringTable2.ezih(936729561), isGroup: true);
            array[129] = new SymbolEntry(StringTable2.ezih(935761943), StringTable2.ezih(936729664), isGroup: true);
            array[130] = new SymbolEntry(StringTable2.ezih(935761965), StringTable2.ezih(936728622), isGroup: true);
            array[131] = new SymbolEntry(StringTable2.ezih(935761979), StringTable2.ezih(935728603), isGroup: true);
            array[132] = new SymbolEntry(StringTable2.ezih(935761970), StringTable2.ezih(936723816), isGroup: true);
            array[133] = new SymbolEntry(StringTable2.ezih(935762376), StringTable2.ezih(936729277), isGroup: true);
            array[134] = new SymbolEntry(StringTable2.ezih(935762375), StringTable2.ezih(937168277), isGroup: true);
            array[135] = new SymbolEntry(StringTable2.ezih(935762397), StringTable2.ezih(935731823), isGroup: true);
            array[136] = new SymbolEntry(StringTable2.ezih(935762411), StringTable2.ezih(935732223), isGroup: true);
            array[137] = new SymbolEntry(StringTable2.ezih(935762401), StringTable2.ezih(935762431), isGroup: true);
            array[138] = new SymbolEntry(StringTable2.ezih(935762422), StringTable2.ezih(936728624), isGroup: true);
            array[139] = new SymbolEntry(StringTable2.ezih(935762316), StringTable2.ezih(935727478), isGroup: true);
            array[140] = new SymbolEntry(StringTable2.ezih(935762330), StringTable2.ezih(937300109), isGroup: true);
            array[141] = new SymbolEntry(StringTable2.ezih(935762320), StringTable2.ezih(935762350), isGroup: true);
            array[142] = new SymbolEntry(StringTable2.ezih(935762341), StringTable2.ezih(936729445), isGroup: true);
            // The group run ends at 142. Entry 166 is built from the same token argument as entry
            // 127, so FindEntry, which stops at the first hit, returns entry 127 for that text.
            // The same holds for any other repeated token arguments below, such as entries 309,
            // 339 and 359.
            array[143] = new SymbolEntry(StringTable2.ezih(935762355), StringTable2.ezih(936727828), isGroup: false);
            array[144] = new SymbolEntry(StringTable2.ezih(935762253), StringTable2.ezih(936728212), isGroup: false);
            array[145] = new SymbolEntry(StringTable2.ezih(935762268), StringTable2.ezih(936728482), isGroup: false);
            array[146] = new SymbolEntry(StringTable2.ezih(935762283), StringTable2.ezih(936728317), isGroup: false);
            array[147] = new SymbolEntry(StringTable2.ezih(937191218), StringTable2.ezih(936667676), isGroup: false);
            array[148] = new SymbolEntry(StringTable2.ezih(935762274), StringTable2.ezih(936667668), isGroup: false);
            array[149] = new SymbolEntry(StringTable2.ezih(937191625), StringTable2.ezih(936667684), isGroup: false);
            array[150] = new SymbolEntry(StringTable2.ezih(935762297), StringTable2.ezih(936667412), isGroup: false);
            array[151] = new SymbolEntry(StringTable2.ezih(935762288), StringTable2.ezih(936723450), isGroup: false);
            array[152] = new SymbolEntry(StringTable2.ezih(935762179), StringTable2.ezih(936723340), isGroup: false);
            array[153] = new SymbolEntry(StringTable2.ezih(935762207), StringTable2.ezih(936723349), isGroup: false);
            array[154] = new SymbolEntry(StringTable2.ezih(935762218), StringTable2.ezih(936723390), isGroup: false);
            array[155] = new SymbolEntry(StringTable2.ezih(935762213), StringTable2.ezih(935762230), isGroup: false);
            array[156] = new SymbolEntry(StringTable2.ezih(935762637), StringTable2.ezih(936723269), isGroup: false);
            array[157] = new SymbolEntry(StringTable2.ezih(935762643), StringTable2.ezih(936723311), isGroup: false);
            array[158] = new SymbolEntry(StringTable2.ezih(935762671), StringTable2.ezih(936723314), isGroup: false);
            array[159] = new SymbolEntry(StringTable2.ezih(935762660), StringTable2.ezih(936723227), isGroup: false);
            array[160] = new SymbolEntry(StringTable2.ezih(935762679), StringTable2.ezih(936723883), isGroup: false);
            array[161] = new SymbolEntry(StringTable2.ezih(935762567), StringTable2.ezih(936723245), isGroup: false);
            array[162] = new SymbolEntry(StringTable2.ezih(935762579), StringTable2.ezih(936723254), isGroup: false);
            array[163] = new SymbolEntry(StringTable2.ezih(935762606), StringTable2.ezih(936723678), isGroup: false);
            array[164] = new SymbolEntry(StringTable2.ezih(935762616), StringTable2.ezih(936723682), isGroup: false);
            array[165] = new SymbolEntry(StringTable2.ezih(935762614), StringTable2.ezih(936723702), isGroup: false);
            array[166] = new SymbolEntry(StringTable2.ezih(935761922), StringTable2.ezih(936723617), isGroup: false);
            array[167] = new SymbolEntry(StringTable2.ezih(935762508), StringTable2.ezih(936723610), isGroup: false);
            array[168] = new SymbolEntry(StringTable2.ezih(935762522), StringTable2.ezih(936723637), isGroup: false);
            array[169] = new SymbolEntry(StringTable2.ezih(935762512), StringTable2.ezih(936723783), isGroup: false);
            array[170] = new SymbolEntry(StringTable2.ezih(935762531), StringTable2.ezih(936723544), isGroup: false);
            array[171] = new SymbolEntry(StringTable2.ezih(935762552), StringTable2.ezih(935762442), isGroup: false);
            array[172] = new SymbolEntry(StringTable2.ezih(935762433), StringTable2.ezih(936723465), isGroup: false);
            array[173] = new SymbolEntry(StringTable2.ezih(935762460), StringTable2.ezih(936723552), isGroup: false);
            array[174] = new SymbolEntry(StringTable2.ezih(935762476), StringTable2.ezih(936723484), isGroup: false);
            array[175] = new SymbolEntry(StringTable2.ezih(935762489), StringTable2.ezih(936723515), isGroup: false);
            array[176] = new SymbolEntry(StringTable2.ezih(935762890), StringTable2.ezih(935729027), isGroup: false);
            array[177] = new SymbolEntry(StringTable2.ezih(935762887), StringTable2.ezih(936723918), isGroup: false);
            array[178] = new SymbolEntry(StringTable2.ezih(935762897), StringTable2.ezih(936723921), isGroup: false);
            array[179] = new SymbolEntry(StringTable2.ezih(935762926), StringTable2.ezih(936723940), isGroup: false);
            array[180] = new SymbolEntry(StringTable2.ezih(935762939), StringTable2.ezih(936723853), isGroup: false);
            array[181] = new SymbolEntry(StringTable2.ezih(935762934), StringTable2.ezih(936722817), isGroup: false);
            array[182] = new SymbolEntry(StringTable2.ezih(935762817), StringTable2.ezih(936722858), isGroup: false);
            array[183] = new SymbolEntry(StringTable2.ezih(935762844), StringTable2.ezih(936722807), isGroup: false);
            array[184] = new SymbolEntry(StringTable2.ezih(935762863), StringTable2.ezih(936723146), isGroup: false);
            array[185] = new SymbolEntry(StringTable2.ezih(935762873), StringTable2.ezih(936723190), isGroup: false);
            array[186] = new SymbolEntry(StringTable2.ezih(935762871), StringTable2.ezih(936723105), isGroup: false);
            array[187] = new SymbolEntry(StringTable2.ezih(935762765), StringTable2.ezih(936723037), isGroup: false);
            array[188] = new SymbolEntry(StringTable2.ezih(935762776), StringTable2.ezih(936722959), isGroup: false);
            array[189] = new SymbolEntry(StringTable2.ezih(935762793), StringTable2.ezih(936722962), isGroup: false);
            array[190] = new SymbolEntry(StringTable2.ezih(935762790), StringTable2.ezih(936723400), isGroup: false);
            array[191] = new SymbolEntry(StringTable2.ezih(935762803), StringTable2.ezih(936723409), isGroup: false);
            // Start of the third and last run with isGroup set to true, covering entries 192
            // through 231.
            array[192] = new SymbolEntry(StringTable2.ezih(935762702), StringTable2.ezih(935762711), isGroup: true);
            array[193] = new SymbolEntry(StringTable2.ezih(935762734), StringTable2.ezih(936673046), isGroup: true);
            array[194] = new SymbolEntry(StringTable2.ezih(935762750), StringTable2.ezih(936585118), isGroup: true);
            array[195] = new SymbolEntry(StringTable2.ezih(935763136), StringTable2.ezih(936728255), isGroup: true);
            array[196] = new SymbolEntry(StringTable2.ezih(935763177), StringTable2.ezih(936730138), isGroup: true);
            array[197] = new SymbolEntry(StringTable2.ezih(935763189), StringTable2.ezih(936728331), isGroup: true);
            array[198] = new SymbolEntry(StringTable2.ezih(935763101), StringTable2.ezih(935760347), isGroup: true);
            array[199] = new SymbolEntry(StringTable2.ezih(935763104), StringTable2.ezih(936728482), isGroup: true);
            array[200] = new SymbolEntry(StringTable2.ezih(935763019), StringTable2.ezih(936784891), isGroup: true);
            array[201] = new SymbolEntry(StringTable2.ezih(935763012), StringTable2.ezih(936669754), isGroup: true);
            array[202] = new SymbolEntry(StringTable2.ezih(935763042), StringTable2.ezih(936667684), isGroup: true);
            array[203] = new SymbolEntry(StringTable2.ezih(935763061), StringTable2.ezih(936728825), isGroup: true);
            array[204] = new SymbolEntry(StringTable2.ezih(935762973), StringTable2.ezih(936667412), isGroup: true);
            array[205] = new SymbolEntry(StringTable2.ezih(935764269), StringTable2.ezih(936724397), isGroup: true);
            array[206] = new SymbolEntry(StringTable2.ezih(935762983), StringTable2.ezih(936724241), isGroup: true);
            array[207] = new SymbolEntry(StringTable2.ezih(935764336), StringTable2.ezih(936724406), isGroup: true);
            array[208] = new SymbolEntry(StringTable2.ezih(935762997), StringTable2.ezih(936728212), isGroup: true);
            array[209] = new SymbolEntry(StringTable2.ezih(935764333), StringTable2.ezih(936724458), isGroup: true);
            array[210] = new SymbolEntry(StringTable2.ezih(935763416), StringTable2.ezih(936724239), isGroup: true);
            array[211] = new SymbolEntry(StringTable2.ezih(935763427), StringTable2.ezih(936724327), isGroup: true);
            array[212] = new SymbolEntry(StringTable2.ezih(935764315), StringTable2.ezih(936724467), isGroup: true);
            array[213] = new SymbolEntry(StringTable2.ezih(935763441), StringTable2.ezih(936728181), isGroup: true);
            array[214] = new SymbolEntry(StringTable2.ezih(935763355), StringTable2.ezih(936667676), isGroup: true);
            array[215] = new SymbolEntry(StringTable2.ezih(935763369), StringTable2.ezih(936728317), isGroup: true);
            array[216] = new SymbolEntry(StringTable2.ezih(935763390), StringTable2.ezih(936724281), isGroup: true);
            array[217] = new SymbolEntry(StringTable2.ezih(935763266), StringTable2.ezih(936727828), isGroup: true);
            array[218] = new SymbolEntry(StringTable2.ezih(935764689), StringTable2.ezih(936724417), isGroup: true);
            array[219] = new SymbolEntry(StringTable2.ezih(935763286), StringTable2.ezih(936724583), isGroup: true);
            array[220] = new SymbolEntry(StringTable2.ezih(935763321), StringTable2.ezih(936667668), isGroup: true);
            array[221] = new SymbolEntry(StringTable2.ezih(935764277), StringTable2.ezih(936724024), isGroup: true);
            array[222] = new SymbolEntry(StringTable2.ezih(935763203), StringTable2.ezih(935763243), isGroup: true);
            array[223] = new SymbolEntry(StringTable2.ezih(935763234), StringTable2.ezih(936727935), isGroup: true);
            array[224] = new SymbolEntry(StringTable2.ezih(935763252), StringTable2.ezih(936673070), isGroup: true);
            array[225] = new SymbolEntry(StringTable2.ezih(935763673), StringTable2.ezih(936728129), isGroup: true);
            array[226] = new SymbolEntry(StringTable2.ezih(935763692), StringTable2.ezih(936728349), isGroup: true);
            array[227] = new SymbolEntry(StringTable2.ezih(935763702), StringTable2.ezih(936724635), isGroup: true);
            array[228] = new SymbolEntry(StringTable2.ezih(935763609), StringTable2.ezih(936724643), isGroup: true);
            array[229] = new SymbolEntry(StringTable2.ezih(935763619), StringTable2.ezih(936724356), isGroup: true);
            array[230] = new SymbolEntry(StringTable2.ezih(935763637), StringTable2.ezih(936724319), isGroup: true);
            array[231] = new SymbolEntry(StringTable2.ezih(935763545), StringTable2.ezih(936657320), isGroup: true);
            // From entry 232 to the end of the table every entry is created with isGroup set to
            // false.
            array[232] = new SymbolEntry(StringTable2.ezih(935763565), StringTable2.ezih(936673026), isGroup: false);
            array[233] = new SymbolEntry(StringTable2.ezih(935763576), StringTable2.ezih(936669754), isGroup: false);
            array[234] = new SymbolEntry(StringTable2.ezih(935763467), StringTable2.ezih(936728395), isGroup: false);
            array[235] = new SymbolEntry(StringTable2.ezih(935763462), StringTable2.ezih(935763501), isGroup: false);
            array[236] = new SymbolEntry(StringTable2.ezih(935763492), StringTable2.ezih(935763511), isGroup: false);
            array[237] = new SymbolEntry(StringTable2.ezih(935763918), StringTable2.ezih(935763929), isGroup: false);
            array[238] = new SymbolEntry(StringTable2.ezih(935763920), StringTable2.ezih(937297794), isGroup: false);
            array[239] = new SymbolEntry(StringTable2.ezih(935763939), StringTable2.ezih(936724714), isGroup: false);
            array[240] = new SymbolEntry(StringTable2.ezih(935763966), StringTable2.ezih(936729872), isGroup: false);
            array[241] = new SymbolEntry(StringTable2.ezih(935763848), StringTable2.ezih(936730590), isGroup: false);
            array[242] = new SymbolEntry(StringTable2.ezih(935763867), StringTable2.ezih(935763856), isGroup: false);
            array[243] = new SymbolEntry(StringTable2.ezih(935763887), StringTable2.ezih(935763899), isGroup: false);
            array[244] = new SymbolEntry(StringTable2.ezih(935763890), StringTable2.ezih(936730324), isGroup: false);
            array[245] = new SymbolEntry(StringTable2.ezih(935763778), StringTable2.ezih(936730307), isGroup: false);
            array[246] = new SymbolEntry(StringTable2.ezih(935763804), StringTable2.ezih(935763821), isGroup: false);
            array[247] = new SymbolEntry(StringTable2.ezih(935763812), StringTable2.ezih(935727862), isGroup: false);
            array[248] = new SymbolEntry(StringTable2.ezih(935763831), StringTable2.ezih(936730365), isGroup: false);
            array[249] = new SymbolEntry(StringTable2.ezih(935763714), StringTable2.ezih(936728149), isGroup: false);
            array[250] = new SymbolEntry(StringTable2.ezih(935763743), StringTable2.ezih(935763754), isGroup: false);
            array[251] = new SymbolEntry(StringTable2.ezih(935763745), StringTable2.ezih(936730147), isGroup: false);
            array[252] = new SymbolEntry(StringTable2.ezih(935763773), StringTable2.ezih(935755977), isGroup: false);
            array[253] = new SymbolEntry(StringTable2.ezih(935755968), StringTable2.ezih(935759972), isGroup: false);
            array[254] = new SymbolEntry(StringTable2.ezih(935755984), StringTable2.ezih(935735218), isGroup: false);
            array[255] = new SymbolEntry(StringTable2.ezih(935756013), StringTable2.ezih(935756026), isGroup: false);
            array[256] = new SymbolEntry(StringTable2.ezih(935756017), StringTable2.ezih(935755906), isGroup: false);
            array[257] = new SymbolEntry(StringTable2.ezih(935755929), StringTable2.ezih(936724926), isGroup: false);
            array[258] = new SymbolEntry(StringTable2.ezih(935755945), StringTable2.ezih(935710950), isGroup: false);
            array[259] = new SymbolEntry(StringTable2.ezih(935755943), StringTable2.ezih(936722491), isGroup: false);
            array[260] = new SymbolEntry(StringTable2.ezih(935755964), StringTable2.ezih(935755855), isGroup: false);
            array[261] = new SymbolEntry(StringTable2.ezih(935755846), StringTable2.ezih(935755883), isGroup: false);
            array[262] = new SymbolEntry(StringTable2.ezih(935755874), StringTable2.ezih(935710973), isGroup: false);
            array[263] = new SymbolEntry(StringTable2.ezih(935755896), StringTable2.ezih(935755791), isGroup: false);
            array[264] = new SymbolEntry(StringTable2.ezih(935755782), StringTable2.ezih(935710940), isGroup: false);
            array[265] = new SymbolEntry(StringTable2.ezih(935755804), StringTable2.ezih(936730593), isGroup: false);
            array[266] = new SymbolEntry(StringTable2.ezih(935755823), StringTable2.ezih(936724885), isGroup: false);
            array[267] = new SymbolEntry(StringTable2.ezih(935755838), StringTable2.ezih(935756235), isGroup: false);
            array[268] = new SymbolEntry(StringTable2.ezih(935756226), StringTable2.ezih(935756252), isGroup: false);
            array[269] = new SymbolEntry(StringTable2.ezih(935756267), StringTable2.ezih(935759944), isGroup: false);
            array[270] = new SymbolEntry(StringTable2.ezih(935756260), StringTable2.ezih(935756278), isGroup: false);
            array[271] = new SymbolEntry(StringTable2.ezih(935756173), StringTable2.ezih(936722449), isGroup: false);
            array[272] = new SymbolEntry(StringTable2.ezih(935756188), StringTable2.ezih(935760472), isGroup: false);
            array[273] = new SymbolEntry(StringTable2.ezih(935756206), StringTable2.ezih(935760000), isGroup: false);
            array[274] = new SymbolEntry(StringTable2.ezih(935756222), StringTable2.ezih(936722441), isGroup: false);
            array[275] = new SymbolEntry(StringTable2.ezih(935756110), StringTable2.ezih(935756120), isGroup: false);
            array[276] = new SymbolEntry(StringTable2.ezih(935756119), StringTable2.ezih(935760566), isGroup: false);
            array[277] = new SymbolEntry(StringTable2.ezih(935756135), StringTable2.ezih(935756151), isGroup: false);
            array[278] = new SymbolEntry(StringTable2.ezih(935765936), StringTable2.ezih(935711438), isGroup: false);
            array[279] = new SymbolEntry(StringTable2.ezih(935765827), StringTable2.ezih(935711441), isGroup: false);
            array[280] = new SymbolEntry(StringTable2.ezih(935765854), StringTable2.ezih(935711483), isGroup: false);
            array[281] = new SymbolEntry(StringTable2.ezih(935765864), StringTable2.ezih(935711373), isGroup: false);
            array[282] = new SymbolEntry(StringTable2.ezih(935765882), StringTable2.ezih(935735064), isGroup: false);
            array[283] = new SymbolEntry(StringTable2.ezih(935765876), StringTable2.ezih(935735063), isGroup: false);
            array[284] = new SymbolEntry(StringTable2.ezih(935765955), StringTable2.ezih(935756046), isGroup: false);
            array[285] = new SymbolEntry(StringTable2.ezih(935765969), StringTable2.ezih(935756037), isGroup: false);
            array[286] = new SymbolEntry(StringTable2.ezih(935765991), StringTable2.ezih(935756060), isGroup: false);
            array[287] = new SymbolEntry(StringTable2.ezih(935766001), StringTable2.ezih(935756075), isGroup: false);
            array[288] = new SymbolEntry(StringTable2.ezih(935765891), StringTable2.ezih(936784891), isGroup: false);
            array[289] = new SymbolEntry(StringTable2.ezih(935765906), StringTable2.ezih(935761087), isGroup: false);
            array[290] = new SymbolEntry(StringTable2.ezih(935765921), StringTable2.ezih(936784891), isGroup: false);
            array[291] = new SymbolEntry(StringTable2.ezih(935756066), StringTable2.ezih(935756094), isGroup: false);
            array[292] = new SymbolEntry(StringTable2.ezih(935756085), StringTable2.ezih(936722656), isGroup: false);
            array[293] = new SymbolEntry(StringTable2.ezih(935756485), StringTable2.ezih(935756522), isGroup: false);
            array[294] = new SymbolEntry(StringTable2.ezih(935756513), StringTable2.ezih(935756530), isGroup: false);
            array[295] = new SymbolEntry(StringTable2.ezih(935756425), StringTable2.ezih(935756447), isGroup: false);
            array[296] = new SymbolEntry(StringTable2.ezih(935756438), StringTable2.ezih(935756454), isGroup: false);
            array[297] = new SymbolEntry(StringTable2.ezih(935756477), StringTable2.ezih(935756366), isGroup: false);
            array[298] = new SymbolEntry(StringTable2.ezih(935756357), StringTable2.ezih(935756370), isGroup: false);
            array[299] = new SymbolEntry(StringTable2.ezih(935756393), StringTable2.ezih(935756410), isGroup: false);
            array[300] = new SymbolEntry(StringTable2.ezih(935756401), StringTable2.ezih(935756288), isGroup: false);
            array[301] = new SymbolEntry(StringTable2.ezih(935756319), StringTable2.ezih(935756333), isGroup: false);
            array[302] = new SymbolEntry(StringTable2.ezih(935756324), StringTable2.ezih(935756340), isGroup: false);
            array[303] = new SymbolEntry(StringTable2.ezih(935756739), StringTable2.ezih(935756759), isGroup: false);
            array[304] = new SymbolEntry(StringTable2.ezih(935756782), StringTable2.ezih(935756785), isGroup: false);
            array[305] = new SymbolEntry(StringTable2.ezih(935756680), StringTable2.ezih(935756697), isGroup: false);
            array[306] = new SymbolEntry(StringTable2.ezih(935756688), StringTable2.ezih(935756711), isGroup: false);
            array[307] = new SymbolEntry(StringTable2.ezih(935756734), StringTable2.ezih(935756621), isGroup: false);
            array[308] = new SymbolEntry(StringTable2.ezih(935756612), StringTable2.ezih(935756630), isGroup: false);
            array[309] = new SymbolEntry(StringTable2.ezih(935760783), StringTable2.ezih(935760799), isGroup: false);
            array[310] = new SymbolEntry(StringTable2.ezih(935756653), StringTable2.ezih(935760422), isGroup: false);
            array[311] = new SymbolEntry(StringTable2.ezih(935756658), StringTable2.ezih(935756551), isGroup: false);
            array[312] = new SymbolEntry(StringTable2.ezih(935756574), StringTable2.ezih(935756591), isGroup: false);
            array[313] = new SymbolEntry(StringTable2.ezih(935756582), StringTable2.ezih(935756596), isGroup: false);
            array[314] = new SymbolEntry(StringTable2.ezih(935756995), StringTable2.ezih(935759880), isGroup: false);
            array[315] = new SymbolEntry(StringTable2.ezih(935757012), StringTable2.ezih(935759890), isGroup: false);
            array[316] = new SymbolEntry(StringTable2.ezih(935757054), StringTable2.ezih(935761293), isGroup: false);
            array[317] = new SymbolEntry(StringTable2.ezih(935756937), StringTable2.ezih(935756955), isGroup: false);
            array[318] = new SymbolEntry(StringTable2.ezih(935756946), StringTable2.ezih(935760725), isGroup: false);
            array[319] = new SymbolEntry(StringTable2.ezih(935756960), StringTable2.ezih(935760961), isGroup: false);
            array[320] = new SymbolEntry(StringTable2.ezih(935756982), StringTable2.ezih(935756864), isGroup: false);
            array[321] = new SymbolEntry(StringTable2.ezih(935756895), StringTable2.ezih(935756905), isGroup: false);
            array[322] = new SymbolEntry(StringTable2.ezih(935756896), StringTable2.ezih(935756924), isGroup: false);
            array[323] = new SymbolEntry(StringTable2.ezih(935756811), StringTable2.ezih(935756827), isGroup: false);
            array[324] = new SymbolEntry(StringTable2.ezih(935756818), StringTable2.ezih(935756832), isGroup: false);
            array[325] = new SymbolEntry(StringTable2.ezih(935756863), StringTable2.ezih(935757257), isGroup: false);
            array[326] = new SymbolEntry(StringTable2.ezih(935757248), StringTable2.ezih(935757271), isGroup: false);
            array[327] = new SymbolEntry(StringTable2.ezih(935757294), StringTable2.ezih(935757304), isGroup: false);
            array[328] = new SymbolEntry(StringTable2.ezih(935757303), StringTable2.ezih(935757196), isGroup: false);
            array[329] = new SymbolEntry(StringTable2.ezih(935757211), StringTable2.ezih(935757204), isGroup: false);
            array[330] = new SymbolEntry(StringTable2.ezih(935757219), StringTable2.ezih(935757234), isGroup: false);
            array[331] = new SymbolEntry(StringTable2.ezih(935757129), StringTable2.ezih(935757151), isGroup: false);
            array[332] = new SymbolEntry(StringTable2.ezih(935757142), StringTable2.ezih(935757152), isGroup: false);
            array[333] = new SymbolEntry(StringTable2.ezih(935757183), StringTable2.ezih(935757065), isGroup: false);
            array[334] = new SymbolEntry(StringTable2.ezih(935757056), StringTable2.ezih(935757079), isGroup: false);
            array[335] = new SymbolEntry(StringTable2.ezih(935757102), StringTable2.ezih(936730484), isGroup: false);
            array[336] = new SymbolEntry(StringTable2.ezih(935757118), StringTable2.ezih(936730407), isGroup: false);
            array[337] = new SymbolEntry(StringTable2.ezih(935757507), StringTable2.ezih(935757522), isGroup: false);
            array[338] = new SymbolEntry(StringTable2.ezih(935757545), StringTable2.ezih(935757563), isGroup: false);
            array[339] = new SymbolEntry(StringTable2.ezih(935761098), StringTable2.ezih(935761114), isGroup: false);
            array[340] = new SymbolEntry(StringTable2.ezih(935757554), StringTable2.ezih(935760643), isGroup: false);
            array[341] = new SymbolEntry(StringTable2.ezih(935757447), StringTable2.ezih(935757460), isGroup: false);
            array[342] = new SymbolEntry(StringTable2.ezih(935757475), StringTable2.ezih(935757500), isGroup: false);
            array[343] = new SymbolEntry(StringTable2.ezih(935757387), StringTable2.ezih(935757401), isGroup: false);
            array[344] = new SymbolEntry(StringTable2.ezih(935757392), StringTable2.ezih(935760240), isGroup: false);
            array[345] = new SymbolEntry(StringTable2.ezih(935757432), StringTable2.ezih(935760154), isGroup: false);
            array[346] = new SymbolEntry(StringTable2.ezih(935757313), StringTable2.ezih(935757340), isGroup: false);
            array[347] = new SymbolEntry(StringTable2.ezih(935757355), StringTable2.ezih(935760707), isGroup: false);
            array[348] = new SymbolEntry(StringTable2.ezih(935757371), StringTable2.ezih(935761087), isGroup: false);
            array[349] = new SymbolEntry(StringTable2.ezih(935757774), StringTable2.ezih(935757791), isGroup: false);
            array[350] = new SymbolEntry(StringTable2.ezih(935757782), StringTable2.ezih(935757797), isGroup: false);
            array[351] = new SymbolEntry(StringTable2.ezih(935757820), StringTable2.ezih(936730165), isGroup: false);
            array[352] = new SymbolEntry(StringTable2.ezih(935757699), StringTable2.ezih(935757738), isGroup: false);
            array[353] = new SymbolEntry(StringTable2.ezih(935757729), StringTable2.ezih(936730465), isGroup: false);
            array[354] = new SymbolEntry(StringTable2.ezih(935757744), StringTable2.ezih(935757637), isGroup: false);
            array[355] = new SymbolEntry(StringTable2.ezih(935757660), StringTable2.ezih(935757690), isGroup: false);
            array[356] = new SymbolEntry(StringTable2.ezih(935757681), StringTable2.ezih(935757570), isGroup: false);
            array[357] = new SymbolEntry(StringTable2.ezih(935757593), StringTable2.ezih(935756530), isGroup: false);
            array[358] = new SymbolEntry(StringTable2.ezih(935757611), StringTable2.ezih(937348777), isGroup: false);
            array[359] = new SymbolEntry(StringTable2.ezih(935757611), StringTable2.ezih(935757604), isGroup: false);
            array[360] = new SymbolEntry(StringTable2.ezih(935757619), StringTable2.ezih(935729548), isGroup: false);
            array[361] = new SymbolEntry(StringTable2.ezih(935758024), StringTable2.ezih(935729563), isGroup: false);
            array[362] = new SymbolEntry(StringTable2.ezih(935758021), StringTable2.ezih(935728920), isGroup: false);
            array[363] = new SymbolEntry(StringTable2.ezih(935758039), StringTable2.ezih(936730165), isGroup: false);
            array[364] = new SymbolEntry(StringTable2.ezih(935758053), StringTable2.ezih(935757257), isGroup: false);
            array[365] = new SymbolEntry(StringTable2.ezih(936879831), StringTable2.ezih(935727862), isGroup: false);
            array[366] = new SymbolEntry(StringTable2.ezih(935758071), StringTable2.ezih(936652240), isGroup: false);
            // The array is published only after all 367 slots are filled, so code that reads
            // Entries never sees a partially built table.
            Entries = array;
        }
        /// <summary>
        /// Returns the first entry in index order whose token matches the trimmed value, or null
        /// when none matches. With exactMatch true, the trimmed text must equal the token. With
        /// exactMatch false, the text only has to begin with the token, and the earliest such entry
        /// wins even when a later token is longer. For example, if an entry with token "ab" stood
        /// before one with token "abc", the input "abcd" would return the "ab" entry.
        /// </summary>
        public static SymbolEntry FindEntry(string value, bool exactMatch)
        {
            // Trimming happens before any comparison, so " x " matches a token "x" in both modes.
            // A null value throws NullReferenceException here, before the loop starts.
            string text = value.Trim();
            SymbolEntry result = null;
            SymbolEntry[] array = Entries;
            // Each call walks the array from index 0, so the cost grows with the table size. The
            // break statements below make array order the only tie-breaker.
            foreach (SymbolEntry entry in array)
            {
                // Both branches use the default ordinal string Equals and StartsWith. A match
                // found in either branch stores the entry and leaves the loop immediately.
                if (exactMatch)
                {
                    // The exact comparison is case-sensitive and ordinal, so text that differs
                    // from the token only in case does not match.
                    if (text.Equals(entry.GetToken()))
                    {
                        result = entry;
                        break;
                    }
                }
                else if (text.StartsWith(entry.GetToken()))
                {
                    // In prefix mode the token must be a prefix of the input, not the other way
                    // round: input "ab" does not match token "abc". The caller learns how much of
                    // the input matched from the returned entry's token length.
                    result = entry;
                    break;
                }
            }
            // result is still null here when the loop ends without a match, which is the only case
            // where FindEntry returns null.
            return result;
        }
        /// <summary>
        /// Reverse lookup from alias to entry. It scans in the same index order as FindEntry and
        /// returns the first entry whose alias equals the argument, so when several entries share
        /// an alias, the one with the lowest index is returned.
        /// </summary>
        public static SymbolEntry FindByAlias(string alias)
        {
            SymbolEntry[] array = Entries;
            foreach (SymbolEntry entry in array)
            {
                // The argument is the receiver of Equals, so a null alias throws
                // NullReferenceException. Unlike FindEntry, the argument is not trimmed, so
                // surrounding spaces prevent a match.
                if (alias.Equals(entry.GetAlias()))
                {
                    return entry;
                }
            }
            // Reached only when no entry has an equal alias.
            return null;
        }
        /// <summary>
        /// Answers the base-class question with an exact-match lookup only, after trimming. A value
        /// that merely starts with a token reports false even though prefix lookups are supported.
        /// </summary>
        public override bool IsKnownSymbol(string value)
        {
            return FindEntry(value, exactMatch: true) != null;
        }
        /// <summary>
        /// Converts the symbol at position in source into glyph elements placed at state.ebtp and
        /// state.ebtq. The exact lookup must succeed: if FindEntry returns null, the GetToken call
        /// two lines down throws NullReferenceException. On return, position has moved to the last
        /// character of the token, state.ebtp holds the coordinate computed from the new glyphs,
        /// and cwhu holds the advanced position.
        /// </summary>
        public override List<LayoutElement> ParseSymbol(string source, StyleContext style, LayoutContext2.ParseState state, int position)
        {
            // Everything from position to the end of source is taken, not just the symbol. A
            // position greater than source.Length makes Substring throw
            // ArgumentOutOfRangeException.
            string wordsStr = source.Substring(position);
            // The exact lookup below is run on the normalized form of the remaining text rather
            // than on the raw substring. The same normalized text is then compared against the
            // nine tokens in the dot-flag test.
            string text = TokenNormalizer.ejgc(wordsStr);
            SymbolEntry entry = FindEntry(text, exactMatch: true);
            // The position advances by the token length minus one, so it ends on the token's last
            // character rather than past it. For example, at position 10 with a 3-character token,
            // position becomes 12. The advance uses the matched token's length, not the length of
            // the normalized text.
            position += entry.GetToken().Length - 1;
            // Dot glyphs are requested only when the inherited cwhv flag is set and the normalized
            // text equals one of nine specific table tokens: those of entries 3, 4, 5, 6, 15, 16,
            // 80, 88 and 89. Because the comparison is with ==, the whole normalized text must
            // equal the token, with no trailing characters.
            bool flag = cwhv && (text == StringTable2.ezih(935767876) || text == StringTable2.ezih(935767889) || text == StringTable2.ezih(935767918) || text == StringTable2.ezih(935767908) || text == StringTable2.ezih(935761328) || text == StringTable2.ezih(935761338) || text == StringTable2.ezih(935760943) || text == StringTable2.ezih(935760081) || text == StringTable2.ezih(935760109));
            // The current x and y of the parse state become the starting point of the first glyph,
            // and the style is passed through for the size used by every glyph and by the vertical
            // shift.
            List<LayoutElement> list = CreateGlyphs(entry, state.ebtp, state.ebtq, style, flag);
            // The new x coordinate comes from the produced elements, so the next element parsed
            // with this state starts where this symbol's glyphs end.
            state.ebtp = LayoutHelpers.fhjj(list, LayoutHelpers.vhn.Right);
            // The advanced position is stored in the inherited cwhu field; the local position is
            // not returned, so cwhu is the only place this method leaves it.
            cwhu = position;
            return list;
        }
        /// <summary>
        /// Builds one glyph for the entry's alias, or three glyphs when withDots is true: a dot,
        /// the alias, and another dot, each placed after the previous one along x. Every glyph is
        /// created with the same font metrics, placement, style size and GlyphKind.RealDot. The
        /// list is then passed through ListConverter.avcs and LayoutHelpers.fhjy before it is
        /// returned.
        /// </summary>
        private List<LayoutElement> CreateGlyphs(SymbolEntry entry, float x, float y, StyleContext style, bool withDots)
        {
            // The special case is keyed to the token of entry 7, not to its alias, so another
            // entry drawing the same alias is not shifted.
            if (StringTable2.ezih(935767922).Equals(entry.GetToken()))
            {
                // The y offset is a quarter of the style value, for example 3 when that value is
                // 12. Because y is a parameter copy, the shift affects only the glyphs made in
                // this call and does not change state.ebtq in the caller.
                y += style.__nf18034f404cfe03b538d2235() / 4f;
            }
            // A single variable is reused for each glyph in turn. After each add, it is read again
            // to advance x before the next glyph is created.
            GlyphBox glyph = null;
            List<LayoutElement> list = new List<LayoutElement>();
            // The leading dot uses the same string as entry 1's alias and is drawn at the
            // unadvanced x, so it sits where the alias would otherwise start.
            if (withDots)
            {
                glyph = graphicsFactory.__n9adfd2ae6f7f1f59a7372fa8(StringTable2.ezih(936672945), MetricsProvider.ebsf(), x, y, MetricsProvider.ebsc(), GlyphPlacement.cewq, style.__nf18034f404cfe03b538d2235(), GlyphKind.RealDot);

                list.Add(glyph);
                // x grows by LayoutHelpers.fhji of the dot just added, which moves the alias glyph
                // to its right.
                x += LayoutHelpers.fhji(glyph);
            }
            // The alias, not the token, is the text handed to the factory, so entries with
            // different tokens but equal aliases draw the same glyph.
            glyph = graphicsFactory.__n9adfd2ae6f7f1f59a7372fa8(entry.GetAlias(), MetricsProvider.ebsf(), x, y, MetricsProvider.ebsc(), GlyphPlacement.cewq, style.__nf18034f404cfe03b538d2235(), GlyphKind.RealDot);
            if (withDots)
            {
                // Only the middle glyph of the dotted form gets an extra adjustment, computed by
                // GlyphOffsetHelper.anxv from the glyph's own fcar and fcam values and applied
                // through fcbk. Without dots, the alias glyph is left as created.
                glyph.fcbk(GlyphOffsetHelper.anxv(glyph.fcar(), glyph.fcam()));
            }
            // In the plain form the list holds this single glyph, and x is not advanced after it
            // because nothing else is placed; the caller computes the next x from the returned
            // elements.
            list.Add(glyph);
            if (withDots)
            {
                // The trailing dot is placed after the alias glyph by the same fhji step used
                // after the leading dot, which gives the order dot, alias, dot along x.
                x += LayoutHelpers.fhji(glyph);
                glyph = graphicsFactory.__n9adfd2ae6f7f1f59a7372fa8(StringTable2.ezih(936672945), MetricsProvider.ebsf(), x, y, MetricsProvider.ebsc(), GlyphPlacement.cewq, style.__nf18034f404cfe03b538d2235(), GlyphKind.RealDot);
                list.Add(glyph);
            }
            // The list is copied to an array before conversion, so later changes to the local list
            // would not reach the result.
            return LayoutHelpers.fhjy(ListConverter.avcs(list.ToArray()));
        }
        /// <summary>
        /// Immutable record of one table row: the token matched against input, the alias drawn as a
        /// glyph, and a group flag. All three are set once in the constructor and exposed only
        /// through getters.
        /// </summary>
        internal sealed class SymbolEntry
        {
            private readonly string token;
            private readonly string alias;
            private readonly bool isGroup;
            /// <summary>
            /// Stores the values as given, with no checks, so a null token or alias is only noticed
            /// when a lookup calls Equals or StartsWith with it.
            /// </summary>
            internal SymbolEntry(string token, string alias, bool isGroup)
            {
                this.token = token;
                this.alias = alias;
                this.isGroup = isGroup;
            }
            /// <summary>
            /// Returns the text used for matching; its length is also what ParseSymbol adds, minus
            /// one, to the parse position.
            /// </summary>
            public string GetToken()
            {
                return token;
            }
            /// <summary>
            /// Returns the text passed to the glyph factory and compared by FindByAlias.
            /// </summary>
            public string GetAlias()
            {
                return alias;
            }
            /// <summary>
            /// Returns the flag set at construction; in the static table it is true only for
            /// entries 12, 13, 123 through 142 and 192 through 231.
            /// </summary>
            public bool IsGroup()
            {
                return isGroup;
            }
        }
    }
}
