internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Same as the overload below with Default language transformation.
    /// </summary>
    public override void ApplyText(TextFragment fragment) {
        ApplyText(fragment, new DraneZo.Text.TextEditOptions(DraneZo.Text.TextEditOptions.LanguageTransformation.Default));
    }
    /// <summary>
    /// Puts new text into the line. It encodes the text with the current font or a substitute, then
    /// rebuilds the sequence. When the new text has the source text's length, each stored offset
    /// stays before the same character position. Otherwise every offset becomes 0 and the whole
    /// encoded text is appended after them.
    /// </summary>
    public override void ApplyText(TextFragment fragment, DraneZo.Text.TextEditOptions options) {
        if (options == null) options = new DraneZo.Text.TextEditOptions(DraneZo.Text.TextEditOptions.LanguageTransformation.Default);
        TextBuffer buffer;
        int index;
        LineGroup underline = null;
        LineGroup strikeOut = null;
        bool sameLength;
        FontSelection substitute;
        System.Collections.Generic.List<ContentItem> items;
        int position;
        double offset;
        string part;
        FontHolder holder;
        int end, length;
        System.Collections.Generic.List<LineGroup> groups;
        // Decoration groups are found before the content changes so they can be reattached at the
        // end; hasDecorations stays set afterwards.
        if (options.ToAttemptGetUnderlineFromSource) {
            groups = GetLineGroups(operators.GetOperators());
            if (!IsUnderlineDisabled()) underline = FindUnderlineGroup(groups);
            strikeOut = FindStrikeOutGroup(groups);
            hasDecorations = true;
        }
        // Read before SetContent replaces the text; it feeds sameLength and the first-character
        // check on each part.
        string sourceText = GetTextBuffer().GetSourceText();
        buffer = new TextBuffer();
        buffer.Load(fragment.Text, options.LanguageTransformationBehavior);
        // With None, the raw fragment text replaces whatever Load produced.
        if (options.LanguageTransformationBehavior == DraneZo.Text.TextEditOptions.LanguageTransformation.None) buffer.SetText(fragment.Text);
        sameLength = sourceText.Length == fragment.Text.Length;
        DraneZo.Text.Font foundFont;
        CharacterBehavior behavior;
        TextRunOperand operand = null;
        // Substitution runs when the font is embedded but not a subset, or when TryEncodeText
        // fails; otherwise the current font encodes the text directly.
        if (textState.GetFont().IsEmbedded() && !textState.GetFont().IsSubset() || !TryEncodeText(new TextFragment(buffer.GetText(), fragment.TextState), CharacterBehavior.UseStandardFont, out operand)) {
            substitute = null;
            string fontName = string.Empty;
            holder = (object)textState.GetFont() as FontHolder;
            // A standard font that cannot show the text triggers a search for a font that can.
            // Substitution by that font's name is tried first, and the option-based substitution
            // is used when none is found.
            if (holder != null && holder.IsStandardFont() && !FontResolver.SupportsText((object)holder.GetDescriptor() as ColorSpaceInfo, fragment.Text)) {
                foundFont = FontResolver.FindFontFor(buffer.GetText());
                if (foundFont != null) FontSubstitution.Substitute(new FontArg[]{new FontNameProvider(foundFont.FontName)}, buffer.GetText(), fontSource, CharacterBehavior.UseStandardFont, true, true, out operand, out substitute, out fontName); else FontSubstitution.SubstituteWithOptions(CreateFontArgs(), buffer.GetText(), fontSource, CharacterBehavior.UseStandardFont, true, true, new BoolArg(true), out operand, out substitute, out fontName);
            }
            // Fallback when no substitute was found yet, with the missing-character behavior taken
            // from options.
            if (substitute == null) {
                behavior = CharacterBehavior.UseStandardFont;
                if (options != null) behavior = (CharacterBehavior)options.NoCharacterBehavior;
                FontSubstitution.Substitute(CreateFontArgs(), buffer.GetText(), fontSource, behavior, true, true, out operand, out substitute, out fontName);
            }
            // In ThrowException mode, any change of font name throws instead of substituting.
            if (options.NoCharacterBehavior == DraneZo.Text.TextEditOptions.NoCharacterAction.ThrowException && textState.GetFont().GetFontName() != substitute.GetFontName()) throw new System.InvalidOperationException(this.GetMissingGlyphMessage(textState.GetFont(), substitute, fragment.Text));
            // Fonts are compared by reference, so ChangeFont runs only when a different font
            // object was chosen.
            if ((object)textState.GetFont() != (object)substitute) ChangeFont(substitute, fontName);
        } else textState.GetFont().Encode(buffer.GetText(), out operand, (ResultHolder)null);
        items = new System.Collections.Generic.List<ContentItem>();
        index = 0;
        // offsetValues holds text-space values from RebuildText, converted back to glyph units for
        // each KerningAdjustment.
        foreach (double value in offsetValues) {
            offset = ToGlyphSpace(value);
            if (!sameLength || double.IsNaN(offset)) offset = 0d;
            position = offsetPositions[index];
            // Text before the first offset is emitted once, ahead of the first number.
            if ((index == 0 && position > 0) & sameLength) {
                string prefix = fragment.Text.Substring(0, position);
                TextRunOperand prefixOperand = null;
                textState.GetFont().Encode(prefix, out prefixOperand, (ResultHolder)null);
                items.Add((ContentItem)(prefixOperand ?? ContentBuilder.CreateString(StringTable.Get(1422288608), (FontSource)fontSource)));
            }
            part = null;
            end = fragment.Text.Length;
            // Each part runs from this offset's position to the next one, or to the text end. Text
            // "abcd" with positions 0 and 2 yields number, "ab", number, "cd".
            if (index < offsetValues.Length - 1) end = System.Math.Min(offsetPositions[index + 1], end);
            length = end - position;
            if (length > 0 & sameLength) {
                part = fragment.Text.Substring(position, length);
                string sourcePart = sourceText.Substring(position, length);
                // If the new text differs from the source at the part's first character, the
                // offset there is dropped.
                if (part[0] != sourcePart[0]) offset = 0d;
            }
            items.Add((ContentItem)new KerningAdjustment(offset));
            if (!string.IsNullOrEmpty(part) & sameLength) {
                TextRunOperand partOperand = null;
                textState.GetFont().Encode(part, out partOperand, (ResultHolder)null);
                items.Add((ContentItem)(partOperand ?? ContentBuilder.CreateString(StringTable.Get(1422288608), (FontSource)fontSource)));
            }
            index++;
        }
        // With equal lengths and at least one offset, the encoded parts above carry the text, so
        // operand is added only in the other cases.
        if (!sameLength || offsetValues.Length == 0) items.Add((ContentItem)operand);
        SetContent(ContentBuilder.CreateSequence((FontSource)fontSource, (System.Collections.Generic.IEnumerable<ContentItem>)items.ToArray()));
        // Underline is restored and its line group removed before SetUnderline; strike-out takes
        // its color from the removed group's operator state.
        if (hasDecorations) {
            if (underline != null) {
                RestoreUnderline(underline);
                RemoveLineGroup(underline);
                SetUnderline(true);
                underline = null;
            }
            if (strikeOut != null) {
                RemoveLineGroup(strikeOut);
                SetStrikeOut(strikeOut.GetOperator().GetState().GetColor(), true);
                strikeOut = null;
            }
        }
        // Segment metrics are refreshed to follow the new content.
        UpdateSegments();
    }
    /// <summary>
    /// Builds the content from glyph codes looked up for the font descriptor. Each non-zero glyph
    /// offset becomes a negated KerningAdjustment placed before the glyph at that index.
    /// offsetPositions and offsetValues are set here directly. Offsets 0, 5, 0 over three glyphs
    /// give glyph 0, number -5, then glyphs 1 and 2.
    /// </summary>
    private void ApplyGlyphText(TextFragment fragment) {
        ColorSpaceInfo descriptor = (object)textState.GetFont().GetDescriptor() as ColorSpaceInfo;
        int end, index, start;
        GlyphCode[] codes = GlyphTable.Instance().GetTable(descriptor).GetGlyphCodes(fragment.Text);
        System.Collections.Generic.List<ContentItem> items;
        int offsetIndex;
        double[] glyphOffsets = GlyphTable.Instance().GetTable(descriptor).GetGlyphOffsets(fragment.Text);
        double offset;
        System.Collections.Generic.List<int> positions = new System.Collections.Generic.List<int>();
        System.Collections.Generic.List<double> values = new System.Collections.Generic.List<double>();
        for (index = 0; index < glyphOffsets.Length; index++) {
            if (glyphOffsets[index] != 0d) {
                positions.Add(index);
                values.Add(glyphOffsets[index]);
            }
        }
        offsetPositions = positions.ToArray();
        offsetValues = values.ToArray();
        items = new System.Collections.Generic.List<ContentItem>();
        end = 0;
        if (offsetPositions.Length != 0) {
            start = 0;
            offsetIndex = 0;
            end = 0;
            // Reaching an offset position closes the current run before the number; an offset at
            // index 0 produces an empty run first.
            for (; end < codes.Length; end++) if (offsetIndex < offsetPositions.Length && end == offsetPositions[offsetIndex]) {
                items.Add((ContentItem)CreateGlyphOperand(textState.GetFont(), codes, start, end - start));
                start = end;
                offset = -offsetValues[offsetIndex];
                if (double.IsNaN(offset)) offset = 0d;
                items.Add((ContentItem)new KerningAdjustment(offset));
                offsetIndex++;
            }
            // Glyphs after the last offset form the closing run.
            if (start < end) items.Add((ContentItem)CreateGlyphOperand(textState.GetFont(), codes, start, end - start));
        } else items.Add((ContentItem)CreateGlyphOperand(textState.GetFont(), codes, 0, codes.Length));
        SetContent(ContentBuilder.CreateSequence((FontSource)fontSource, (System.Collections.Generic.IEnumerable<ContentItem>)items.ToArray()));
        UpdateSegments();
    }
    /// <summary>
    /// Returns 0 for null or for a code that is not a GlyphCodeWrapper; wrapped codes are cut to 16
    /// bits.
    /// </summary>
    private int GetGlyphCode(GlyphCode glyph) {
        int code = 0;
        if (glyph == (object)null) return code;
        if ((object)glyph is GlyphCodeWrapper) code = (ushort)((GlyphCodeWrapper)(object)glyph).GetCode();
        return code;
    }
    /// <summary>
    /// Each glyph code is written as four hex digits and turned into two characters, high pair then
    /// low pair, so the string holds two characters per glyph.
    /// </summary>
    private TextRunOperand CreateGlyphOperand(FontSelection font, GlyphCode[] codes, int start, int count) {
        string encoded = string.Empty;
        for (int index = start; index < start + count; index++) {
            string hex = GlyphEncoder.ToHex(GetGlyphCode(codes[index]), 4);
            string pair = string.Empty;
            pair += GlyphEncoder.FromHexPair(hex[0], hex[1]).ToString();
            pair += GlyphEncoder.FromHexPair(hex[2], hex[3]).ToString();
            encoded += pair;
        }
        return ContentBuilder.CreateString(encoded, (FontSource)font, true);
    }
    /// <summary>
    /// Four font arguments, all built from the current text state, passed to FontSubstitution in
    /// this order.
    /// </summary>
    protected override FontArg[] CreateFontArgs() {
        FontArg[] args = new FontArg[4];
        args[0] = new FontStateArg(textState.GetFont(), textState.GetFontStyle());
        args[1] = new SizeArg(textState.GetFont().GetFontName());
        args[2] = new FontNameProvider(textState.GetFont());
        args[3] = new StyleArg(textState.GetFont(), true);
        return args;
    }
}
