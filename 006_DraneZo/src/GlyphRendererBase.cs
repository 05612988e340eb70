/*
 * Turns encoded string values from a font into text, glyph lists and positioned layouts. It uses a
 * layout engine and an optional character map (cbjq), both fixed once when the renderer is
 * initialised. The constructor stores the font source and runs __ncba9b30d48006d3ce3ded48d. That
 * call picks the engine, decides whether mapping is direct, and may build cbjq from a resource,
 * from the font's own encoding or from the source. DrawGlyphs, RenderText and BuildLayout each
 * pass the engine's split of the string to one of the nested sinks, which append decoded text to a
 * shared StringBuilder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

internal abstract class GlyphRendererBase : izr
{
    /// <summary>
    /// Set only during initialisation and only when a CachedPageSource is found, so callers of
    /// GetLayoutEngine must handle null.
    /// </summary>
    private liz layoutEngine;
    private CachedPageSource fontSource;
    /// <summary>
    /// Set during initialisation from the named option check. When true, cbjq is indexed by the raw
    /// code rather than by the engine-converted character, and fallback replacement can apply.
    /// </summary>
    private bool directMapped;
    /// <summary>
    /// Changed only through SetFallbackEnabled. When true, direct-mapped and map-less decoding use
    /// the font source's character for the glyph code instead of the map or engine result.
    /// </summary>
    private bool fallbackEnabled;

    /// <summary>
    /// Initialisation runs immediately after the source is stored, so the engine, the mapping flag
    /// and cbjq are fixed before any decoding method is called.
    /// </summary>
    public GlyphRendererBase(CachedPageSource source) : base(source)
    {
        fontSource = source;
        __ncba9b30d48006d3ce3ded48d();
    }

    internal liz GetLayoutEngine()
    {
        return layoutEngine;
    }

    protected CachedPageSource GetFontSource()
    {
        return fontSource;
    }

    internal bool IsFallbackEnabled()
    {
        return fallbackEnabled;
    }

    internal void SetFallbackEnabled(bool enabled)
    {
        fallbackEnabled = enabled;
    }

    public bool IsDirectMapped()
    {
        return directMapped;
    }

    internal nt GetCharacterMap()
    {
        return cbjq;
    }

    /// <summary>
    /// The engine walks the program's string through bvku and calls AppendCodePoint for each code.
    /// The list fills in call order, so codes the collector drops leave no gap in the returned
    /// array.
    /// </summary>
    public int[] GetCodePoints(FontProgram program)
    {
        GlyphRendererBase.CodePointCollector collector = new GlyphRendererBase.CodePointCollector();
        collector.owner = this;
        List<int> list = new List<int>();
        collector.codes = list;
        layoutEngine.bvku(program.__nc5b42f8ed7b609d9208739a4(), new hyt.hyu(collector.AppendCodePoint));
        return collector.codes.ToArray();
    }

    public override GlyphSource[] GetGlyphs(FontProgram program, bool flag)
    {
        List<GlyphSource> list = new List<GlyphSource>();
        // When the source check is true, every character of the program's text is mapped to a
        // glyph one by one through the font source.
        if (!fontSource.__n75839b73313fa773c1d0152c()) {
            if (fontSource.HasPageLocation() && !fontSource.IsLocked() && fontSource.__n75839b73313fa773c1d0152c()) {
                string text = program.__n7902e1504cb0f43bf0ea5045();
                for (int i = 0; i < text.Length; i++) {
                    char ch = text[i];
                    GlyphSource value = GetFontSource().__nff17436f3fdbf60ccab0b05e().__nd5c0dabd1efe5e1f3a8ec238().__n0d365c43b4cd4afb3a8f4571(ch);
                    list.__n8b7e51a1aa2c307e999aefb7(value);
                }
            } else {
                // Each code the engine splits from the string goes through ResolveGlyph, so a
                // subclass such as FontGlyphResolver decides the glyph.
                foreach (uint item in GetLayoutEngine().bvkt(program.__nc5b42f8ed7b609d9208739a4())) {
                    GlyphSource value2 = ResolveGlyph((int)item);
                    list.__n8b7e51a1aa2c307e999aefb7(value2);
                }
            }
        } else {
            // This loop maps characters with __n6a24d8bf032ef167d734ec5d, not the method used in
            // the other character loop.
            string text2 = program.__n7902e1504cb0f43bf0ea5045();
            for (int j = 0; j < text2.Length; j++) {
                char ch2 = text2[j];
                GlyphSource value3 = fontSource.__nff17436f3fdbf60ccab0b05e().__nd5c0dabd1efe5e1f3a8ec238().__n6a24d8bf032ef167d734ec5d(ch2);
                list.__n8b7e51a1aa2c307e999aefb7(value3);
            }
        }

        return list.ToArray();
    }

    /// <summary>
    /// Runs the base initialisation first, then looks for a CachedPageSource, either directly or
    /// behind a FontLoader. If none is found, the engine, the mapping flag and cbjq keep their
    /// current values.
    /// </summary>
    public override void __ncba9b30d48006d3ce3ded48d()
    {
        base.__ncba9b30d48006d3ce3ded48d();
        CachedPageSource source = __n783d8107939b5173d53a8e99() as CachedPageSource;
        if (source == null) {
            FontLoader loader = __n783d8107939b5173d53a8e99() as FontLoader;
            if (loader != null) {
                source = loader.__n088a6ed391a8612c0d9bac0d() as CachedPageSource;
            }
        }

        if (source != null) {
            layoutEngine = ehi.bauq(source);
            // Without the named option, codes pass through the engine before the map (directMapped
            // false). With it, the map is taken straight from the source.
            if (!__n783d8107939b5173d53a8e99().aofr().__n7a209ea4a09b862a89c98d92("poa_3034_reembed_physical")) {
                directMapped = false;
                if (source.__nd5c0dabd1efe5e1f3a8ec238().__n8783b757530fa56da59a1ea8()) {
                    string text = source.__nd5c0dabd1efe5e1f3a8ec238().__nff6f9ca1dd087663197591ee().__nb38f7ed8af0cc22009c6f7bb();
                    // A name is built from two content values and has its NUL characters removed.
                    // It is then compared with the excluded names and used in the resource name.
                    string text2 = string.Format("", source.GetContent().__n0282fd63808ee3d7e461a7f3().__ndeceb21d3004ee39b678bf83(), source.GetContent().__n0282fd63808ee3d7e461a7f3().__nd45485571baa79a44840b009());
                    text2 = text2.Replace("\0", string.Empty);
                    // A map resource named text2 plus ".aqpt" is loaded only when either lgv check
                    // passes and text2 is not one of the two excluded names.
                    if (lgv.cysy().cyta(text) || lgv.cysy().cytb(text2)) {
                        string resourceName = text2 + ".aqpt";
                        if (text2 != "uigrlbp" && text2 != "tzvafll") {
                            TextRun cmapData = aay.acxs(resourceName);
                            cbjq = ehi.baur(cmapData);
                        }
                    }
                }

                // This second way of building cbjq runs only when no map was loaded above, the
                // content's name equals the literal, and the content check is false. The map is
                // then built from the font program's own encoding.
                if (cbjq == null && source.GetContent().__n1e57d5c3dea57e29b8e50955() != null && source.GetContent().__n1e57d5c3dea57e29b8e50955().__nb38f7ed8af0cc22009c6f7bb() == "czwebsfbtfch\0frepbsarq" && !source.GetContent().__n07c6d2264d9bc284401469b3()) {
                    exw program = source.GetContent().__nff17436f3fdbf60ccab0b05e() as exw;
                    if (program != null) {
                        uwo encoding = program.__n654be586e5b1f4855388f966().fjxb()
                            .egyi();
                        if (encoding != null) {
                            TextRun run = (TextRun)aay.acxp(dhf.dhh.HeaderCell);
                            // Each encoding code is stored against its mapped value, with the
                            // mapped value passed first. The filled run then becomes cbjq.
                            foreach (uint code in encoding.__n4d04ea0080579890cdd38ad4()) {
                                uint mapped = (uint)encoding.__nca896838255a74f8c7df7e0f((char)code);
                                run.afbb().__n3cb4b67bdde7f958bb08c95f(mapped, code);
                            }

                            cbjq = ehi.baus(run);
                        }
                    }
                }
            } else {
                // In direct mode, cbjq is replaced only when the source supplies its own map data.
                directMapped = true;
                if (source.__n137d4805fb974fd4d8e3e899() != null) {
                    cbjq = ehi.baur(source.__n137d4805fb974fd4d8e3e899());
                }
            }
        }
    }

    /// <summary>
    /// Decodes the value the same way RenderText does, but with a sink that also records every raw
    /// code. It then hands the processed text and the recorded codes to a PdfStringValue.vjr entry.
    /// </summary>
    public override void DrawGlyphs(FontProgram program, bool flag)
    {
        // The cast throws InvalidCastException for any FontProgram that is not a PdfStringValue.
        PdfStringValue value = (PdfStringValue)program;
        // For values where __n0017175b6672b73dda93931f() is true, the text comes from fcla() and
        // is read with bvle instead of bvku. It also loses all leading '<' and trailing '>'
        // characters, so "<0041>" becomes "0041".
        string text = value.__n0017175b6672b73dda93931f()
            ? value.fcla()
            : value.__nc5b42f8ed7b609d9208739a4();
        if (value.__n0017175b6672b73dda93931f()) {
            text = text.TrimStart('<').TrimEnd('>');
        }

        StringBuilder stringBuilder = new StringBuilder();
        GlyphRendererBase.RecordingGlyphSink sink = null;
        try {
            sink = new GlyphRendererBase.RecordingGlyphSink(cbjq, layoutEngine, directMapped, stringBuilder, IsFallbackEnabled(), GetFontSource(), flag);
            if (value.__n0017175b6672b73dda93931f()) {
                layoutEngine.bvle(text, new hyt.hyu(sink.AddGlyph));
            } else {
                layoutEngine.bvku(text, new hyt.hyu(sink.AddGlyph));
            }
        } catch (IndexOutOfRangeException exception) {
            throw new pci(string.Format("", msm.dhpa().__n0f16eec87ab5c5c3a919ed22(fontSource)), exception);
        }

        // The text goes through coh.aqvx before it is stored, the same pass RenderText applies
        // before it returns.
        coh.aqvx(stringBuilder);
        PdfStringValue.vjr entry = new PdfStringValue.vjr(value, sink.GetRecordedCodes());
        entry.fclh(stringBuilder.ToString(), flag);
    }

    /// <summary>
    /// Here the caller's strip argument decides whether the text is trimmed and read with bvle. The
    /// get argument becomes the sink's mapFlag for muz.dhzr.
    /// </summary>
    public override string RenderText(string text, bool strip, bool get)
    {
        if (strip) {
            text = text.TrimStart('<').TrimEnd('>');
        }

        StringBuilder stringBuilder = new StringBuilder();
        try {
            GlyphRendererBase.GlyphSink sink = new GlyphRendererBase.GlyphSink(cbjq, layoutEngine, directMapped, stringBuilder, IsFallbackEnabled(), GetFontSource(), get);
            if (strip) {
                layoutEngine.bvle(text, new hyt.hyu(sink.AddGlyph));
            } else {
                layoutEngine.bvku(text, new hyt.hyu(sink.AddGlyph));
            }
        } catch (IndexOutOfRangeException exception) {
            throw new pci(string.Format("", msm.dhpa().__n0f16eec87ab5c5c3a919ed22(fontSource)), exception);
        }

        coh.aqvx(stringBuilder);
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Delegates to BuildLayout with the same program and flag.
    /// </summary>
    public override ContentLayout BuildLayoutWithFlag(FontProgram program, bool flag, fbl options)
    {
        return BuildLayout(program, flag);
    }

    /// <summary>
    /// Builds a ContentLayout with one sof entry per engine code. Each entry carries its code, cid,
    /// decoded text and resolved glyph, and the combined text is stored on the layout.
    /// </summary>
    public override ContentLayout BuildLayout(FontProgram program, bool flag)
    {
        PdfStringValue value = (PdfStringValue)program;
        string text = value.__n0017175b6672b73dda93931f()
            ? value.fcla()
            : value.__nc5b42f8ed7b609d9208739a4();
        if (value.__n0017175b6672b73dda93931f()) {
            text = text.TrimStart('<').TrimEnd('>');
        }

        StringBuilder stringBuilder = new StringBuilder();
        GlyphRendererBase.PositionedGlyphSink sink = null;
        ContentLayout layout = new ContentLayout();
        // This only pre-sizes the list to twice the input length, for example 8 for a 4-character
        // string. The sink adds the entries as glyphs are decoded.
        layout.bugo(new List<sof>(text.Length * 2));
        try {
            // The renderer itself is passed as the resolver, so every layout entry gets its glyph
            // from this instance's ResolveGlyph.
            sink = new GlyphRendererBase.PositionedGlyphSink(cbjq, layoutEngine, directMapped, stringBuilder, IsFallbackEnabled(), GetFontSource(), flag, layout, this);
            if (value.__n0017175b6672b73dda93931f()) {
                layoutEngine.bvle(text, new hyt.hyu(sink.AddGlyph));
            } else {
                layoutEngine.bvku(text, new hyt.hyu(sink.AddGlyph));
            }
        } catch (IndexOutOfRangeException exception) {
            throw new pci(string.Format("", msm.dhpa().__n0f16eec87ab5c5c3a919ed22(fontSource)), exception);
        }

        layout.bugq(stringBuilder.ToString());
        return layout;
    }

    /// <summary>
    /// Single-character counterpart of GlyphSink.AddGlyph. With cbjq but no direct mapping, the
    /// engine converts the code before the map is read. With direct mapping, the map reads the raw
    /// code and fallback can replace the result with the font source's character.
    /// </summary>
    protected char MapCodeToChar(uint code)
    {
        char ch;
        if (cbjq != null) {
            if (!directMapped) {
                ch = layoutEngine.bvkq((char)code);
                return cbjq.bvkq(ch);
            }

            char mapped = cbjq.bvkq((char)code);
            if (IsFallbackEnabled()) {
                ch = GetFontSource().__nff17436f3fdbf60ccab0b05e().__nd5c0dabd1efe5e1f3a8ec238().__nc83fd97a5038f72b9f675711(new GlyphCode((int)code));
                // Only in the direct-mapped fallback does a soft hyphen become '-' and a no-break
                // space become ' '. The map-less fallback below keeps both characters.
                if (ch == '\u00ad') {
                    ch = '-';
                }

                if (ch == '\u00a0') {
                    ch = ' ';
                }

                mapped = ch;
            }

            return mapped;
        }

        ch = layoutEngine.bvkq((char)code);
        if (IsFallbackEnabled()) {
            ch = GetFontSource().__nff17436f3fdbf60ccab0b05e().__nd5c0dabd1efe5e1f3a8ec238().__nc83fd97a5038f72b9f675711(new GlyphCode((int)code));
        }

        return ch;
    }

    /// <summary>
    /// Holds the renderer and the target list so the engine callback used by GetCodePoints can add
    /// to that list.
    /// </summary>
    private sealed class CodePointCollector
    {
        internal GlyphRendererBase owner;
        internal List<int> codes;

        internal void AppendCodePoint(uint c, uint cid)
        {
            // A code of uint.MaxValue adds nothing.
            if (c == uint.MaxValue) {
                return;
            }

            // A code is kept when the lookup gives a nonzero character. A zero character is kept
            // only for code 0, and only when the second check accepts it.
            char c2 = (char)owner.layoutEngine.czmo().__n4d92e07d8b7c9cedddf874ff()
                .__n03a2516636914b0bf5ed4558(c);
            if (c2 != 0 || (c == 0 && owner.layoutEngine.czmo().__n4d92e07d8b7c9cedddf874ff()
                    .__n1a0d41d10a96fd157c6352cc(c))) {
                codes.__n8b7e51a1aa2c307e999aefb7((int)c2);
            }
        }
    }

    /// <summary>
    /// Records each glyph's raw engine code, in order, before normal decoding. DrawGlyphs therefore
    /// gets exactly one recorded code per callback, whatever text the code decodes to.
    /// </summary>
    private sealed class RecordingGlyphSink : GlyphRendererBase.GlyphSink
    {
        private readonly List<uint> recordedCodes;

        public RecordingGlyphSink(nt characterMap, liz layoutEngine, bool directMapped, StringBuilder output, bool fallbackEnabled, CachedPageSource fontSource,
            bool mapFlag) : base(characterMap, layoutEngine, directMapped, output, fallbackEnabled, fontSource, mapFlag)
        {
            recordedCodes = new List<uint>();
        }

        public override void AddGlyph(uint c, uint cid)
        {
            recordedCodes.__n8b7e51a1aa2c307e999aefb7(c);
            base.AddGlyph(c, cid);
        }

        public uint[] GetRecordedCodes()
        {
            return recordedCodes.ToArray();
        }
    }

    /// <summary>
    /// Receives each code from the engine and appends its text to the shared output. Subclasses
    /// change how text reaches the output by overriding AppendText and AppendChar.
    /// </summary>
    private class GlyphSink
    {
        private readonly nt characterMap;
        private readonly liz layoutEngine;
        private readonly bool directMapped;
        protected readonly StringBuilder output;
        private readonly bool fallbackEnabled;
        private readonly CachedPageSource fontSource;
        private readonly bool mapFlag;

        public GlyphSink(nt characterMap, liz layoutEngine, bool directMapped, StringBuilder output, bool fallbackEnabled, CachedPageSource fontSource,
            bool mapFlag)
        {
            this.characterMap = characterMap;
            this.layoutEngine = layoutEngine;
            this.directMapped = directMapped;
            this.output = output;
            this.fallbackEnabled = fallbackEnabled;
            this.fontSource = fontSource;
            this.mapFlag = mapFlag;
        }

        public virtual void AddGlyph(uint c, uint cid)
        {
            // There are three paths. With a map but no direct mapping, the map looks up the
            // engine-converted character. With direct mapping, the map looks up the raw code
            // unless fallback replaces it with one font-source character. With no map, the
            // engine's character (or the fallback one) is appended.
            if (characterMap != null) {
                if (!directMapped) {
                    char c2 = layoutEngine.bvkq((char)c);
                    // Map results are strings and pass through muz.dhzr with mapFlag before they
                    // are appended. The single-character path at the end skips that step.
                    AppendText(muz.dhzr(characterMap.__n626950cea90b54be13d54721(c2), mapFlag));
                } else {
                    string text = characterMap.__n626950cea90b54be13d54721((char)c);
                    if (fallbackEnabled) {
                        char c2 = fontSource.__nff17436f3fdbf60ccab0b05e().__nd5c0dabd1efe5e1f3a8ec238()
                            .__nc83fd97a5038f72b9f675711(new GlyphCode((int)c));
                        if (c2 == '\u00ad') {
                            c2 = '-';
                        }

                        if (c2 == '\u00a0') {
                            c2 = ' ';
                        }

                        text = c2.ToString(CultureInfo.InvariantCulture);
                    }

                    AppendText(muz.dhzr(text, mapFlag));
                }
            } else {
                char c2 = layoutEngine.bvkq((char)c);
                if (fallbackEnabled) {
                    c2 = fontSource.__nff17436f3fdbf60ccab0b05e().__nd5c0dabd1efe5e1f3a8ec238().__nc83fd97a5038f72b9f675711(new GlyphCode((int)c));
                }

                AppendChar(c2);
            }
        }

        protected virtual void AppendText(string text)
        {
            output.Append(text);
        }

        protected virtual void AppendChar(char ch)
        {
            output.Append(ch);
        }
    }

    /// <summary>
    /// Builds one sof entry per glyph for BuildLayout while still writing the text to the shared
    /// output.
    /// </summary>
    private sealed class PositionedGlyphSink : GlyphRendererBase.GlyphSink
    {
        private readonly ContentLayout layout;
        private sof currentGlyph;
        private readonly vrq resolver;

        public PositionedGlyphSink(nt characterMap, liz layoutEngine, bool directMapped, StringBuilder output, bool fallbackEnabled, CachedPageSource fontSource,
            bool mapFlag, ContentLayout layout, vrq resolver) : base(characterMap, layoutEngine, directMapped, output, fallbackEnabled, fontSource, mapFlag)
        {
            this.layout = layout;
            this.resolver = resolver;
        }

        public override void AddGlyph(uint c, uint cid)
        {
            // currentGlyph must exist before base.AddGlyph runs, because the AppendText and
            // AppendChar overrides write the decoded text into it. The entry joins the layout only
            // after its resolved glyph is set.
            currentGlyph = new sof();
            currentGlyph.elxh((int)cid);
            currentGlyph.elxg((int)c);
            base.AddGlyph(c, cid);
            currentGlyph.elxd(resolver.ResolveGlyph((int)c));
            layout.bugn().__n8b7e51a1aa2c307e999aefb7(currentGlyph);
        }

        protected override void AppendText(string text)
        {
            // A one-character string goes through AppendChar, so the entry stores a single char.
            // Longer or empty strings are stored as a char array and set bugs(true) on the layout.
            if (text.Length == 1) {
                AppendChar(text[0]);
                return;
            }

            StringBuilder stringBuilder = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++) {
                char c = text[i];
                // Each character is swapped for its coh.aqvy() replacement when one exists, the
                // same rule ReplaceChar applies to single characters.
                if (coh.aqvy().__n247e84cb2eefecf2774bcb7e(c)) {
                    stringBuilder.Append(coh.aqvy().__neaed9deb38c3f25539bee914(c));
                } else {
                    stringBuilder.Append(c);
                }
            }

            string text2 = stringBuilder.ToString();
            currentGlyph.elxj(text2.ToCharArray());
            layout.bugs(true);
            output.Append(text2);
        }

        protected override void AppendChar(char ch)
        {
            char c = ReplaceChar(ch);
            currentGlyph.elxc(c);
            output.Append(c);
        }

        private char ReplaceChar(char ch)
        {
            if (coh.aqvy().__n247e84cb2eefecf2774bcb7e(ch)) {
                return coh.aqvy().__neaed9deb38c3f25539bee914(ch);
            }

            return ch;
        }
    }
}
