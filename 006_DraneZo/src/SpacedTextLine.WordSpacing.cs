internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Turns word spacing into explicit numbers. Runs are split after each space with a spacing
    /// number inserted, the state's word spacing is set to 0, and the nearest SetWordSpacing
    /// operator before this one is removed. Returns early when word spacing is under 0.01, when the
    /// visible text has no space, or when the ContentLine or its item list is missing.
    /// </summary>
    internal override void RemoveWordSpacing() {
        if (System.Math.Abs(textState.GetWordSpacing()) < 0.01) return;
        int index;
        char separator = ' ';
        if (GetTextBuffer().GetVisibleText().IndexOf(separator) < 0) return;
        // Reads the first operand, not the arguments the other methods use.
        ContentLine line = currentNode.Operator.GetOperands()[0].GetValue() as ContentLine;
        if (line == null) return;
        System.Collections.Generic.List<ContentItem> items = line.GetValue();
        if (items == null) return;
        System.Collections.Generic.List<ContentItem> split = SplitAtCharacter(items, separator);
        textState.SetWordSpacing(0f);
        // BeginUpdate and EndUpdate bracket the removal, and the finally keeps them paired even if
        // Remove throws.
        operators.BeginUpdate();
        try {
            index = currentNode.GetIndex() - 1;
            // Searches backward from the operator before this one down to firstNode, inclusive,
            // and removes only the first match.
            for (; index >= firstNode.GetIndex(); index--) if ((object)operators.GetOperatorAt(index) is DraneZo.Operators.SetWordSpacing) {
                operators.Remove(operators.GetEntryAt(index));
                break;
            }
        } finally {
            operators.EndUpdate();
        }
        // Content is replaced after the operator list update, then segments follow the new
        // content.
        SetContent(ContentBuilder.CreateSequence((FontSource)fontSource, (System.Collections.Generic.IEnumerable<ContentItem>)split.ToArray()));
        UpdateSegments();
    }
    /// <summary>
    /// Adjusts numbers for the listed fonts only. Each number has spaceWidth times the previous
    /// run's length, and that run's width in glyph units, subtracted. Before any run the length is
    /// 1 and the width is spaceWidth, so a leading 100 with spaceWidth 250 becomes -400. Items of
    /// all sequence arguments are merged into one sequence.
    /// </summary>
    internal override void RecalculateSpacing(System.Collections.Generic.List<FontSelection> fonts) {
        if (!fonts.Contains(textState.GetFont())) return;
        ContentItem item;
        System.Collections.Generic.List<ContentItem> items = new System.Collections.Generic.List<ContentItem>();
        TextRunOperand run;
        double spaceWidth = textState.GetFont().GetSpaceWidth();
        foreach (ContentContainer container in currentNode.Operator.GetArguments()) {
            ContentItem argument = (ContentItem)((ContentBlock)(object)container).GetValue();
            if (argument.IsSequence()) {
                System.Collections.Generic.IEnumerator<ContentItem> enumerator = argument.AsSequence().GetEnumerator();
                double runWidth = spaceWidth;
                int runLength = 1;
                while (enumerator.MoveNext()) {
                    item = enumerator.Current;
                    if (item.IsText()) {
                        run = item.AsText();
                        // ToGlyphSpace negates the measured width, so subtracting runWidth adds it
                        // back. A run of length 3 whose width converts to -300 turns 50 into 50 -
                        // 750 + 300 = -400.
                        runWidth = ToGlyphSpace(textState.GetFont().MeasureWidth(run, textState.GetFontSize() * textState.GetTextMatrix().GetHorizontalScale()));
                        runLength = run.GetLength();
                        items.Add((ContentItem)run);
                    } else if (item.IsNumber()) {
                        double adjusted = item.AsNumber().GetNumber() - spaceWidth * runLength - runWidth;
                        // Each adjusted value is rounded to two decimals.
                        items.Add((ContentItem)ContentBuilder.CreateNumber(System.Math.Round(adjusted, 2)));
                    }
                }
            }
        }
        SetContent(ContentBuilder.CreateSequence((FontSource)fontSource, (System.Collections.Generic.IEnumerable<ContentItem>)items.ToArray()));
    }
    /// <summary>
    /// Splits each SpaceItem after every separator and adds a word-spacing number after each piece.
    /// A run ending in a separator instead carries the spacing over to the next KerningAdjustment.
    /// </summary>
    private System.Collections.Generic.List<ContentItem> SplitAtCharacter(System.Collections.Generic.List<ContentItem> items, char separator) {
        TextRunOperand run;
        System.Collections.Generic.List<ContentItem> result = new System.Collections.Generic.List<ContentItem>();
        int charIndex;
        string text, rest;
        int index;
        TextRunOperand operand;
        double pendingSpacing = 0d;
        rest = string.Empty;
        for (index = 0; index < items.Count; index++) {
            run = (object)items[index] as SpaceItem;
            ContentNumber number = (object)items[index] as KerningAdjustment;
            if (run != null) {
                text = run.GetString();
                if (text.IndexOf(separator) < 0) {
                    result.Add((ContentItem)run);
                    continue;
                }
                rest = text;
                int lastSeparator = -1;
                // "ab cd" gives "ab ", number, "cd". "a b " gives "a ", number, "b " and leaves
                // the spacing pending.
                for (charIndex = 0; charIndex < text.Length; charIndex++) if (text[charIndex] == separator) if (charIndex == text.Length - 1) {
                    operand = CreateTextOperand(rest);
                    result.Add((ContentItem)operand);
                    // Pending spacing is kept in text space and converted by ToGlyphSpace when it
                    // is added to the next number.
                    pendingSpacing = textState.GetWordSpacing() * textState.GetTextMatrix().GetHorizontalScale();
                    rest = string.Empty;
                } else {
                    operand = CreateTextOperand(text.Substring(lastSeparator + 1, charIndex - lastSeparator));
                    rest = text.Substring(charIndex + 1);
                    lastSeparator = charIndex;
                    result.Add((ContentItem)operand);
                    ContentNumber spacing = new KerningAdjustment(ToGlyphSpace(textState.GetWordSpacing() * textState.GetTextMatrix().GetHorizontalScale()));
                    result.Add((ContentItem)spacing);
                }
                if (string.IsNullOrEmpty(rest)) {
                    continue;
                }
                operand = CreateTextOperand(rest);
                result.Add((ContentItem)operand);
                continue;
            }
            // Below 0.01 the number passes unchanged; otherwise the pending spacing is folded in
            // once and then cleared.
            if (number != null) if (System.Math.Abs(pendingSpacing) < 0.01) result.Add((ContentItem)number); else {
                ContentNumber adjusted = new KerningAdjustment(number.GetNumber() + ToGlyphSpace(pendingSpacing));
                result.Add((ContentItem)adjusted);
                pendingSpacing = 0d;
            }
        }
        return result;
    }
}
